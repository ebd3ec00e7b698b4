// The scenes, built in code as the engine would load them from the project: each object named,
// tagged and fitted with the components and fields that the scripts look up.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Build (string name)
	{
		switch (name)
		{
		case "MainMenu": MainMenu(); break;
		case "Selection": Selection(); break;
		case "Store": Store(); break;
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
			offer.Tagging = i + 1;
			store.offers[i] = offer.gameObject;
		}
		Button("BackButton");
		store.coinsText = Make("Coins").AddComponent<TextMesh>();
	}

	static DialogButton Button (string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject button = Make(name, parent, x, y);
		button.AddComponent<Collider>().size = new Vector3(8, 8, 1);
		return button.AddComponent<DialogButton>();
	}

	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		if (parent) o.transform.parent = parent.transform;
		return o;
	}
}
