/*
 * Runs one race level: Start starts looped music, keeps only the chosen car active, seeds its
 * health from selectedLevelInfo, starts a once-per-second countdown and collects the checkpoints.
 * Checkpoints are tested one at a time in child order, and DoneWithCurrentCheckPoint moves the
 * test flag on, counts laps and decides the result on the last lap. HUD values and results reach
 * other objects through SendMessage, sent to CarControls and to the GamePlayController-tagged
 * object.
 */
using UnityEngine;

public class GamePlayLevelInfo : MonoBehaviour {

	public int CurrentLevel;
	public float BackgroundMusicVolume = 0.6f;
	public float TimeRemaining;
	public int MinimumPointsToComplete = 5000;

	public LevelInfo selectedLevelInfo;

	public GameObject SCar;

	public GameObject directionalArrow;

	AudioSource backgroundMusic;

	public AudioClip BackgroundMusic;

	public GameObject[] checkPoints;

	public GameObject GamePlayController;
	
	public int laps;

	public int currentLap;

	
	/// <summary>
	/// Index into checkPoints of the checkpoint expected next; Update aims the arrow at it.
	/// </summary>
	public int currentCheckPointIndexToTest;

	GameObject CarControls;
	
	
	void Awake(){}
	
	
	void Start () {
		backgroundMusic = gameObject.AddComponent<AudioSource> ();
		backgroundMusic.loop = true;

		backgroundMusic.minDistance = 500.0f;
		backgroundMusic.clip = BackgroundMusic;
		backgroundMusic.volume = BackgroundMusicVolume;
		backgroundMusic.Play ();
		backgroundMusic.playOnAwake = false;
		GamePlayController = GameObject.FindWithTag ("GamePlayController");
		
		
		
		// A stored music value of 1 pauses the clip started above; any other value, including the
		// unset 0, keeps it playing.
		if(PlayerPrefs.GetInt("music") == 1)
		{
			Debug.Log ("Music Pause");
			backgroundMusic.Pause ();
		}
		else
		{
			Debug.Log ("Music Play");
			backgroundMusic.Play ();
		}
		
		
		int selectedCarNum = PlayerPrefs.GetInt ("SelectedCar");
		
		if(selectedCarNum == 0)
		{
			PlayerPrefs.SetInt ("SelectedCar", 0);
		}
		
		selectedCarNum = PlayerPrefs.GetInt ("SelectedCar");
		
		PlayerPrefs.SetInt ("SelectedControl", 1);
		
		GameObject carsContainer = GameObject.Find("Cars"); 
		
		
		// Child index matches SelectedCar, so with SelectedCar 2 only the third child stays
		// active.
		for (int i=0; i< carsContainer.transform.childCount;i++) {

			GameObject car = carsContainer.transform .GetChild(i).gameObject;
			
			if(i == selectedCarNum){
				SCar = car;
				SCar.SetActive (true);
			}
			else
			{
				car.SetActive(false);
			}
			
			
		}
		
		
		// The tag lookup only finds active objects, so the cars disabled above are not candidates.
		SCar = GameObject.FindGameObjectWithTag ("Player");

		SCar.SendMessage ("SetMinHealth", selectedLevelInfo.MinimumHealth);
		SCar.SendMessage ("SetHealth", selectedLevelInfo.InitialHealth);
		
		directionalArrow = GameObject.FindGameObjectWithTag ("DirectionalArrow");
		
		CarControls = GameObject.Find ("CarControls");
		
		CurrentLevel = PlayerPrefs.GetInt("SelectedLevel");
		
		TimeRemaining = selectedLevelInfo.MaxTime;
		
		
		// With MaxTime 10, the direct call below shows 10 at once, each second lowers the shown
		// value by one, and game over is sent in the tick that shows 1.
		InvokeRepeating("Timer", 1, 1);
		
		
		GameObject objectiveText = GameObject.Find("ObjectiveText");
		
		
		objectiveText.SendMessage ("SetObjectiveText", GetGamePlayObjectiveText());
		
		Timer ();
	

		
	
		
		
		
		// Runs after CarControls is found, because it sends lap totals to it.
		InitCheckPoints ();
	}
	
	
	
	
	
	public void ShowLoadingScreen()
	{
		LoadingScreen.show ();
	}
	
	
	
	
	public void ShowGameComplete()
	{	
		
		
		GameObject gamePlayGameobject = GameObject.FindWithTag ("GamePlayController");
		
		

		gamePlayGameobject.SendMessage("ShowGameComplete");

	}
	
	
	public void ShowGameOver(){
		GamePlayController.SendMessage ("ShowGameOver");
	}
	
	
	
	public void UpdateLapsGUI()
	{
		
		CarControls.SendMessage ("SetLap", currentLap);
	}
	
	
	
