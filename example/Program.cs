// The start: reads what the menu chose and what the player does from the command line, plays the race scene
// (RaceScene) and prints what the screen shows, and the stored results, as they change.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	/// <summary>
	/// Lines printed by the last Show call; each call prints only what differs from them.
	/// </summary>
	static List<string> shown = new List<string> ();

	// dotnet run --project example -- race|intro|ads|videos|rewarded [key=value ...]
	public static void Main (string[] args)
	{
		// The job is the first argument without "=", so key=value pairs can come in any order
		// around it; with none, the race is played.
		string job = args.FirstOrDefault (a => !a.Contains ("=")) ?? "race";
		RaceScene scene = new RaceScene (args);
		// One frame lets every script run Awake and Start before the first screen is printed.
		scene.Run (RaceScene.Frame);
		Show ("start", scene);
		if (job == "race")
			Race (scene, args);
		else if (job == "intro") {
			for (int second = 1; second <= 9; second++) {
				scene.Run (1f);
				Show (second + " s", scene);
			}
		} else if (job == "ads") {
			// Loading scene 1 removes every root object not kept across scenes; the scene is then
			// built again and one frame run, and the count shows how many AllAds objects are live
			// afterwards.
			SceneManager.LoadScene (1);
			new RaceScene (args).Run (RaceScene.Frame);
			Console.WriteLine ("Scene loaded again; AllAds copies: " + UnityEngine.Object.FindObjectsOfType<AllAds> ().Length);
			AllAds.instance.HideBanner ();
		} else if (job == "videos") {
			RaceScene.PressEveryAdButton ();
		} else if (job == "rewarded") {
			// Each rewarded video is followed by one frame, since the ad SDKs here deliver their
			// results on the next frame.
			AllAds.instance.IncentivizedHeyApp ();
			scene.Run (RaceScene.Frame);
			Show ("Heyzap rewarded video", scene);
			AllAds.instance.showUnityAdRewarded ();
			scene.Run (RaceScene.Frame);
			Show ("Unity rewarded video", scene);
		}
	}

	// back=, pause=, reset= and crash= give the race second at which the player drives back (for 3 s),
	// pauses (resuming 3 s later), presses reset, or wrecks the car.
	static void Race (RaceScene scene, string[] args)
	{
		// A key not given yields -10, so with t counting from 1 it never fires, and neither does
		// its +3 partner (-7).
		Func<string, int> second = key => int.Parse (RaceScene.Input (args, key, "-10"));
		scene.Run (11f);
		Show ("countdown over", scene);
		scene.PressStart ();
		// At most 300 race seconds; the loop ends as soon as an active object named ButtonPanel or
		// FinishPanel is in the scene.
		for (int t = 1; t <= 300 && GameObject.Find ("ButtonPanel") == null && GameObject.Find ("FinishPanel") == null; t++) {
			// With back=20 the player reverses at second 20 and drives forward again at 23.
			if (t == second ("back") || t == second ("back") + 3)
				scene.DriveBack (t == second ("back"));
			if (t == second ("pause"))
				scene.ui.PausePressed ();
			if (t == second ("pause") + 3)
				scene.pause.Resume ();
			if (t == second ("reset")) {
				Console.WriteLine ("Player at " + scene.player.transform.position + ", reset pressed");
				// The position is printed before and after, so any move the reset makes can be
				// seen.
				scene.player.GetComponent<PlayerController> ().RefreshClicked ();
				Console.WriteLine ("Player at " + scene.player.transform.position);
			}
			if (t == second ("crash"))
				scene.Wreck ();
			scene.Run (1f);
			Show ("race " + t + " s", scene);
		}
		// Found only once a LevelCompleteUI is active in the scene; the one RaceScene builds is a
		// prefab kept outside it until copied.
		LevelCompleteUI levelComplete = UnityEngine.Object.FindObjectOfType<LevelCompleteUI> ();
		if (levelComplete != null) {
			levelComplete.ContinueLevelPressed ();
			Console.WriteLine ("Continue pressed: LevelCompleteStatus " + scene.game.LevelCompleteStatus + ", scene " + Application.loadedLevel + " loaded");
		}
	}

	// Prints the lines that changed since the last call: the labels on the screen and what the scene holds.
	static void Show (string when, RaceScene scene)
	{
		GameController game = scene.game;
		// The whole state is rebuilt on each call and compared, line by line, with the last one.
		List<string> lines = RaceScene.Screen ().ToList ();
		lines.Add ("Vehicle shown: " + string.Join (", ", scene.vehicles.Where (v => v.activeSelf).Select (v => v.name)));
		lines.Add ("Skybox: " + RenderSettings.skybox + ", light: " + scene.gameScene.directionalLight.color);
		lines.Add ("Laps: " + scene.gameScene.TotalLap + ", opponents: " + Const.NoOfOpponents);
		lines.Add ("In-game music: " + (game.soundController.ingameMusic.isPlaying ? "playing" : "off"));
		lines.Add ("Time scale: " + Math.Round (Time.timeScale, 2) + (UIManager.IsGamePause ? ", paused" : ""));
		lines.Add ("Follow camera: " + (scene.gameScene.mainCam.GetComponent<VehicleCamera> ().enabled ? "on" : "off"));
		lines.Add ("Intro camera: following " + scene.introCam.target + " at height " + scene.introCam.height);
		foreach (GameObject car in scene.aiCars.Concat (new[] { scene.player }).Where (c => c.activeSelf))
			lines.Add (car.name + ": car controller " + (car.GetComponent<RCCCarControllerV2> ().enabled ? "on" : "off")
				+ (car.GetComponent<RCCAICarController> () == null ? "" : ", AI controller " + (car.GetComponent<RCCAICarController> ().enabled ? "on" : "off")));
		lines.Add ("Nitro: powerShift " + scene.player.GetComponent<VehicleControl> ().powerShift + ", pick-up " + (scene.triggers ["Nitro"].GetComponent<MeshRenderer> ().enabled ? "shown" : "gone"));
		lines.Add ("Stored: stars " + PlayerPrefs.GetInt (game.SelectedSeason + "_" + game.SelectedLevel) + ", cash " + PlayerPrefs.GetInt ("TotalCash")
			+ ", next level open " + PlayerPrefs.GetInt ("Level_" + game.SelectedSeason + "_" + (game.SelectedLevel + 1)));
		// A line's key is its text before the first colon, so every line added above must hold a
		// colon.
		Func<string, string> key = line => line.Substring (0, line.IndexOf (':'));
		// New or changed lines come first, then keys that were shown before and are gone now,
		// marked hidden; for example, a label whose panel was deactivated drops out of Screen and
		// prints as "Canvas/StartingPointPanel: (hidden)".
		List<string> changed = lines.Except (shown).Concat (shown.Select (key).Except (lines.Select (key)).Select (k => k + ": (hidden)")).ToList ();
		if (changed.Count > 0)
			Console.WriteLine ("[" + when + "]\n  " + string.Join ("\n  ", changed));
		shown = lines;
	}
}
