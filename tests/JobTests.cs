/*
 * Each test plays one job through a RaceScene built from "key=value" arguments, advancing it with
 * Run by game seconds. Results are read from the scene's objects, from Label lines of the screen,
 * from PlayerPrefs and from the console text captured in output. Started builds the scene, runs 11
 * seconds of countdown and presses start before the test goes on. The SceneTest constructor resets
 * the engine and the game's statics before every test, and tests never run in parallel because
 * they share those statics.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job, through the scene as the example builds and plays it.
public class JobTests : SceneTest
{
	[Fact]
	public void RaceSetupFollowsLevelSeasonAndVehicle ()
	{
		// Season 3 is checked against index 2 of the skybox and light lists, and vehicle 1 against
		// index 1 of vehicles, whose index 0 must stay inactive.
		RaceScene scene = new RaceScene ("level=2", "season=3", "vehicle=1");
		scene.Run (RaceScene.Frame);
		Assert.Equal (2, scene.gameScene.TotalLap);
		// NoOfOpponents is static and the base constructor sets it to 3, so reading 2 here shows
		// that level 2 wrote it during setup.
		Assert.Equal (2, Const.NoOfOpponents);
		Assert.True (scene.vehicles [1].activeSelf);
		Assert.False (scene.vehicles [0].activeSelf);
		Assert.Same (scene.gameScene.skyboxList [2], RenderSettings.skybox);
		Assert.Equal (scene.gameScene.lightList [2], scene.gameScene.directionalLight.color);
		Assert.True (scene.game.soundController.ingameMusic.isPlaying);
	}

	[Fact]
	public void StartButtonEnablesTheCameraAndTheLevelsOpponents ()
	{
		RaceScene scene = Started ("level=1");
		Assert.True (scene.gameScene.mainCam.GetComponent<VehicleCamera> ().enabled);
		// Running reads whether the car's RCCCarControllerV2 is enabled, so level 1 must have both
		// activated and started only the opponent at index 2.
		Assert.True (scene.aiCars [2].activeSelf && Running (scene.aiCars [2]));
		Assert.False (scene.aiCars [0].activeSelf || scene.aiCars [1].activeSelf);
	}

	[Fact]
	public void PositionLabelFollowsTheOrderOfTheCars ()
	{
		// Level 4 has 4 laps (the level table in RuleTests), so LapsLabel reads "0/4" after 10
		// seconds while the player runs third.
		RaceScene scene = Started ("level=4", "pace=37");
		scene.Run (10f);
		Assert.Equal ("Pos : 3", Label ("Canvas/PositionLabel"));
		Assert.Equal ("0/4", Label ("Canvas/LapsLabel"));
	}

	[Fact]
	public void CheckpointsCountThePlayersLapsUntilTheRaceIsComplete ()
	{
		RaceScene scene = Started ("level=2", "pace=45");
		// After 13 seconds one of 2 laps is done. The finish panel has replaced the starting
		// panel. 14 more seconds complete the race.
		scene.Run (13f);
		Assert.Equal ("1/2", Label ("Canvas/LapLabel"));
		Assert.False (scene.startingPanel.activeSelf);
		Assert.True (scene.finishPanel.activeSelf);
		scene.Run (14f);
		Assert.Equal ("2/2", Label ("Canvas/LapLabel"));
		// Once the race is complete the timer must stop: one more second leaves timerCounter
		// unchanged.
		float time = scene.ui.timerCounter;
		scene.Run (1f);
		Assert.Equal (time, scene.ui.timerCounter);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void RaceOverScoresStoresAndContinuesHome (bool withSound)
	{
		RaceScene scene = Started ("level=1", "pace=45");
		// With soundController set to null, the same race-over path must still score, store and
		// continue.
		if (!withSound)
			scene.game.soundController = null;
		scene.Run (30f);
		// A time score of 200 plus 500 for first place gives the total of 700. That total is also
		// written to TotalCash, with 3 stars stored under "1_1".
		Assert.Equal ("200", Label ("Canvas/GameFinishPanel/TimeScore"));
		Assert.Equal ("500", Label ("Canvas/GameFinishPanel/PositionScore"));
		Assert.Equal ("700", Label ("Canvas/GameFinishPanel/Total"));
		Assert.Equal ("Continue", Label ("Canvas/GameFinishPanel/ButtonPanel"));
		Assert.Equal (3, PlayerPrefs.GetInt ("1_1"));
		Assert.Equal (700, PlayerPrefs.GetInt ("TotalCash"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level_1_2"));
		// Continue sets LevelCompleteStatus to 1 and must destroy the RacePositions object.
		Object.FindObjectOfType<LevelCompleteUI> ().ContinueLevelPressed ();
		Assert.Equal (1, Singleton<GameController>.Instance.LevelCompleteStatus);
		Assert.Null (GameObject.Find ("RacePositions"));
	}

	[Fact]
	public void WreckOpensTheGameOverPanel ()
	{
		RaceScene scene = Started ();
		scene.Wreck ();
		scene.Run (5f);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal ("Game Over", Label ("Canvas/FinishPanel/Title"));
		// The game-over path is also seen through its line in the captured console output.
		Assert.Contains ("GameOver SelectedMission", output.ToString ());
	}

	[Fact]
	public void AICarStopsLeavingTheEndingPointOnItsLastLap ()
	{
		RaceScene scene = Started ("level=2", "pace=30");
		GameObject car = scene.aiCars [2];
		// At 20 seconds the car at index 2 is still racing. By 32 seconds it has stopped, and both
		// its car controller and its AI controller are disabled.
		scene.Run (20f);
		Assert.True (Running (car));
		scene.Run (12f);
		Assert.False (Running (car) || car.GetComponent<RCCAICarController> ().enabled);
	}

	[Fact]
	public void NitroPickUpBoostsThenIsGoneFor20Seconds ()
	{
		RaceScene scene = Started ("level=4", "pace=45");
		GameObject nitro = scene.triggers ["Nitro"];
		// By 6 seconds the player has hit the nitro, so powerShift is 25. At 22 seconds the boost
		// holds while the pickup's renderer and collider are off, and by 27 seconds both are back.
		scene.Run (6f);
		Assert.Equal (25f, scene.player.GetComponent<VehicleControl> ().powerShift);
		scene.Run (16f);
		Assert.Equal (25f, scene.player.GetComponent<VehicleControl> ().powerShift);
		Assert.False (nitro.GetComponent<MeshRenderer> ().enabled || nitro.GetComponent<BoxCollider> ().enabled);
		scene.Run (5f);
		Assert.True (nitro.GetComponent<MeshRenderer> ().enabled && nitro.GetComponent<BoxCollider> ().enabled);
	}

	[Fact]
	public void ResetPutsTheCarBackOnTheLastResetPoint ()
	{
		RaceScene scene = Started ("level=4", "pace=45");
		scene.Run (10f);
		scene.player.GetComponent<PlayerController> ().RefreshClicked ();
		// RefreshClicked must place the player exactly on the ResetPoint trigger's position, a
		// distance of 0.
		Assert.Equal (0f, Vector3.Distance (scene.triggers ["ResetPoint"].transform.position, scene.player.transform.position));
	}

	[Fact]
	public void PauseStopsTimeAndCarsUntilResume ()
	{
		RaceScene scene = Started ();
		scene.Run (2f);
		scene.ui.PausePressed ();
		// The position is taken after pausing, so any movement during the next 2 seconds would
		// break the equality; after Resume one second must move the car.
		Vector3 at = scene.player.transform.position;
		scene.Run (2f);
		Assert.Equal (at, scene.player.transform.position);
		Assert.True (UIManager.IsGamePause && scene.ui.pauseUI.activeSelf && Time.timeScale == 0f);
		Assert.False (Running (scene.player) || Running (scene.aiCars [2]));
		scene.pause.Resume ();
		scene.Run (1f);
		Assert.NotEqual (at, scene.player.transform.position);
		Assert.False (UIManager.IsGamePause || scene.ui.pauseUI.activeSelf);
		Assert.True (Running (scene.aiCars [2]) && Time.timeScale == 1f);
	}

	[Fact]
	public void IntroCameraFollowsTheSelectedVehicle ()
	{
		RaceScene scene = new RaceScene ("vehicle=1");
		// At 1.1 seconds the intro camera targets vehicle 1 from height 30; by 8.1 seconds it has
		// come down to height 4.
		scene.Run (1.1f);
		Assert.Same (scene.vehicles [1].transform, scene.introCam.target);
		Assert.Equal (30f, scene.introCam.height);
		scene.Run (7f);
		Assert.Equal (4f, scene.introCam.height);
	}

	[Fact]
	public void AdsStartOnceAcrossScenesAndShowTheBanner ()
	{
		string[] ids = { "admob=banner", "heyzap=publisher" };
		// A second scene is built after a scene load. Only one AllAds object may survive, and the
		// banner line may appear once: Split then Skip(1) leaves one piece per occurrence.
		new RaceScene (ids).Run (RaceScene.Frame);
		SceneManager.LoadScene (1);
		new RaceScene (ids).Run (RaceScene.Frame);
		Assert.Single (Object.FindObjectsOfType<AllAds> ());
		AllAds.instance.HideBanner ();
		Assert.Single (output.ToString ().Split ("AdMob: shows the banner").Skip (1));
		Assert.EndsWith ("AdMob: hides the banner" + System.Environment.NewLine, output.ToString ());
	}

	[Fact]
	public void InterstitialsAndVideosShowOnEachNetwork ()
	{
		new RaceScene ("admob=banner", "heyzap=publisher").Run (RaceScene.Frame);
		RaceScene.PressEveryAdButton ();
		string shown = output.ToString ();
		// Split on a phrase yields one piece more than its occurrences, so Length - 1 counts them;
		// each phrase must appear twice.
		Assert.Equal (2, shown.Split ("AdMob: shows interstitial").Length - 1);
		Assert.Equal (2, shown.Split ("Unity Ads: shows video").Length - 1);
		Assert.Contains ("Heyzap: shows interstitial", shown);
		Assert.Contains ("Heyzap: shows video", shown);
		Assert.Contains ("Heyzap: shows rewarded video", shown);
		Assert.DoesNotContain ("no ad to show", shown);
	}

	[Fact]
	public void RewardedVideoWatchedToTheEndGives100Coins ()
	{
		RaceScene scene = new RaceScene ("heyzap=publisher");
		scene.Run (RaceScene.Frame);
		// One frame after the Heyzap rewarded video, the store's popup reads "Congratulation" and
		// 100 coins are stored.
		AllAds.instance.IncentivizedHeyApp ();
		scene.Run (RaceScene.Frame);
		Assert.Equal ("Congratulation", Label ("Canvas/StoreRoot/PopUp/Title"));
		Assert.Equal (100, PlayerPrefs.GetInt ("TotalCash"));
	}
}
