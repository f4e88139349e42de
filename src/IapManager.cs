using UnityEngine;
using UnityEngine.Purchasing;
using System;
using UnityEngine.UI;
using UnityEngine.Purchasing.Security;

/// <summary>
/// Owns the Unity IAP store connection, sells the no_ads item and applies the no-ads state from
/// purchases, restores and duplicate-purchase failures.
/// </summary>
public class IapManager : MonoBehaviour, IStoreListener
{

	public GameObject Blackbg;
	public GameObject closeAcceptCanvas;
	public GameObject closeNoCanvas;

	public GameObject removeAdsButton;

	private Gui guiManager;
	private GameManager gameManager;

    //IAP
	public static string NO_ADS = "no_ads";

    /// <summary>
    /// Static, so the store connection outlives this component across scene loads. Start
    /// initializes only while it is null.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

	public static string lastTxId = string.Empty;

	private int resTry;

	private string receipt;

    // Start is called before the first frame update
    void Start ()
	{

		// A GameManager must exist in the scene, and it must carry the Gui component on the same
		// object.
		gameManager = FindObjectOfType<GameManager>(); 
		guiManager = gameManager.GetComponent<Gui>();

		if (m_StoreController == null)
		{

			InitializePurchasing(); 

		}

		if (Prefs.NoAds && !GameState.RemoveAdsActive) {


			InvokeRepeating ("RestoreIaps", 1f, 5f);

		}

	}

