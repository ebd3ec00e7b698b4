// The scenes, built in code as the engine would load them from the project: each object named,
// tagged and fitted with the components and fields that the scripts look up.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Serves as Scene.Loader and builds the named scene into the freshly cleared object list. All
	/// seven LEVEL names build the same track; an unknown name prints a message and leaves the
	/// scene empty.
	/// </summary>
	public static void Build (string name)
	{
		switch (name)
		{
		case "MainMenu": MainMenu(); break;
		case "Selection": Selection(); break;
		case "Store": Store(); break;
		case "LEVEL 1": case "LEVEL 2": case "LEVEL 3": case "LEVEL 4": case "LEVEL 5": case "LEVEL 6": case "LEVEL 7": Level(); break;
		case "CoRoutineTest": Make("CoRoutineTest").AddComponent<CoRoutineTest>(); break;
		default: Console.WriteLine("no scene " + name); break;
		}
	}

	static void MainMenu ()
	{
		MainMenuScript menu = Make("MainMenuScript").AddComponent<MainMenuScript>();
		menu.rateButton = Button("RateButton").gameObject;
		menu.privacyPolicy = Button("PrivacyButton").gameObject;
		menu.playButton = Button("PlayButton").gameObject;
		menu.storeButton = Button("StoreButton").gameObject;
		SettingScript settings = Make("SettingScript").AddComponent<SettingScript>();
		settings.settingsButton = Button("SettingsButton");
		settings.allSettingsButtons = Make("AllSettingsButtons");
		// The group starts hidden, so the music and sound buttons under it stay inactive in the
		// hierarchy, out of Find's reach, until the group is shown.
		settings.allSettingsButtons.SetActive(false);
		settings.musicButton = Button("MusicButton", settings.allSettingsButtons);
		settings.musicButton.gameObject.AddComponent<SpriteRenderer>();
		settings.soundButton = Button("SoundButton", settings.allSettingsButtons);
		settings.soundButton.gameObject.AddComponent<SpriteRenderer>();
		Make("Hud Camera").AddComponent<AudioSource>();
	}

	static void Selection ()
	{
		GameObject screen = Make("SelectionScript");
		screen.AddComponent<AudioSource>();
		SelectionScript selection = screen.AddComponent<SelectionScript>();
		selection.cars = Hidden("Car");
		selection.powers = Hidden("Power");
		selection.carPrices = Hidden("Price");
		foreach (string name in new[] { "prevButton", "nextButton", "BuyButton", "StartButton", "BackButton" })
			Button(name);
		Make("Locked").AddComponent<TextMesh>().text = "Locked";
		selection.insufficientCoins = Button("InsufficientCoins").gameObject;
		// Starts inactive, so Find and tap cannot reach it.
		selection.insufficientCoins.SetActive(false);
		selection.coinsText = Make("Coins").AddComponent<TextMesh>();
		Make("LoadingScreen").AddComponent<LoadingScreen>();
	}

	// Five hidden objects, NAME1 to NAME5, one for each car.
	static GameObject[] Hidden (string name)
	{
		GameObject[] all = new GameObject[5];
		for (int i = 0; i < all.Length; i++)
		{
			all[i] = Make(name + (i + 1));
			all[i].SetActive(false);
		}
		return all;
	}

	static void Store ()
	{
		Store store = Make("Store").AddComponent<Store>();
		store.offers = new GameObject[3];
		for (int i = 0; i < store.offers.Length; i++)
		{
			DialogButton offer = Button("Offer" + (i + 1));
			// Each offer's Tagging is its number, so Offer1 to Offer3 carry 1 to 3.
			offer.Tagging = i + 1;
			store.offers[i] = offer.gameObject;
		}
		Button("BackButton");
		store.coinsText = Make("Coins").AddComponent<TextMesh>();
	}

	// The track that every level uses: two laps in 120 seconds.
	static void Level ()
	{
		GameObject hudCamera = Make("Hud Camera", null, 0, 0, -10);
		hudCamera.tag = "HUDCamera";
		GamePlayLevelInfo level = hudCamera.AddComponent<GamePlayLevelInfo>();
		level.laps = 2;
		level.selectedLevelInfo = new LevelInfo { MinimumHealth = 20, MaxTime = 120 };

		GameObject panels = Make("GamePlayController");
		panels.tag = "GamePlayController";
		GamePlayController controller = panels.AddComponent<GamePlayController>();
		controller.pausePanel = Make("PausePanel", panels);
		controller.resumeButton = Button("ResumeButton", controller.pausePanel);
		controller.gameOverPanel = Make("GameOverPanel", panels);
		controller.gameOverText = Make("GameOverText", controller.gameOverPanel).AddComponent<TextMesh>();
		controller.gameCompletePanel = Make("GameCompletePanel", panels);
		// Each panel's menu button is its child, so it hides and shows with that panel; the resume
		// button sits on the pause panel.
		controller.menuButtons = new[] { Button("PauseMenuButton", controller.pausePanel), Button("GameOverMenuButton", controller.gameOverPanel), Button("CompleteMenuButton", controller.gameCompletePanel) };
		// The loop hides each child of the controller object, so all three panels start hidden
		// while the controller itself stays active.
		for (int i = 0; i < panels.transform.childCount; i++)
			panels.transform.GetChild(i).gameObject.SetActive(false);

		GameObject objective = Make("ObjectiveText");
		objective.AddComponent<TextMesh>();
		objective.AddComponent<ObjectiveText>();

		GameObject cars = Make("Cars");
		// Five cars, all tagged Player and active; the host's car lookup returns the first active
		// one, Car1 unless earlier cars are hidden.
		for (int i = 1; i <= 5; i++)
		{
			GameObject car = Make("Car" + i, cars);
			car.tag = "Player";
			car.AddComponent<Car>();
			car.AddComponent<CrashController>();
			car.AddComponent<SoundController>();
			car.AddComponent<AudioSource>();
			// A 2 by 1 by 4 box, longest along z, the car's unrotated heading.
			car.AddComponent<Collider>().size = new Vector3(2, 1, 4);
		}

		// The HUD sits in a row below the track, in front of the HUD camera.
		GameObject controls = Make("CarControls");
		// ArrowControls looks up the Engine on its own object, and Car finds it through the
		// CarControls name, so both must stay here.
		Engine engine = controls.AddComponent<Engine>();
		ArrowControls arrows = controls.AddComponent<ArrowControls>();
		controls.AddComponent<Steering>();
		// The HUD camera is on the object at z -10; its rays start there and run along +z, so they
		// reach the buttons at z 0.
		engine.HudCamera = hudCamera.AddComponent<Camera>();
		// Buttons sit 10 apart at y -100, and their 8-unit boxes leave 2-unit gaps, so a touch at
		// a button's position hits only that button. The row is far from every other box in the
		// level, which all lie around y 0.
		engine.raceButton = Button("raceButton", controls, 0, -100).gameObject;
		engine.breakButton = Button("breakButton", controls, 10, -100).gameObject;
		engine.handBreak = Button("handBreak", controls, 20, -100).gameObject;
		Make("handBreakLever", engine.handBreak);
		engine.ReBornButton = Button("ReBornButton", controls, 30, -100).gameObject;
		engine.ReBornButton.AddComponent<SpriteRenderer>();
		engine.pauseButton = Button("pauseButton", controls, 40, -100).gameObject;
		arrows.leftArrow = Button("LeftArrow", controls, 50, -100).gameObject;
		arrows.rightArrow = Button("RightArrow", controls, 60, -100).gameObject;
		engine.fuelMeter = Holder("fuelMeter", controls);
		engine.healthIndicator = Holder("healthIndicator", controls);
		engine.time = Holder("time", controls, true);
		engine.points = Holder("points", controls, true);
		engine.coin = Holder("coin", controls, true);
		engine.laps = Holder("laps", controls, true);

		GameObject checkPoints = Make("CheckPoints");
		checkPoints.tag = "CheckPoints";
		// Three gates across the track at z 20, 120 and 200; the start gate sets isStart and
		// triggeredToTest.
		CheckPointHandler start = CheckPoint("StartCheckPoint", checkPoints, 0, 20);
		start.isStart = start.triggeredToTest = true;
		CheckPoint("CheckPoint1", checkPoints, 100, 120);
		CheckPoint("FinishCheckPoint", checkPoints, 0, 200).isFinish = true;
		Make("DirectionalArrow", null, 0, 5, 0).tag = "DirectionalArrow";
		Make("DirectionalArrowCheckPoint");
		Make("ElectricSparksB", Make("Spark")).AddComponent<ParticleEmitter>();
		// The loading screen hides itself on Awake, so it stays out of view until shown.
		Make("LoadingScreen").AddComponent<LoadingScreen>();
	}

	// An object whose child holds its bar or, with text, its TextMesh.
	static GameObject Holder (string name, GameObject parent, bool text = false)
	{
		// A text holder's TextMesh is on its child, NAMEChild, so show on the holder reads it
		// through GetComponentInChildren.
		GameObject holder = Make(name, parent);
		GameObject child = Make(name + "Child", holder);
		if (text) child.AddComponent<TextMesh>();
		return holder;
	}

	static CheckPointHandler CheckPoint (string name, GameObject parent, float x, float z)
	{
		GameObject checkPoint = Make(name, parent, x, 0, z);
		// 20 wide, 10 tall and 1 deep: a thin gate facing along z.
		checkPoint.AddComponent<Collider>().size = new Vector3(20, 10, 1);
		return checkPoint.AddComponent<CheckPointHandler>();
	}

	static DialogButton Button (string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject button = Make(name, parent, x, y);
		// An 8 by 8 by 1 box centred on the button, so a HUD ray within 4 units of that centre in
		// both x and y hits it.
		button.AddComponent<Collider>().size = new Vector3(8, 8, 1);
		return button.AddComponent<DialogButton>();
	}

	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		// The GameObject constructor adds the object to the current scene's list, so everything
		// Make builds belongs to the scene being loaded.
		GameObject o = new GameObject(name);
		// Positions are world coordinates and stay as given when the parent is set.
		o.transform.position = new Vector3(x, y, z);
		if (parent) o.transform.parent = parent.transform;
		return o;
	}
}
