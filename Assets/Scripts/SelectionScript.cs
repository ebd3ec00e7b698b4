/*
 * Drives the car selection screen. It shows one car with its power panel and price at a time and
 * cycles through the cars with wrapping next and previous buttons. A locked car can be unlocked by
 * paying its price from the coins preference. A car counts as unlocked when the preference "Car"
 * plus its one-based number is nonzero. While the insufficientCoins panel is active, every handler
 * except its own returns at once, so the panel blocks the screen. Start stores the chosen index
 * and loads the level scene.
 */
using UnityEngine;

public class SelectionScript : MonoBehaviour {

	public GameObject[] cars;
	public GameObject[] powers;
	public GameObject[] carPrices;
	GameObject nextButton, prevButton, buyButton,playButton;
	public GameObject insufficientCoins;
	public TextMesh coinsText;
	GameObject lockedText;
	int selectedCarNum;
	int totalCash;

    /// <summary>
    /// Indexed by selectedCarNum in BuyButton_OnClick, so car index 2 costs 15000.
    /// </summary>
    int[] prices =   new int[]{ 0, 10000,15000,50000,125000 };

	void Start () {
		if(PlayerPrefs.GetInt("music")==1)
		{
			gameObject.audio.Pause();
			Debug.Log ("Pausing Sound");
		}
		else
		{
			Debug.Log ("Playing Sound");
			gameObject.audio.Play ();
		}


		if (PlayerPrefs.GetInt ("SelectedLevel") == 0)
		{
			PlayerPrefs.SetInt("SelectedLevel",1);
		}



		// The selection starts at car 0 here, so the GetInt below reads 0, and the Car1 key set
		// below keeps that car unlocked.
		PlayerPrefs.SetInt("SelectedCar",0);
		prevButton  = GameObject.Find("prevButton");
		buyButton  = GameObject.Find("BuyButton");
		playButton = GameObject.Find("StartButton");
		nextButton = GameObject.Find("nextButton");


		nextButton.GetComponent<DialogButton>().TouchDown_Click_Event += NextButton_OnClick;
		prevButton.GetComponent<DialogButton>().TouchDown_Click_Event += PrevButton_OnClick;
		buyButton.GetComponent<DialogButton>().TouchDown_Click_Event += BuyButton_OnClick;


		GameObject.Find("BackButton").GetComponent<DialogButton>().TouchDown_Click_Event +=BackButton_OnClick;
		

		GameObject.Find("StartButton").GetComponent<DialogButton>().TouchDown_Click_Event += StartButton_OnClick;

		insufficientCoins.GetComponent<DialogButton>().TouchDown_Click_Event += InsufficientCoins_OnClick;


		PlayerPrefs.Save ();
		totalCash=PlayerPrefs.GetInt("coins");
		coinsText.text=totalCash + string.Empty;

		PlayerPrefs.SetInt ("Car1", 1);



		lockedText = GameObject.Find ("Locked");
		selectedCarNum = PlayerPrefs.GetInt ("SelectedCar");
		print (selectedCarNum);
		cars [selectedCarNum].SetActive (true);
		powers [selectedCarNum].SetActive (true);
		buyButton.SetActive (false);
		lockedText.SetActive (false);
		
		
		
	}

