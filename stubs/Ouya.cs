// Stand-in for the console's billing and sign-in service (OuyaSDK) and its device APIs
// (tv.ouya.console.api, Android.Graphics, java.io). It answers unpaid: receipts come back empty,
// a purchase fails, sign-in fails. Only a test's own call (GiveReceiptForTest) adds a receipt;
// the program never does. Answers arrive on the next frame, as from a real service.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class OuyaSDK
{
	public interface IRequestGamerInfoListener
	{
		void RequestGamerInfoOnSuccess(GamerInfo gamerInfo);
		void RequestGamerInfoOnFailure(int errorCode, string errorMessage);
		void RequestGamerInfoOnCancel();
	}
	public interface IRequestReceiptsListener
	{
		void RequestReceiptsOnSuccess(List<Receipt> receipts);
		void RequestReceiptsOnFailure(int errorCode, string errorMessage);
		void RequestReceiptsOnCancel();
	}
	public interface IRequestPurchaseListener
	{
		void RequestPurchaseOnSuccess(Product product);
		void RequestPurchaseOnFailure(int errorCode, string errorMessage);
		void RequestPurchaseOnCancel();
	}
	public class GamerInfo { public string uuid = "", username = ""; }
	public class Receipt { public string identifier = ""; public double localPrice; }
	public class Product { public string identifier = ""; }
	public class Purchasable { public string productId = ""; }

	static readonly List<IRequestGamerInfoListener> gamerInfoListeners = new List<IRequestGamerInfoListener>();
	static readonly List<IRequestReceiptsListener> receiptsListeners = new List<IRequestReceiptsListener>();
	static readonly List<IRequestPurchaseListener> purchaseListeners = new List<IRequestPurchaseListener>();
	static readonly List<Receipt> receipts = new List<Receipt>();

	public static void registerRequestGamerInfoListener(IRequestGamerInfoListener l) => gamerInfoListeners.Add(l);
	public static void registerRequestReceiptsListener(IRequestReceiptsListener l) => receiptsListeners.Add(l);
	public static void registerRequestPurchaseListener(IRequestPurchaseListener l) => purchaseListeners.Add(l);
	public static void unregisterRequestPurchaseListener(IRequestPurchaseListener l) => purchaseListeners.Remove(l);

	/// <summary>No sign-in here.</summary>
	public static void requestGamerInfo() =>
		Engine.Post(() => { foreach (var l in gamerInfoListeners.ToArray()) l.RequestGamerInfoOnFailure(-1, "no sign-in service"); });

	public static void requestReceipts() =>
		Engine.Post(() => { foreach (var l in receiptsListeners.ToArray()) l.RequestReceiptsOnSuccess(new List<Receipt>(receipts)); });

	/// <summary>Purchases always fail: there is no billing service.</summary>
	public static void requestPurchase(Purchasable p) =>
		Engine.Post(() => { foreach (var l in purchaseListeners.ToArray()) l.RequestPurchaseOnFailure(-1, "no billing service"); });

	/// <summary>For tests only: a receipt that the next requestReceipts returns.</summary>
	public static void GiveReceiptForTest(string identifier, double price) => receipts.Add(new Receipt { identifier = identifier, localPrice = price });

	/// <summary>Forgets listeners and receipts (a new run).</summary>
	public static void Reset() { gamerInfoListeners.Clear(); receiptsListeners.Clear(); purchaseListeners.Clear(); receipts.Clear(); }
}

namespace tv.ouya.console.api
{
	public static class OuyaController
	{
		public class ButtonData
		{
			public object buttonDrawable;
			public Android.Graphics.Bitmap buttonBitmap;
		}
		/// <summary>No controller images on this device: null, and the scripts keep their own art.</summary>
		public static ButtonData getButtonData(int keyCode) => null;
	}
}

namespace Android.Graphics
{
	public class Bitmap
	{
		public enum CompressFormat { PNG }
		/// <summary>No image data on this device: nothing is written.</summary>
		public bool compress(CompressFormat format, int quality, java.io.ByteArrayOutputStream stream) => true;
	}
}

namespace java.io
{
	public class ByteArrayOutputStream
	{
		// Nothing writes to it on this device (Bitmap.compress writes no data).
		public int size() => 0;
		public byte[] toByteArray() => new byte[0];
		public void close() { }
	}
}
