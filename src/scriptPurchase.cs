/*
 * Handles the full-game purchase through the OuyaSDK. It registers as the purchase listener on
 * Awake and unregisters on destroy, Buy sends the request, and the callbacks record a success or
 * show an error on the menu camera.
 */
using System;

[Serializable]
public class scriptPurchase : UnityEngine.MonoBehaviour, OuyaSDK.IRequestPurchaseListener {
	public string screen;
	
	public scriptPurchase() {
	}
	
	public virtual void  Awake (){
		OuyaSDK.registerRequestPurchaseListener(this);
	}
	
	public virtual void  OnDestroy (){
		OuyaSDK.unregisterRequestPurchaseListener(this);
	}
	
	public virtual void  Buy (){
		OuyaSDK.Purchasable purchasable = new OuyaSDK.Purchasable();
		purchasable.productId = "bh_fullgame";
		OuyaSDK.requestPurchase(purchasable);
	}
	
	public virtual void  RequestPurchaseOnSuccess (OuyaSDK.Product product){
		StatsManager.getInstance().boughtGame(product.identifier);
		// Random.Range with int bounds excludes the upper bound, so this picks index 0, the first
		// MainCamera-tagged object.
		UnityEngine.GameObject mainCamera = UnityEngine.GameObject.FindGameObjectsWithTag("MainCamera")[UnityEngine.Random.Range(0,1)];
		if (mainCamera.GetComponent(typeof(mainMenuScript))) mainCamera.GetComponent<mainMenuScript>().hideErrorText();
	}
	
	public virtual void  RequestPurchaseOnFailure (int errorCode, string errorMessage){
		UnityEngine.GameObject mainCamera = UnityEngine.GameObject.FindGameObjectsWithTag("MainCamera")[UnityEngine.Random.Range(0,1)];
		if (mainCamera.GetComponent(typeof(mainMenuScript))) ( (mainMenuScript) mainCamera.GetComponent(typeof(mainMenuScript)) ).showErrorText();
	}
	
	public virtual void  RequestPurchaseOnCancel (){
	}

}
