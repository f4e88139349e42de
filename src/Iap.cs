/*
 * Handles the no_ads product through PurchaseComplete and PurchaseFailed, which take a Product as
 * purchase callbacks. If no-ads was saved earlier but is not active this session, Start repeats
 * RestoreIaps every five seconds for a few attempts; on Apple platforms RestoreIaps trusts the
 * saved flag. Completed purchases go through IAPIsle, which skips repeated transaction ids,
 * validates the receipt, then saves and activates no-ads and hides the remove-ads button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class Iap : MonoBehaviour {

	public GameObject Blackbg;
	public GameObject closeAcceptCanvas;
	public GameObject closeNoCanvas;

	public GameObject removeAdsButton;

	private Gui guiManager;
	private GameManager gameManager;

	public static string lastTxId = string.Empty;

	/// <summary>
	/// Counts RestoreIaps calls: calls 1 to 4 try to restore, and the fifth, about 21 seconds after
	/// Start, cancels the repeat.
	/// </summary>
	private int resTry;

	private string receipt;

    // Use this for initialization
    void Start () {

		if (Prefs.NoAds && !GameState.RemoveAdsActive) {

			InvokeRepeating ("RestoreIaps", 1f, 5f);

		}

	}

	public void RestoreIaps(){

		resTry = resTry + 1;

		if (resTry < 5 && !GameState.RemoveAdsActive) {

			if(GameState.RemoveAdsActive){
				return;
			}

			//Android
			if (Application.platform == RuntimePlatform.Android) {

				// Buying the owned item again is expected to fail with DuplicateTransaction, which
				// PurchaseFailed treats as proof of ownership.
				CodelessIAPStoreListener.Instance.InitiatePurchase("no_ads");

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

	public void PurchaseComplete(Product product){

		Debug.Log ("PurchaseComplete'e girdi");

		if (product != null) {

			Debug.Log ("PurchaseComplete product id null degil");

			IAPIsle (product.definition.id, product.receipt, product.transactionID);

			receipt = product.receipt;

		}

	}

	public void PurchaseFailed(Product i, PurchaseFailureReason p){

		// A DuplicateTransaction for no_ads counts as already owned and unlocks it without a
		// receipt check.
		if (p == PurchaseFailureReason.DuplicateTransaction && i.definition.id == "no_ads") {

			Prefs.NoAds = true;

			GameState.RemoveAdsActive = true;

			ActiveGet ();

		}

	}

	public void IAPIsle(string pid, string receipt, string txid){

		// Skips a transaction id already handled, so a purchase reported twice unlocks once.
		if (txid == lastTxId)
		{

			return;

		}

		lastTxId = txid;

		Debug.Log ("IAPIsle'ye girdi");

		string errorText = "An Error Occured " + pid;

		bool validPurchase = true; 

		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

		// Any exception from validation, not only an invalid receipt, marks the purchase invalid.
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

			Debug.Log ("no_ads validPurchase yapti");

			Prefs.NoAds = true;

			GameState.RemoveAdsActive = true;

			ActiveGet ();

			// The thank-you canvas appears only the first time; later restores unlock without it.
			if (!Prefs.NoAdsFirst) {

				OpenTrueBuyCanvas ();

			}

			Prefs.NoAdsFirst = true;

		}

	}

	private void ActiveGet(){

		removeAdsButton.SetActive (false);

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

}
