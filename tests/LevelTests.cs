/*
 * Tests the driving levels by feeding typed commands (touches, taps, waits) to the host and then
 * checking objects by name, PlayerPrefs and game statics. The tests cover the instruction and
 * countdown flow, pedals, steering and gear, lost lives, the parking bar and result screen, and
 * pause, share and navigation buttons. Every test first calls Play.Start or Play.Level, which
 * reset the engine, prefs and selections. Within a test, later steps depend on the state left by
 * earlier ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Looks the spawned car up by name on every access, so it always reads the current scene's
	/// car.
	/// </summary>
	static Transform Car => GameObject.Find("Car1(Clone)").transform;

	[Fact]
	public void FirstLevelOneShowsInstructionsThenCountdownHandHintAndTimerWhileOtherLevelsCountDownAtOnce()
	{
		// Prefs are empty here, so ISInstructionShow is unset and the first-time instructions
		// appear; the 1.1 second wait covers LoadingScene's one-second handoff.
		Play.Start("Level1");
		Play.Do("wait 1.1");
		Assert.True(Play.Active("Instructions"));
		Assert.False(Play.Active("InitialTimer"));
		Assert.StartsWith("Follow Indicator", Play.Text("InstructionText"));
		Play.Do("tap InstructionClose");
		Assert.False(Play.Active("Instructions"));
		// Closing the instructions starts the countdown at Count3, and about four seconds later
		// the state is GamePlay.
		Assert.Equal("Count3", Play.Texture("InitialTimer"));
		Play.Do("wait 4.1");
		Assert.Equal(GAME_STATE.GamePlay, GamePlayManager.Instance.mGameState);
		Assert.True(Play.Active("HandInsHandler"));
		Play.Do("wait 4.1");
		Assert.False(Play.Active("HandInsHandler"));
		// After the hint hides, the pref is set to 1, so later loads of Level1 skip the
		// instructions.
		Assert.Equal(1, PlayerPrefs.GetInt("ISInstructionShow"));
		Assert.Matches("^00:0[89]$", Play.Text("Timer"));

		// Loading without Reset keeps that pref and the selected scene, so Level1 reopens straight
		// into the countdown.
		Engine.LoadScene("LoadingScene");
		Play.Do("wait 1.1");
		Assert.False(Play.Active("Instructions"));
		Assert.True(Play.Active("InitialTimer"));

		Play.Start("Level2");
		// Set after Start because Start resets the selection to 1; the level opens only a second
		// later and reads 2. Reaching GamePlay with no tap shows Level2 has no instruction step.
		GlobalVariables.g_iSelectedLEvel = 2;
		Play.Do("wait 5.2");
		Assert.Equal(GAME_STATE.GamePlay, GamePlayManager.Instance.mGameState);
	}

	[Fact]
	public void PedalsGearAndWheelDriveAndTurnTheCar()
	{
		// Play.Level returns with the car in GamePlay, its countdown already run.
		Play.Level(2);
		// The number after touch is a finger id: finger 1 holds the accelerator while finger 2
		// presses the brake, and lift releases each by id.
		Play.Do("touch 1 Accelerator", "wait 1");
		Assert.Equal("AccelDown", Play.Texture("Accelerator"));
		Assert.True(Car.position.z > 1);
		Play.Do("touch 2 Brake", "wait 1");
		Assert.True(StaticVariables.isBrake);
		Assert.Equal("BrakeDown", Play.Texture("Brake"));
		Play.Do("lift 1", "lift 2");
		Assert.False(StaticVariables.isBrake);
		Assert.Equal("AccelUp", Play.Texture("Accelerator"));

		// Finger 3 drags across the wheel from (105,150) to (185,100); one 0.02 second frame is
		// enough for the steer angle to go negative.
		Play.Do("touch 3 105 150", "touch 3 185 100", "wait 0.02");
		Assert.True(Steering.SteerAngle < 0);
		// Driving with the wheel turned, then releasing and braking, leaves a yaw between 10 and
		// 90 degrees and a positive x.
		Play.Do("touch 1 Accelerator", "wait 1", "lift 1", "lift 3", "touch 2 Brake", "wait 1", "lift 2");
		Assert.True(Car.eulerAngles.y > 10 && Car.eulerAngles.y < 90);
		Assert.True(Car.position.x > 0.1f);

		Vector3 stopped = Car.position;
		// The gear tap plays GearChange and switches to reverse, so the accelerator now lowers z.
		Play.Do("tap GearBox");
		Assert.Equal("GearChange", Play.Sound.lastPlayed.name);
		Play.Do("touch 1 Accelerator", "wait 0.5");
		Assert.True(Car.position.z < stopped.z);
	}

	[Fact]
	public void ThreeHitsCostThreeLivesAndFailTheLevel()
	{
		Play.Level(2);
		// Each HitWall reverses into the wall and drives back; one hit removes Life3 and shows the
		// hit indicator.
		Play.HitWall();
		Assert.False(Play.Active("Life3"));
		Assert.True(Play.Active("Life2"));
		Assert.True(Play.Active("HitIndicator"));
		Play.HitWall();
		Assert.False(Play.Active("LevelFail"));
		Play.HitWall();
		// The fail panel appears only after the third hit plus half a second; after that the
		// engine sound is stopped and the accelerator no longer moves the car.
		Play.Do("wait 0.5");
		Assert.True(Play.Active("LevelFail"));
		Assert.False(Play.Active("Life1"));
		Assert.Equal("LevelFailed", Play.Sound.lastPlayed.name);
		Assert.False(Car.GetComponent<AudioSource>().isPlaying);
		Assert.Contains("applog onLevelFailPageAdEvent GC2015", Play.Output);
		Vector3 stopped = Car.position;
		Play.Do("touch 1 Accelerator", "wait 0.5");
		Assert.Equal(stopped.z, Car.position.z);
	}

	[Fact]
	public void ParkingFillsTheBarAndCompletesWithStarsTimesAndTheNextLevel()
	{
		// Levels enabled is 2, so completing level 2 should raise it to 3.
		Play.Level(2, (GlobalVariables.g_SLevelsEnabled, 2));
		Assert.False(Play.Active("ParkingProgressBar"));
		Play.Do("touch 1 Accelerator");
		// ValuePassed changes in steps; the first nonzero value is 30, shown as the bar appearing
		// and the arrow hidden.
		while (EnergyBar.ValuePassed == 0)
			Play.Do("wait 0.02");
		Assert.Equal(30, EnergyBar.ValuePassed);
		Assert.True(Play.Active("ParkingProgressBar"));
		Assert.False(GameObject.Find("Arrow").GetComponent<Renderer>().enabled);
		// Park drives until ValuePassed reaches 75 (giving up after 500 frames), so the fill scale
		// ends at 0.75.
		Play.Park();
		Assert.Equal(0.75f, Play.Any("ParkingProgressFill").transform.localScale.x);
		Assert.True(Play.Active("LevelCompleted"));
		Assert.True(new[] { "Star1", "Star2", "Star3" }.All(Play.Active));
		Assert.Matches("^00:0[6-9]$", Play.Text("YourTime"));
		// No best time was stored, so this run's time becomes the best.
		Assert.Equal(Play.Text("YourTime"), Play.Text("BestTime"));
		Assert.Equal(3, PlayerPrefs.GetInt(GlobalVariables.g_SLevelsEnabled));
		Play.Do("wait 2");
		Assert.Contains("applog onLevelCompletePageAdEvent GC2015", Play.Output);
	}

	[Fact]
	public void DrivingThroughTheSpaceShowsTheFrontAloneThenHidesTheBarAndDoesNotComplete()
	{
		Play.Level(2);
		Play.Do("touch 1 Accelerator", "wait 3.3");
		// Driving straight for 3.3 seconds gets only to 45, which is the front alone; once the car
		// leaves, the bar hides and the level stays in GamePlay.
		Assert.Equal(45, EnergyBar.ValuePassed);
		Assert.True(Play.Active("ParkingProgressBar"));
		Play.Do("wait 0.5");
		Assert.False(Play.Active("ParkingProgressBar"));
		Play.Do("wait 1");
		Assert.False(Play.Active("LevelCompleted"));
		Assert.Equal(GAME_STATE.GamePlay, GamePlayManager.Instance.mGameState);
	}

	[Fact]
	public void ResultKeepsTheBetterBestTimeGivesStarsByLivesAndUnlocksOnlyFromTheHighestLevel()
	{
		Play.Level(2, (GlobalVariables.g_SLevelsEnabled, 5));
		// Stores a best of 5 seconds for level 2, faster than this run with its wall hit.
		PlayerPrefs.SetFloat(GlobalVariables.g_sLevelBestScore + 2, 5);
		Play.HitWall();
		Play.Park();
		Assert.Equal("00:05", Play.Text("BestTime"));
		Assert.Equal(5f, PlayerPrefs.GetFloat(GlobalVariables.g_sLevelBestScore + 2));
		// One hit leaves two lives, which gives two stars.
		Assert.True(Play.Active("Star2"));
		Assert.False(Play.Active("Star3"));
		// Level 2 is below the enabled count of 5, so completing it unlocks nothing.
		Assert.Equal(5, PlayerPrefs.GetInt(GlobalVariables.g_SLevelsEnabled));
	}

	[Fact]
	public void PauseResumeSoundCameraSharesAndResultButtons()
	{
		Play.Level(2);
		// Resuming after 0.6 seconds restores time scale 1; after 1.1 seconds the pause menu is
		// open and time scale is 0.
		Play.Do("tap PauseButton", "wait 0.6", "tap ResumeButton", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Play.Do("tap PauseButton", "wait 1.1");
		Assert.True(Play.Active("PauseMenu"));
		Assert.Equal(0, Time.timeScale);
		Play.Do("tap SoundButton");
		Assert.Equal("SoundOff", Play.Sprite("SoundButton"));
		Play.Do("tap ResumeButton");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GAME_STATE.GamePlay, GamePlayManager.Instance.mGameState);
		Play.Do("tap CameraSwitchButton");
		Assert.Contains("Change Camera mode", Play.Output);

		Play.Park();
		// Each share button prints its own line to the captured output.
		Play.Do("tap FBShareButton", "tap TwitterButton", "tap WhatsAppButton", "tap FBMessangerButton");
		Assert.Contains("facebook share: link=http://share.example/game/fb/", Play.Output);
		Assert.Contains("analytics event: shareFacebook SharePublishEvent", Play.Output);
		Assert.Contains("twitter status: I am playing", Play.Output);
		Assert.Contains("share to com.whatsapp: I am playing", Play.Output);
		Assert.Contains("share to com.facebook.orca: I am playing", Play.Output);
		Play.Do("tap NextLevel", "wait 1.1");
		Assert.Equal("Level3", Application.loadedLevelName);
		// The 4.2 second waits let each new Level3 run its countdown before pausing; Retry reloads
		// the same level and restores time scale 1.
		Play.Do("wait 4.2", "tap PauseButton", "wait 0.6", "tap RetryButton", "wait 1.1");
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Play.Do("wait 4.2", "tap PauseButton", "wait 0.6", "tap LevelSelectionButton", "wait 1.1");
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheLastLevelHasNoNextLevel()
	{
		// Level 15 is the last level, so the result screen offers no NextLevel.
		Play.Level(15);
		Play.Park();
		Assert.True(Play.Active("LevelCompleted"));
		Assert.False(Play.Active("NextLevel"));
	}
}
