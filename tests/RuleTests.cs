/*
 * Each test checks one rule behind the jobs in isolation: the level table, checkpoint order,
 * score, stars, race order, the wrong-way warning, the nitro cap and ad results. Most set the
 * game's statics or the scene's inputs directly instead of driving a whole race. FinishRace forces
 * the race over with given laps, place and time, so that only the scoring path is tested. Test
 * data pairs each input with its expected value.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches the jobs rest on.
public class RuleTests : SceneTest
{
	[Theory]
	[InlineData (1, 1, 1)]
	[InlineData (2, 2, 2)]
	[InlineData (3, 3, 2)]
	[InlineData (4, 4, 3)]
	[InlineData (7, 2, 1)]
	public void LevelSetsLapsAndOpponentsAndOtherLevelsKeepConst (int level, int laps, int opponents)
	{
		// Const is set before building, so a level with no entry of its own keeps these values:
		// level 7 gives 2 laps and 1 opponent.
		Const.NoOfLaps = 2;
		Const.NoOfOpponents = 1;
		RaceScene scene = new RaceScene ("level=" + level);
		scene.Run (RaceScene.Frame);
		Assert.Equal (laps, scene.gameScene.TotalLap);
		Assert.Equal (opponents, scene.aiCars.Count (car => car.activeSelf));
	}

	[Fact]
	public void CheckpointsLeftOutOfOrderCountNoLap ()
	{
		RaceScene scene = Started ();
		// Checkpoints 1, 3, 2, 4 count no lap; the same four passed in order right after count
		// exactly one.
		foreach (string name in new[] { "CheckPoint_1", "CheckPoint_3", "CheckPoint_2", "CheckPoint_4" })
			scene.Pass (scene.player, scene.triggers [name]);
		Assert.Equal (0, scene.gameScene.currLapCompleted);
		foreach (string name in new[] { "CheckPoint_1", "CheckPoint_2", "CheckPoint_3", "CheckPoint_4" })
			scene.Pass (scene.player, scene.triggers [name]);
		Assert.Equal (1, scene.gameScene.currLapCompleted);
	}

	// Ends the race with the player placed and timed as given, and counts the level-complete screen out.
	static void FinishRace (int place, int laps, float seconds)
	{
		RaceScene scene = new RaceScene ();
		scene.Run (RaceScene.Frame);
		// Laps are set after the first frame, so they replace whatever the scene's setup wrote.
		Const.NoOfLaps = laps;
		scene.positions.SendMessage ("GameOver", "RaceOver");
		// Place and timer are written before and after RaceComplete. The 20 seconds then score
		// these given values, not the ones the race produced.
		Const.position = place;
		scene.ui.RaceComplete ();
		scene.ui.timerCounter = seconds;
		scene.Run (20f);
	}

	[Theory]
	[InlineData (1, 500, 3)]
	[InlineData (2, 350, 2)]
	[InlineData (3, 200, 1)]
	[InlineData (4, 100, 1)]
	[InlineData (5, 0, 0)]
	public void PlaceGivesRewardAndStars (int place, int reward, int stars)
	{
		// One lap in 50 seconds scores 200 for time. The total and cash are therefore 200 plus the
		// place reward, e.g. 550 for second place.
		FinishRace (place, 1, 50f);
		Assert.Equal (reward.ToString (), Label ("Canvas/GameFinishPanel/PositionScore"));
		Assert.Equal ((200 + reward).ToString (), Label ("Canvas/GameFinishPanel/Total"));
		Assert.Equal (stars, PlayerPrefs.GetInt ("1_1"));
		Assert.Equal (200 + reward, PlayerPrefs.GetInt ("TotalCash"));
	}

	[Theory]
	[InlineData (1, 99f, 200)]
	[InlineData (1, 100f, 100)]
	[InlineData (2, 179f, 300)]
	[InlineData (2, 180f, 200)]
	[InlineData (3, 279f, 400)]
	[InlineData (4, 280f, 200)]
	[InlineData (5, 10f, 100)]
	public void TimeScoreFollowsLapsAndRaceSeconds (int laps, float seconds, int score)
	{
		FinishRace (1, laps, seconds);
		Assert.Equal (score.ToString (), Label ("Canvas/GameFinishPanel/TimeScore"));
	}

	[Fact]
	public void StoredStarsAreNeverLowered ()
	{
		// Three stars are stored first. A second place earns 2, and the stored 3 must stay.
		PlayerPrefs.SetInt ("1_1", 3);
		FinishRace (2, 1, 50f);
		Assert.Equal (3, PlayerPrefs.GetInt ("1_1"));
	}

	[Fact]
	public void OpponentsComeFromTheEndAndALapOutranksCameraAndDistance ()
	{
		RaceScene scene = Started ("level=2");
		// The positions list starts with the player and takes opponents from the end of aiCars, 2
		// then 1, leaving index 0 inactive.
		Assert.Equal (new[] { scene.player, scene.aiCars [2], scene.aiCars [1] }, scene.positions.AIcars);
		Assert.False (scene.aiCars [0].activeSelf);
		// The car at index 2 is given a pace above the player's, and index 1 a pace of 0. After 10
		// seconds the player must rank second.
		scene.pace [scene.aiCars [2]] = 80f;
		scene.pace [scene.aiCars [1]] = 0f;
		scene.Run (10f);
		Assert.Equal ("Pos : 2", Label ("Canvas/PositionLabel"));
	}

	[Fact]
	public void WrongWayShowsAfterASecondOfDrivingBackAndClearsGoingForward ()
	{
		RaceScene scene = Started ();
		scene.Run (5f);
		scene.DriveBack (true);
		// Half a second of driving back shows nothing. By 2 seconds the label and image show, and
		// half a second forward clears both.
		scene.Run (0.5f);
		Assert.Equal ("", Label ("Canvas/WrongWayLabel"));
		scene.Run (1.5f);
		Assert.Equal ("WrongWay", Label ("Canvas/WrongWayLabel"));
		Assert.NotNull (Label ("Canvas/WrongWayImage"));
		scene.DriveBack (false);
		scene.Run (0.5f);
		Assert.Equal ("", Label ("Canvas/WrongWayLabel"));
		Assert.Null (Label ("Canvas/WrongWayImage"));
	}

	[Fact]
	public void NitroIsCappedAt100AndIgnoresOtherTags ()
	{
		RaceScene scene = Started ();
		VehicleControl vehicle = scene.player.GetComponent<VehicleControl> ();
		vehicle.powerShift = 90f;
		// An AI car passing the nitro leaves powerShift at 90. When the player passes, it rises
		// only to the cap of 100.
		scene.Pass (scene.aiCars [2], scene.triggers ["Nitro"]);
		Assert.Equal (90f, vehicle.powerShift);
		scene.Pass (scene.player, scene.triggers ["Nitro"]);
		Assert.Equal (100f, vehicle.powerShift);
	}

	[Fact]
	public void EmptyAdIdsSkipTheirNetworks ()
	{
		// With no ad ids, an AdMob interstitial shows nothing and a rewarded video opens the
		// "Connection" popup without paying.
		RaceScene scene = new RaceScene ();
		scene.Run (RaceScene.Frame);
		AllAds.instance.ShowAdmobInterstetials ();
		AllAds.instance.IncentivizedHeyApp ();
		Assert.DoesNotContain ("AdMob: shows", output.ToString ());
		Assert.Equal ("Connection", Label ("Canvas/PopUpUIPanel/PopUp/Title"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalCash"));
	}

	[Fact]
	public void RewardedVideoClosedEarlyGivesNoCoins ()
	{
		// "watched=no" closes the video early: the status reads "HZ incomplete", no popup opens
		// and no cash is stored.
		RaceScene scene = new RaceScene ("heyzap=publisher", "watched=no");
		scene.Run (RaceScene.Frame);
		AllAds.instance.IncentivizedHeyApp ();
		scene.Run (RaceScene.Frame);
		Assert.Equal ("HZ incomplete", Label ("Canvas/Status"));
		Assert.Null (Label ("Canvas/StoreRoot/PopUp/Title"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalCash"));
	}

	[Theory]
	[InlineData ("watched=yes", "U Finish")]
	[InlineData ("watched=no", "U skip")]
	[InlineData ("testads=yes", "U Fail")]
	public void UnityRewardedVideoSetsTheStatusFromItsResult (string input, string status)
	{
		// A watched Unity video sets "U Finish" and a skipped one "U skip"; with "testads=yes" the
		// result is "U Fail".
		RaceScene scene = new RaceScene (input);
		scene.Run (RaceScene.Frame);
		AllAds.instance.showUnityAdRewarded ();
		scene.Run (RaceScene.Frame);
		Assert.Equal (status, Label ("Canvas/Status"));
	}
}