	public void RestoreIaps(){

		resTry = resTry + 1;

		// Fewer tries than Iap: attempts at 1 and 6 s, and the third call cancels the repeat.
		if (resTry < 3 && !GameState.RemoveAdsActive) {

			if(GameState.RemoveAdsActive){
				return;
			}

			//Android
			if (Application.platform == RuntimePlatform.Android) {

				CodelessIAPStoreListener.Instance.InitiatePurchase(NO_ADS);

			}

			//Apple
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS || SystemInfo.deviceModel.Contains("iPad")){

				if (Prefs.NoAds) {

					GameState.RemoveAdsActive = true;

					ActiveGet ();


				}


			}	


		} else {

			CancelInvoke ("RestoreIaps");

		}

	}

	public void OpenTrueBuyCanvas() {

		Blackbg.SetActive (true);
		closeAcceptCanvas.SetActive (true);

	}

	public void OpenFalseBuyCanvas() {

		Blackbg.SetActive (true);
		closeNoCanvas.SetActive (true);

	}

	public void CallCloseAllCanvas() {

		Invoke ("CloseAllCanvas", 1f);

	}

	public void CloseAllCanvas() {

		Blackbg.SetActive (false);
		closeNoCanvas.SetActive (false);
		closeAcceptCanvas.SetActive (false);

	}

    public void InitializePurchasing() 
	{

		// Both store references are set only in OnInitialized, so repeat calls after success do
		// nothing.
		if (IsInitialized())
		{ 

			return;

		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// AddProduct() for every product in use in your application.
		builder.AddProduct(NO_ADS, ProductType.NonConsumable);

		// Kick off the remaining aspects of initialization, if applicable.
		UnityPurchasing.Initialize(this, builder);

    }


    private bool IsInitialized()
	{

		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;

    }

	//Buy No Ads
	public void BuyNoAds()
    {

		// Purchases can be started only outside play.
		if (!gameManager.playGame) {


			BuyProductID(NO_ADS);

		}

    }

    void BuyProductID(string productId)
    {

		// If Purchasing has been initialized ...
		if (IsInitialized())
		{ 

			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{

				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				// asynchronously.
				m_StoreController.InitiatePurchase(product);

			}
			// Otherwise ...
			else
			{

				// ... report the product look-up failure situation  
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

			}

		}
		// Otherwise ...
		else
		{

			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
			// retrying initiailization.
			Debug.Log("BuyProductID FAIL. Not initialized.");

		}

    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP.
    public void RestorePurchases()
	{

		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{

			// ... report the situation and stop restoring. Consider either waiting longer or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");

			return;

		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS ||
			SystemInfo.deviceModel.Contains("iPad")) {

			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) =>
			{
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});

		}
		// Otherwise ...
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);

		}

    }

    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{

		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;

		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

    }

    public void OnInitializeFailed(InitializationFailureReason error)
	{

		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

    }

	/// <summary>
	/// Only IAPSecurityException marks a receipt invalid, and any other exception leaves this
	/// method. Complete is returned for valid and invalid receipts alike, so the store does not
	/// deliver this transaction again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{

		bool validPurchase = true; 

		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

		try
		{

			var result = validator.Validate(e.purchasedProduct.receipt);

			Debug.Log("Receipt is valid. Contents:");

			foreach (IPurchaseReceipt productReceipt in result)
			{

				Debug.Log("productReceipt.productID: " + productReceipt.productID);

				Debug.Log("productReceipt.purchaseDate: " + productReceipt.purchaseDate);

				Debug.Log("productReceipt.transactionID: " + productReceipt.transactionID);

			}

		}

		catch (IAPSecurityException)
		{

			Debug.Log("Invalid receipt, not unlocking content");

			validPurchase = false;

		}

		if (validPurchase && e.purchasedProduct.definition.id == NO_ADS) {

			Debug.Log ("no_ads: ProcessPurchase true");

			Prefs.NoAds = true;

			GameState.RemoveAdsActive = true;

			ActiveGet ();

			if (!Prefs.NoAdsFirst) {

				OpenTrueBuyCanvas ();

			}

			Prefs.NoAdsFirst = true;

		}

		return PurchaseProcessingResult.Complete;

	}

	private void ActiveGet() {

		removeAdsButton.SetActive (false);

	}

	public void OnPurchaseComplete(Product product){

		Debug.Log ("PurchaseComplete work");

		if (product != null) {

			Debug.Log ("PurchaseComplete product id not null");

			IAPIsle (product.definition.id, product.receipt, product.transactionID);

			receipt = product.receipt;

		}

	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {

		if (failureReason == PurchaseFailureReason.PurchasingUnavailable) {

			Debug.Log ("IAP may be disabled in device settings");

		}

		// A duplicate no_ads transaction means the item is already owned. Ownership is applied
		// without showing the confirmation canvas.
		if (failureReason == PurchaseFailureReason.DuplicateTransaction && product.definition.id == "no_ads") {

			Debug.Log ("OnPurchaseFailed restore ok");

			Prefs.NoAds = true;

			GameState.RemoveAdsActive = true;

			ActiveGet ();

		}

		// Logs the store-specific id, so the output shows the platform's product id, not "no_ads".
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

	}

	public void IAPIsle(string pid, string receipt, string txid){

		// Static across instances, so the same transaction id reported again is ignored.
		if (txid == lastTxId)
		{

			return;

		}

		lastTxId = txid;

		Debug.Log ("IAPIsle work");

		string errorText = "An Error Occured " + pid;

		bool validPurchase = true; 

		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

		try {

			var result = validator.Validate(receipt);

			foreach (IPurchaseReceipt productReceipt in result) 
			{

				Debug.Log (productReceipt.productID);

				Debug.Log (productReceipt.purchaseDate);

				Debug.Log (productReceipt.transactionID);

			}

		} catch (Exception xecept) {

			validPurchase = false;

			errorText = xecept.GetType() + " " + xecept.Message;

			Debug.LogError(errorText);

		}

		if (validPurchase && pid == "no_ads") {

			Debug.Log ("no_ads validPurchase IAPIsle true");

			Prefs.NoAds = true;

			GameState.RemoveAdsActive = true;

			ActiveGet ();

			// The confirmation canvas appears only on the first successful no-ads purchase.
			if (!Prefs.NoAdsFirst) {
					
				OpenTrueBuyCanvas ();

			}

			Prefs.NoAdsFirst = true;

		}

	}

}
