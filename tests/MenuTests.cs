/*
 * Plays the MainMenu, Selection and Store scenes by tapping named objects, then checks the printed
 * calls, the PlayerPrefs values they store and which objects are shown. The tests fix prices,
 * wrap-around, level capping and the blocking coin popup to exact numbers, and Settings gathers
 * the music and sound state into one array to compare.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MainMenuRatesShowsPrivacyExitsOnBackAndOpensSelection ()
	{
		string shown = Start("MainMenu", "tap RateButton", "tap PrivacyButton", "back");
		Assert.Contains("OpenURL market://details?id=" + AdNetworkID_Android.PACKAGE_NAME, shown);
		Assert.Contains("OpenURL http://studio.example/privacy/", shown);
		Assert.Contains("Android ShowExitDialog", shown);
		Assert.Contains("LoadLevel Selection", Do("tap PlayButton"));
		Assert.True(Active("SelectionScript"));
	}

	[Fact]
	public void RateElsewhereOpensTheAppStoreUntilDisabledAndStoreOpens ()
	{
		// Switching the platform before Start makes Rate open the App Store URL, and back must
		// then print nothing for Android.
		Application.platform = RuntimePlatform.IPhonePlayer;
		string shown = Start("MainMenu", "tap RateButton", "back");
		Assert.Contains("OpenURL " + AdNetworkID_IOS.APP_STORE_URL, shown);
		Assert.DoesNotContain("Android", shown);
		// SetRateUsDisabled true is sent as a message to MainMenuScript; after it, tapping Rate
		// opens no URL at all.
		Assert.DoesNotContain("OpenURL", Do("send MainMenuScript SetRateUsDisabled true", "tap RateButton"));
		Assert.Contains("LoadLevel Store", Do("tap StoreButton"));
		Assert.True(Active("Offer1"));
	}

	[Fact]
	public void SettingsSwitchMusicAndSoundAndStoreThem ()
	{
		Start("MainMenu");
		// MusicButton starts hidden; SettingsButton shows it after the first tap and hides it
		// after the second.
		Assert.False(Active("MusicButton"));
		Do("tap SettingsButton", "tap MusicButton", "tap SoundButton");
		// A stored 1 means off: the buttons switch to the -off sprites and the HUD camera music
		// stops, while tapping again writes 0 and restores both.
		Assert.Equal(new object[] { 1, "music-off", false, 1, "sound-off" }, Settings());
		Do("tap MusicButton", "tap SoundButton", "tap SettingsButton");
		Assert.Equal(new object[] { 0, "music button", true, 0, "sound button" }, Settings());
		Assert.False(Active("MusicButton"));
	}

	[Fact]
	public void StoredSettingsSurviveStart ()
	{
		// Music stored as off before the scene starts is read at start, so no music plays, while
		// sound keeps its default of 0.
		PlayerPrefs.SetInt("music", 1);
		Start("MainMenu");
		Assert.Equal(new object[] { 1, "music-off", false, 0, "sound button" }, Settings());
	}

	static object[] Settings ()
	{
		// Fields in order: music pref, music sprite name, whether HUD camera audio plays, sound
		// pref, sound sprite name.
		return new object[] { PlayerPrefs.GetInt("music"), Object("MusicButton").GetComponent<SpriteRenderer>().sprite.name,
			Object("Hud Camera").audio.isPlaying, PlayerPrefs.GetInt("sound"), Object("SoundButton").GetComponent<SpriteRenderer>().sprite.name };
	}

	[Fact]
	public void SelectionWrapsAroundAndLockedCarsShowBuy ()
	{
		// From the first car, prev wraps to Car5, which is locked, so Locked and BuyButton show
		// and StartButton hides; next wraps back to the unlocked Car1.
		Start("Selection", "tap prevButton");
		Assert.Equal(new[] { false, true, true, true, false }, new[] { Active("Car1"), Active("Car5"), Active("Locked"), Active("BuyButton"), Active("StartButton") });
		Do("tap nextButton");
		Assert.Equal(new[] { true, false, false, false, true }, new[] { Active("Car1"), Active("Car5"), Active("Locked"), Active("BuyButton"), Active("StartButton") });
	}

	[Fact]
	public void BuyingWithEnoughCoinsUnlocksTheCar ()
	{
		// Car2 costs 10000 here: 12000 leaves 2000 in both PlayerPrefs and the Coins text, and
		// Car2 is stored as 1.
		PlayerPrefs.SetInt("coins", 12000);
		Start("Selection", "tap nextButton", "tap BuyButton");
		Assert.Equal(2000, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car2"));
		Assert.Equal("2000", Text("Coins"));
		Assert.True(Active("StartButton"));
		Assert.False(Active("Locked"));
	}

	[Fact]
	public void BuyingWithoutEnoughCoinsHoldsEveryButtonUntilThePopupIsTapped ()
	{
		// With no coins stored, the purchase fails and the popup shows.
		Start("Selection", "tap nextButton", "tap BuyButton");
		Assert.True(Active("InsufficientCoins"));
		// While the popup is up, every other tap prints nothing and the shown car stays Car2.
		Assert.Empty(Do("tap nextButton", "tap prevButton", "tap BuyButton", "tap BackButton"));
		Assert.True(Active("Car2"));
		Do("tap InsufficientCoins");
		Assert.False(Active("InsufficientCoins"));
		Assert.Contains("LoadLevel MainMenu", Do("tap BackButton"));
	}

	[Fact]
	public void StartStoresTheCarAndLoadsItsLevelAtMostSix ()
	{
		PlayerPrefs.SetInt("Car3", 1);
		// Car3 is unlocked, so two nexts reach it and Start stores its zero-based index 2; with no
		// SelectedLevel stored, LEVEL 1 loads.
		Assert.Contains("LoadLevel LEVEL 1", Start("Selection", "tap nextButton", "tap nextButton", "tap StartButton"));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedCar"));
		// A stored level of 9 loads LEVEL 6, and the new Selection scene starts again at car index
		// 0.
		PlayerPrefs.SetInt("SelectedLevel", 9);
		Assert.Contains("LoadLevel LEVEL 6", Start("Selection", "tap StartButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedCar"));
	}

	[Fact]
	public void StoreShowsCoinsAndLeavesThemWhenBillingRefuses ()
	{
		// Billing refuses because the base class leaves Paid false, so the 5 coins stay.
		PlayerPrefs.SetInt("coins", 5);
		Start("Store", "tap Offer2");
		Assert.Equal("5", Text("Coins"));
		Assert.Equal(5, PlayerPrefs.GetInt("coins"));
		Assert.Contains("LoadLevel MainMenu", Do("tap BackButton"));
	}

	[Fact]
	public void PaidOffersAddTheirCoins ()
	{
		// With Paid set, Offer1 gives 10000 coins, and Offer2 and Offer3 together bring the total
		// to 120000.
		InAppPurchases.Paid = true;
		Start("Store", "tap Offer1");
		Assert.Equal("10000", Text("Coins"));
		Do("tap Offer2", "tap Offer3");
		Assert.Equal(120000, PlayerPrefs.GetInt("coins"));
		Assert.Equal("120000", Text("Coins"));
	}
}
