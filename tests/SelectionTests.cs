/*
 * Tests level and car selection. Items beyond the enabled count in prefs are dimmed to alpha 0.35
 * and ignore taps, while an open item moves on to the next scene. Each scene's back button is
 * checked as well.
 */
using UnityEngine;
using Xunit;

public class SelectionTests
{
	[Fact]
	public void LevelSelectionDimsAndRefusesLockedLevelsAndOpensCarSelectionForAnOpenOne()
	{
		Play.Start("LevelSelectionScene", (GlobalVariables.g_SLevelsEnabled, 2));
		Play.Do("wait 2.5");
		// Two levels are enabled, so level 3 is locked and dimmed.
		Assert.Equal(0.35f, Play.Alpha("3"));
		Assert.Equal(1f, Play.Alpha("2"));
		Play.Do("tap 3", "wait 0.1");
		// The locked tap leaves the selection at the 1 that Start set.
		Assert.Equal(1, GlobalVariables.g_iSelectedLEvel);
		Play.Do("tap 2", "wait 1.1");
		Assert.Equal("CarSelection", Application.loadedLevelName);
		Assert.Equal(2, GlobalVariables.g_iSelectedLEvel);

		Engine.LoadScene("LevelSelectionScene");
		Play.Do("wait 2.5", "tap HomeButton", "wait 1.1");
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void CarSelectionRefusesALockedCarAndOpensTheLevelWithAnOpenOne()
	{
		Play.Start("CarSelection", (GlobalVariables.g_sEnabledCarCount, 2));
		// Set after Start, which resets it; it decides which level opens once a car is picked.
		GlobalVariables.g_iSelectedLEvel = 3;
		Play.Do("wait 1.1");
		Assert.Equal(0.35f, Play.Alpha("3"));
		Play.Do("tap 3", "wait 0.1");
		Assert.Equal(1, GlobalVariables.g_iSelectedCar);
		Play.Do("tap 2", "wait 1.1");
		Assert.Equal("Level3", Application.loadedLevelName);
		// The picked car 2 is the one spawned in the level.
		Assert.True(Play.Active("Car2(Clone)"));

		Engine.LoadScene("CarSelection");
		Play.Do("wait 0.1", "tap LevelSelectionButton", "wait 1.1");
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
	}
}
