/*
 * Tests the menu scenes: loading and first-launch defaults, the intro camera and drag orbit,
 * settings sound and promo code, and the store's purchases through Prime31's GoogleIAB. Each test
 * starts from Play.Start, which clears prefs and purchases; taps follow waits that cover scene
 * handoffs and page transitions.
 */
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void LoadingOpensTheMenuAndOnlyAFirstLaunchWritesDefaults()
	{
		// With no scene given, loading shows its text and then opens MenuScene, writing defaults
		// of 10 coins, 3 keys, 1 mission and NoAdsDone "false".
		Play.Start();
		Play.Do("wait 0.5");
		Assert.StartsWith("Loading", Play.Text("LoadingText"));
		Play.Do("wait 0.6");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.Equal(10, PlayerPrefs.GetInt(gameEnum.Coins));
		Assert.Equal(3, PlayerPrefs.GetInt(gameEnum.Keys));
		Assert.Equal(1, PlayerPrefs.GetInt(gameEnum.missionsUnlocked));
		Assert.Equal("false", PlayerPrefs.GetString(GameConfigs2015.NoAdsDone));

		// Reset keeps PlayerPrefs, so the 42 surviving a second load shows that defaults are not
		// written once they exist.
		PlayerPrefs.SetInt(gameEnum.Coins, 42);
		Engine.Reset();
		Engine.LoadScene("LoadingScene");
		Play.Do("wait 0.1");
		Assert.Equal(42, PlayerPrefs.GetInt(gameEnum.Coins));
	}

	[Fact]
	public void MenuIntroEndsInTouchThenDragTurnsTheCameraAndPlayOpensLevelSelection()
	{
		Play.Start();
		// A tap on Play during the intro still leaves the game in MenuScene.
		Play.Do("wait 1.1", "tap PlayButton", "wait 1.5");
		Assert.Equal("MenuScene", Application.loadedLevelName);

		Play.Do("wait 9");
		var camera = GameObject.Find("MenuCamera").transform;
		Vector3 car = GameObject.Find("MenuCar").transform.position, before = camera.position;
		// Nine seconds later the intro has left the camera at (8,3,-6).
		Assert.True(Vector3.Distance(new Vector3(8, 3, -6), before) < 0.01f);
		// A 100 pixel horizontal drag moves the camera over a unit while its distance to the car
		// holds to three decimal places, which means the camera orbits the car.
		Play.Do("touch 1 400 240", "touch 1 500 240", "lift 1");
		Assert.True(Vector3.Distance(before, camera.position) > 1);
		Assert.Equal(Vector3.Distance(car, before), Vector3.Distance(car, camera.position), 3);

		Play.Do("tap MoreGamesButton");
		Assert.Contains("more games opened", Play.Output);
		Play.Do("tap PlayButton", "wait 1.1");
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsTurnSoundOffAndOnAndRefuseThePromoCode()
	{
		Play.Start();
		// Each SoundHandler tap flips the pref, the sprite and the listener volume together, first
		// to 0 and then to 1.
		Play.Do("wait 2.5", "tap SettingsButton", "wait 1.5", "tap SoundHandler");
		Assert.Equal(0, PlayerPrefs.GetInt(GlobalVariables.g_sSoundCheck));
		Assert.Equal("SoundOff", Play.Sprite("SoundHandler"));
		Assert.Equal(0, AudioListener.volume);
		Play.Do("tap SoundHandler");
		Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.g_sSoundCheck));
		Assert.Equal("SoundOn", Play.Sprite("SoundHandler"));
		Assert.Equal(1, AudioListener.volume);

		// A refused code shows the invalid toast and leaves the levels locked.
		Play.Do("tap PromoCodeButton");
		Assert.Contains("toast: Promo Code Invalid..!", Play.Output);
		Assert.NotEqual(GlobalVariables.g_iTotalLevelInGame, PlayerPrefs.GetInt(GlobalVariables.g_SLevelsEnabled));
		Play.Do("tap HomeButton");
		Assert.True(Play.Active("MenuPage"));
		Assert.False(Play.Active("SettingsPage"));
	}

	[Fact]
	public void StoreSellsNothingUnpaidAndUnlocksWhatTheStoreRecordsAsPaid()
	{
		GoogleIAB.ClearPurchases();
		Play.Start();
		// With no recorded purchase, buying NoAds leaves the button shown and the pref not "true".
		Play.Do("wait 2.5", "tap StoreButton", "wait 1.5", "tap NoAdsBuy");
		Assert.True(Play.Active("NoAdsBuy"));
		Assert.NotEqual("true", PlayerPrefs.GetString(gameEnum.NoAds));

		// A recorded unlock-all purchase lets the tap succeed: the button hides and all 15 levels
		// open.
		GoogleIAB.RecordPurchase("com.integer.policecardrive3d.unlockalllevels");
		Play.Do("tap UnlockLevelBuy");
		Assert.False(Play.Active("UnlockLevelBuy"));
		Assert.Equal(15, PlayerPrefs.GetInt(GlobalVariables.g_SLevelsEnabled));
		Play.Do("tap HomeButton");
		Assert.True(Play.Active("MenuPage"));
	}

	[Fact]
	public void StoreRestoresARecordedNoAdsPurchaseWhenItOpens()
	{
		Play.Start();
		// Recorded after Start, because Start clears purchases; opening the store alone restores
		// it, hiding NoAdsBuy and setting NoAdsDone.
		GoogleIAB.RecordPurchase("com.integer.policecardrive3d.noads");
		Play.Do("wait 2.5", "tap StoreButton", "wait 0.1");
		Assert.False(Play.Active("NoAdsBuy"));
		Assert.Equal("true", PlayerPrefs.GetString(GameConfigs2015.NoAdsDone));
		Assert.True(Play.Active("UnlockAllBuy"));
	}
}
