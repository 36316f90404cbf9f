// Stand-in for the runtime libraries of the Boo and UnityScript compilers that the decompiled scripts
// call: Boo.Lang.Runtime.RuntimeServices (conversions, null-safe Unity equality) and
// UnityScript.Lang (the dynamic Array, UnityRuntimeServices).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;

namespace Boo.Lang
{
	/// <summary>The namespace only: the scripts import it.</summary>
	internal static class Namespace { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Equality as the scripts mean it: a destroyed Unity object equals null.</summary>
		public static bool EqualityOperator(object a, object b)
		{
			if (a is UnityEngine.Object || b is UnityEngine.Object)
				return (a as UnityEngine.Object) == (b as UnityEngine.Object) && (a == null || a is UnityEngine.Object) && (b == null || b is UnityEngine.Object);
			if (a == null || b == null) return a == null && b == null;
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short || o is byte || o is decimal;

		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type == typeof(UnityScript.Lang.Array) && value is IEnumerable e) return new UnityScript.Lang.Array(e);
			if (IsNumber(value) && (type.IsPrimitive || type == typeof(decimal))) return Convert.ChangeType(value, type);
			throw new InvalidCastException($"Cannot convert {value.GetType()} to {type}.");
		}

		public static int UnboxInt32(object value) => Convert.ToInt32(value, CultureInfo.CurrentCulture);
		public static float UnboxSingle(object value) => Convert.ToSingle(value, CultureInfo.CurrentCulture);
	}
}

namespace UnityScript.Lang
{
	/// <summary>UnityScript's dynamic array: grows when an index past its end is set.</summary>
	[Serializable]
	public class Array : CollectionBase
	{
		public Array() { }
		/// <summary>A single collection argument adds its elements; otherwise the arguments are the elements.</summary>
		public Array(params object[] items)
		{
			if (items == null) return;
			if (items.Length == 1 && items[0] is IEnumerable e && !(items[0] is string)) { foreach (var x in e) InnerList.Add(x); }
			else foreach (var x in items) InnerList.Add(x);
		}
		public Array(IEnumerable items) { foreach (var x in items) InnerList.Add(x); }

		public object this[int index]
		{
			get => InnerList[index];
			set
			{
				while (InnerList.Count <= index) InnerList.Add(null);
				InnerList[index] = value;
			}
		}

		public int length
		{
			get => InnerList.Count;
			set
			{
				while (InnerList.Count > value) InnerList.RemoveAt(InnerList.Count - 1);
				while (InnerList.Count < value) InnerList.Add(null);
			}
		}

		public int Push(params object[] values) { foreach (var v in values) InnerList.Add(v); return InnerList.Count; }

		public System.Array ToBuiltin(Type type)
		{
			var result = System.Array.CreateInstance(type, InnerList.Count);
			for (int i = 0; i < InnerList.Count; i++) result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(InnerList[i], type), i);
			return result;
		}

		public string toString() => string.Join(",", InnerList.Cast<object>().Select(x => Convert.ToString(x)));
		public override string ToString() => toString();

		public static implicit operator Array(System.Array a) => a == null ? null : new Array((IEnumerable)a);
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object o) => ((IEnumerable)o).GetEnumerator();
		/// <summary>Writes back a value-type element changed in a loop; the elements used here are objects, already changed.</summary>
		public static void Update(IEnumerator e, object value) { }
	}
}