	void NextButton_OnClick (GameObject sender)
	{

		if (insufficientCoins.activeSelf)
			return;

		// Wraps past the last car to index 0: with five cars, index 4 goes to 0.
		if (selectedCarNum<cars.Length-1)
		{
			cars[selectedCarNum].SetActive (false);
			powers[selectedCarNum].SetActive (false);
			carPrices[selectedCarNum].SetActive (false);
			
			selectedCarNum++;
			cars[selectedCarNum].SetActive (true);
			powers[selectedCarNum].SetActive (true);
			carPrices[selectedCarNum].SetActive (true);
			
		}
		else
		{
			cars[selectedCarNum].SetActive (false);
			powers[selectedCarNum].SetActive (false);
			carPrices[selectedCarNum].SetActive (false);
			
			selectedCarNum=0;
			cars[selectedCarNum].SetActive (true);
			powers[selectedCarNum].SetActive (true);
			carPrices[selectedCarNum].SetActive (true);
		}
		

		// Keys are one-based, so index 0 checks Car1. A locked car keeps its price shown and
		// offers Buy instead of Play; an unlocked one hides the price.
		if (PlayerPrefs.GetInt ("Car" + (selectedCarNum + 1)) == 0) {
			lockedText.SetActive (true);
			buyButton.SetActive (true);
			playButton.SetActive (false);
				}
		
		
		else {
			lockedText.SetActive (false);
			buyButton.SetActive (false);
			playButton.SetActive (true);
				carPrices[selectedCarNum].SetActive (false);
		}
	}
	
	void PrevButton_OnClick (GameObject sender)
	{
		if (insufficientCoins.activeSelf)
			return;

		if (selectedCarNum>0)
		{
			cars[selectedCarNum].SetActive (false);
			powers[selectedCarNum].SetActive (false);
			carPrices[selectedCarNum].SetActive (false);
			
			selectedCarNum--;
			cars[selectedCarNum].SetActive (true);
			powers[selectedCarNum].SetActive (true);
			
			carPrices[selectedCarNum].SetActive (true);
		}
		else
		{
			cars[selectedCarNum].SetActive (false);
			powers[selectedCarNum].SetActive (false);
			carPrices[selectedCarNum].SetActive (false);
			// Wraps from the first car to the last index.
			selectedCarNum=cars.Length-1;
			cars[selectedCarNum].SetActive (true);
			powers[selectedCarNum].SetActive (true);
			carPrices[selectedCarNum].SetActive (true);
		}


		if (PlayerPrefs.GetInt ("Car" + (selectedCarNum + 1)) == 0) {
			lockedText.SetActive (true);
			buyButton.SetActive (true);
			playButton.SetActive (false);
		}
		
		
		else {
			playButton.SetActive (true);
			lockedText.SetActive (false);
			buyButton.SetActive (false);
			carPrices[selectedCarNum].SetActive (false);
		}
	}

	void BuyButton_OnClick (GameObject sender)
	{

		if (insufficientCoins.activeSelf)
			return;


	
	
		Debug.Log ("Selected car is " + selectedCarNum);


		int price = prices [selectedCarNum];



		

		// With 20000 coins, buying index 2 at 15000 leaves 5000, which is saved to coins, and Car3
		// is set to 1 so the car stays unlocked on later visits.
		if (price <= totalCash) {

			totalCash = totalCash - price;
				coinsText.text = totalCash + string.Empty;

				lockedText.SetActive (false);
				buyButton.SetActive (false);
				playButton.SetActive (true);
				carPrices [selectedCarNum].SetActive (false);
				
				PlayerPrefs.SetInt ("coins", totalCash);
				PlayerPrefs.SetInt ("Car" + (selectedCarNum + 1), 1);
			
		} else {


			insufficientCoins.SetActive(true);

		}

	}
	
	void InsufficientCoins_OnClick (GameObject sender)
	{
		insufficientCoins.SetActive (false);
	}

	void BackButton_OnClick (GameObject sender)
	{


		if (insufficientCoins.activeSelf)
			return;

		Application.LoadLevel ("MainMenu");

	}
	
	void StartButton_OnClick (GameObject sender)
	{

		if (insufficientCoins.activeSelf)
			return;

		
		LoadingScreen.show ();
		PlayerPrefs.SetInt ("SelectedCar", selectedCarNum);

		// A stored level above 7 is replaced by 6, so 9 loads scene "LEVEL 6" while 7 loads "LEVEL
		// 7".
		if (PlayerPrefs.GetInt("SelectedLevel") > 7)
		{
			PlayerPrefs.SetInt("SelectedLevel",6);
		}
		
		Application.LoadLevel ("LEVEL " + PlayerPrefs.GetInt("SelectedLevel"));
	}
}
