/*
 * Runs the coin store: each offer button starts an in-app purchase with this object as listener.
 * The product id is the prefix plus "offer" plus the button's Tagging value. Only the consume
 * callback credits coins, through SaveProduct, which saves the preference and refreshes the coin
 * display.
 */
using UnityEngine;

public class Store : MonoBehaviour,IGSSInAppPurchases
{

	public GameObject[] offers;

	public TextMesh coinsText;

	void Start () {
	
		
		GameObject.Find("BackButton").GetComponent<DialogButton>().TouchDown_Click_Event += BackButton_OnClick;
		
		coinsText.text = PlayerPrefs.GetInt ("coins") + string.Empty;

		for (int i = 0; i < offers.Length; i++) {

			offers[i].GetComponent<DialogButton>().TouchDown_Click_Event += OfferButton_OnClick;

		}						
	

	
	}

	string ProductIdPrefix(){

		return string.Empty;
	}

	void OfferButton_OnClick (GameObject sender)
	{


		string productId = ProductIdPrefix() + "offer" + sender.GetComponent<DialogButton>().Tagging;

		Debug.Log (productId + " Going For Purchase ");

		InAppPurchases.Purchase (productId, this);
		
	}


	public void SaveProduct (string productId)
	{


		
		Debug.Log ("Done With Product Purchase... Saving " + productId);		
		
			// offer1 adds 10000 coins and offer2 adds 30000; any other id adds 80000.
			if(productId == ProductIdPrefix() + "offer1"){
				
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 10000);
				
			}else if(productId == ProductIdPrefix() + "offer2"){
				
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 30000);
				
			}else{
				
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 80000);
				
			}

		
		PlayerPrefs.Save ();
		

		coinsText.text = PlayerPrefs.GetInt ("coins") + string.Empty;


		Debug.Log (productId + " Successfully Purchased ");

	}



	#region IGSSInAppPurchases implementation
	/// <summary>
	/// Coins are granted here on consumption, not in the purchase callbacks.
	/// </summary>
	public void StoreSuccessfullConsumeListener (string productId)
	{

		SaveProduct(productId);
			
	}

	public void StoreFailedListener ()
	{
		
	}

	public void StoreSuccessfullPurchaseEventListener (string productId)
	{

	}


	public void PurchaseSuccessful (string id)
	{
	}

	public void PurchaseCanceled (string id)
	{
	}

	#endregion
	void RestorekButton_OnClick (GameObject sender)
	{

	}

	void BackButton_OnClick (GameObject sender)
	{
		Application.LoadLevel ("MainMenu");
	}

}