	/// <summary>
	/// On the finish checkpoint in the final lap it compares the TotalPoints preference with
	/// MinimumPointsToComplete and returns without advancing. Otherwise, passing the start
	/// checkpoint copies its passCount into currentLap, and the test flag moves to the next index,
	/// wrapping to 0: with 4 checkpoints, index 3 goes to 0.
	/// </summary>
	public void DoneWithCurrentCheckPoint()
	{
		CheckPointHandler currentCheckPoint = checkPoints[currentCheckPointIndexToTest].GetComponent<CheckPointHandler> ();
		
		currentCheckPoint.triggeredToTest = false;
		
		if(currentCheckPoint.isFinish && currentLap == laps)
		{

			int points = PlayerPrefs.GetInt("TotalPoints");


			if(points >= MinimumPointsToComplete)
			{
				ShowGameComplete();
			}
			else
			{

				ShowGameOver ();

				GamePlayController.SendMessage ("SetGameOverStringPointsBased");
			}

			return;
		}

		if (currentCheckPoint.isStart) {	

			
			currentLap = currentCheckPoint.passCount;

			UpdateLapsGUI ();
		}
		

		
		currentCheckPointIndexToTest += 1;
		
		if(currentCheckPointIndexToTest == checkPoints.Length)
		{
			currentCheckPointIndexToTest = 0;
		}
		
		CheckPointHandler nextCheckPoint = checkPoints[currentCheckPointIndexToTest].GetComponent<CheckPointHandler> ();
		
		nextCheckPoint.triggeredToTest = true;




		UpdateLargeDirectionalArrowPosition ();

	}

	public void UpdateLargeDirectionalArrowPosition()
	{
		// The marker is looked up by name on every call and copies the active checkpoint's
		// position and rotation.
		CheckPointHandler currentCheckPoint = checkPoints[currentCheckPointIndexToTest].GetComponent<CheckPointHandler> ();
		GameObject directionalArrowCheckPoint = GameObject.Find ("DirectionalArrowCheckPoint");

		directionalArrowCheckPoint.transform.position = currentCheckPoint.transform.position;

		directionalArrowCheckPoint.transform.rotation =  currentCheckPoint.transform.rotation;
	
	
	}


	/// <summary>
	/// Takes as the starting index the last child whose triggeredToTest is already set; if none is
	/// set, the index keeps its prior value.
	/// </summary>
	public void InitCheckPoints()
	{

		GameObject checkPointContainer = GameObject.FindGameObjectWithTag ("CheckPoints");

		int checkPointsNumber = checkPointContainer.transform.childCount;
		
		checkPoints = new GameObject[checkPointsNumber];
		
		for (int i=0; i< checkPointsNumber;i++) {
			
			checkPoints[i] = checkPointContainer.transform .GetChild(i).gameObject;
			CheckPointHandler checkPointHandler = checkPoints[i].GetComponent<CheckPointHandler>();
			
			if(checkPointHandler.triggeredToTest)
			{
				currentCheckPointIndexToTest = i;
			}
			
		}
		
		currentLap = 1;
		
		
		CarControls.SendMessage ("SetTotalLaps", laps);
		
		UpdateLapsGUI ();

		UpdateLargeDirectionalArrowPosition ();

	}

	
	public bool TestGameComplete()
	{	
		return false;
	}

	
	
	/// <summary>
	/// With laps 3, MaxTime 120 and 5000 points this gives "Complete 3 Laps In 120 seconds And
	/// Achieve 5000 Points"; laps 1 uses "Lap".
	/// </summary>
	private string GetGamePlayObjectiveText()
	{

		string lapText;
		
		if(laps == 1)
		{
			lapText = "Complete " + laps +" Lap";
		}
		else
		{
			lapText = "Complete " + laps +" Laps";
		}
		
		string timeText = " In " + selectedLevelInfo.MaxTime + " seconds";
		
		
		
		
		string pointsText = " And Achieve " + MinimumPointsToComplete + " Points";
		
		return lapText + timeText + pointsText;
	}

	
	void Timer() {

		
		// A MaxTime of -1 means no limit: the HUD timer is disabled and TimeRemaining is left
		// unchanged.
		if(selectedLevelInfo.MaxTime != -1)
		{
			

			CarControls.SendMessage ("SetTime", TimeRemaining);
			
			
			TimeRemaining -= 1;
			
		
			if(TimeRemaining <= 0f)
			{
				GameObject gamePlayControllerObject = GameObject.FindWithTag("GamePlayController");
				gamePlayControllerObject.SendMessage("ShowGameOver");
				gamePlayControllerObject.SendMessage("SetGameOverStringTimeBased");
			}
		}

		else{

			CarControls.SendMessage ("DisableTime");

		}
		

	}
	
	
	
	void Update () {

		// checkPoints is filled by InitCheckPoints in Start, which Unity runs before the first
		// Update.
		GameObject triggeredCheckPoint = checkPoints [currentCheckPointIndexToTest];
		directionalArrow.transform.LookAt (triggeredCheckPoint.transform);
		
	}
	
}
