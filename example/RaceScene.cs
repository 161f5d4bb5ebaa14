// The start, Unity's part and no more: builds the race scene as the editor would, with its objects, wired
// fields, names and tags; steps frames; moves each car round a circular track and raises the triggers it
// passes, as physics would; and presses the buttons a player would. The rules are all in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class RaceScene
{
	/// <summary>
	/// A 100-unit radius gives a lap of about 628.3 units; Frame is the fixed step Run uses, so
	/// Run(1f) is 30 frames.
	/// </summary>
	public const float Radius = 100f, Frame = 1f / 30f;
	public static readonly float Lap = 2f * (float)Math.PI * Radius;
	public readonly GameController game;
	public readonly GameSceneController gameScene;
	public readonly calculatePosition positions;
	public readonly UIManager ui;
	public readonly PauseUI pause;
	public readonly SmoothFollow introCam;
	/// <summary>
	/// Two player vehicles, of which vehicle= picks one, and three AI cars.
	/// </summary>
	public readonly GameObject[] vehicles = new GameObject[2], aiCars = new GameObject[3];
	/// <summary>
	/// Track triggers by name, filled in the constructor; Drive checks every one of them each
	/// frame, and Program reads the Nitro one.
	/// </summary>
	public readonly Dictionary<string, GameObject> triggers = new Dictionary<string, GameObject> ();
	/// <summary>
	/// Units per second for each car that Run moves; a car not in here is never moved. Player
	/// vehicles start at 0, so they stand still until PressStart.
	/// </summary>
	public readonly Dictionary<GameObject, float> pace = new Dictionary<GameObject, float> ();
	public readonly GameObject player, startingPanel, finishPanel;
	/// <summary>
	/// Comes from pace=, 40 by default; DriveBack flips its sign.
	/// </summary>
	readonly float playerPace;

	// Input as on the command line: level=, season=, vehicle=, pace=, admob=, heyzap=, unityads=, testads=yes|no,
	// watched=yes|no.
	public RaceScene (params string[] args)
	{
		Transform canvas = Obj ("Canvas").transform;
		canvas.gameObject.tag = "menuUI";
		GameObject controller = Obj ("GameController");
		SoundController sound = controller.AddComponent<SoundController> ();
		sound.ingameMusic = controller.AddComponent<AudioSource> ();
		sound.scoreCounter = controller.AddComponent<AudioSource> ();
		sound.nitroCollect = controller.AddComponent<AudioSource> ();
		game = controller.AddComponent<GameController> ();
		game.soundController = sound;
		// int.Parse and float.Parse throw on values that are not numbers, so a bad key=value stops
		// the program here.
		game.SelectedLevel = int.Parse (Input (args, "level", "1"));
		game.SelectedSeason = int.Parse (Input (args, "season", "1"));
		game.SelectedVehicle = int.Parse (Input (args, "vehicle", "0"));
		playerPace = float.Parse (Input (args, "pace", "40"));
		IntegrationManager integration = Obj ("IntegrationManager").AddComponent<IntegrationManager> ();
		// The same AdMob ID serves both the banner and the interstitial.
		integration.AdmobBannerID = integration.AdmobInterstetialID = Input (args, "admob", "");
		integration.HeyzappID = Input (args, "heyzap", "");
		integration.UnityAds = Input (args, "unityads", "");
		integration.UnityTestAds = Input (args, "testads", "no") == "yes";
		integration.statusText = Label ("Status", canvas);
		// A single watched= input decides, for both Heyzap and Unity Ads, whether a rewarded video
		// is watched to the end.
		HeyzapAds.watchedToEnd = Advertisement.watchedToEnd = Input (args, "watched", "yes") == "yes";

		// The track: eight cameras round the circle, the last just before the line, and its triggers.
		GameObject[] cams = Enumerable.Range (0, 8).Select (k => Place ("Cam_" + k, k * (Lap - 8f) / 7f)).ToArray ();
		RCCAIWaypointsContainer waypoints = Obj ("Waypoints").AddComponent<RCCAIWaypointsContainer> ();
		waypoints.waypoints.AddRange (cams.Select (c => c.transform));
		string[] names = { "CheckPoint_0", "CheckPoint_1", "Nitro", "CheckPoint_2", "ResetPoint", "CheckPoint_3", "CheckPoint_4" };
		// Trigger i sits at (i+1)/8 of the lap: CheckPoint_0 at about 78.5, Nitro at 235.6,
		// ResetPoint at 392.7 and CheckPoint_4 at 549.8.
		for (int i = 0; i < names.Length; i++)
			triggers [names [i]] = Place (names [i], (i + 1) * Lap / 8f);
		// At about 622.3, between the last waypoint camera and the line.
		triggers ["EndingPoint"] = Place ("EndingPoint", Lap - 6f);
		// Pass reads a Collider on every trigger, and Car gives every car one.
		foreach (GameObject trigger in triggers.Values)
			trigger.AddComponent<BoxCollider> ();
		// Program reads this renderer's enabled flag to print whether the pick-up is shown.
		triggers ["Nitro"].AddComponent<MeshRenderer> ();
		triggers ["Nitro"].AddComponent<NitroController> ().NitroIncrease = 25;
		triggers ["ResetPoint"].tag = "ResetPlayerPos";

		// Only the start panel begins active; Screen lists only active labels, so the others
		// appear once a script shows them.
		startingPanel = Panel ("StartingPointPanel", canvas, "Start", true);
		finishPanel = Panel ("FinishPointPanel", canvas, "Final lap", false);
		GameObject wrongWayImg = Panel ("WrongWayImage", canvas, "<wrong way arrow>", false);
		Obj ("StoreRoot").transform.SetParent (canvas, false);
		Obj ("PopUpUIPanel").transform.SetParent (canvas, false);

		gameScene = Obj ("GameSceneController").AddComponent<GameSceneController> ();
		gameScene.skyboxList = Enumerable.Range (1, 4).Select (i => new Material { name = "Season " + i + " sky" }).ToArray ();
		gameScene.lightList = new[] { new Color32 (255, 244, 214, 255), new Color32 (255, 255, 255, 255), new Color32 (255, 190, 140, 255), new Color32 (200, 220, 255, 255) };
		gameScene.directionalLight = Obj ("Directional Light").AddComponent<Light> ();
		gameScene.mainCam = Obj ("Main Camera");
		// The follow camera begins off.
		gameScene.mainCam.AddComponent<VehicleCamera> ().enabled = false;
		for (int i = 0; i < vehicles.Length; i++) {
			// Both vehicles sit at the same spot just behind the line, with pace 0, and each is
			// wired to the same waypoints and panels.
			GameObject car = vehicles [i] = Car ("Vehicle_" + i, -0.5f, 0f);
			car.tag = "Player";
			car.AddComponent<VehicleControl> ();
			PlayerController playerController = car.AddComponent<PlayerController> ();
			playerController.wayPointContainer = waypoints;
			playerController.wrongWayImg = wrongWayImg;
			playerController.startingPointPanel = startingPanel;
			playerController.FinishPointPanel = finishPanel;
		}
		// vehicle= indexes the array, so only 0 and 1 are valid; any other value throws.
		player = vehicles [game.SelectedVehicle];
		for (int i = 0; i < aiCars.Length; i++) {
			// AI_1, AI_2 and AI_3 start at -1.5, -2.5 and -3.5, with paces 36, 39 and 42, all
			// below the default player pace of 40.
			GameObject car = aiCars [i] = Car ("AI_" + (i + 1), -1.5f - i, 36f + 3f * i);
			// Run skips a car whose controller is off, so the AI cars stay put until a script
			// enables it.
			car.GetComponent<RCCCarControllerV2> ().enabled = false;
			car.AddComponent<RCCAICarController> ();
			car.AddComponent<AIPlayer> ();
		}
		gameScene.PlayerVehicleList = vehicles;
		// The player comes first, ahead of the AI cars.
		gameScene.TotalCarRacerList = new[] { player }.Concat (aiCars).ToArray ();

		ui = Obj ("UIManager").AddComponent<UIManager> ();
		ui.lapLabel = Label ("LapLabel", canvas);
		ui.pauseUI = Panel ("PausePanel", canvas, "Paused", false);
		pause = ui.pauseUI.AddComponent<PauseUI> ();
		positions = Obj ("RacePositions").AddComponent<calculatePosition> ();
		positions.totalAICars = aiCars;
		positions.cams = cams;
		positions.playerCars = new[] { player };
		positions.positionLabel = Label ("PositionLabel", canvas);
		positions.lapsLabel = Label ("LapsLabel", canvas);
		positions.wrongWay = Label ("WrongWayLabel", canvas);
		positions.wrongWayImg = wrongWayImg;
		// No countdown sprites are given.
		positions.counterSprites = new GameObject[0];

		GameObject popUp = Obj ("PopUp");
		PopUp popUpScript = popUp.AddComponent<PopUp> ();
		popUpScript.title_lbl = Label ("Title", popUp.transform);
		popUpScript.message_lbl = Label ("Message", popUp.transform);
		popUpScript.button_lbl = Label ("Button", popUp.transform);
		// The pop-up is removed from the scene with no path, so Resources.Load cannot serve it;
		// AllAds holds the reference to it.
		Engine.AddPrefab (popUp);
		Obj ("AllAds").AddComponent<AllAds> ().popUp = popUp;

		AnimationController intro = Obj ("AnimationController").AddComponent<AnimationController> ();
		intro.PlayerVehicleList = vehicles;
		intro.AnimationCam = Obj ("AnimationCam");
		introCam = intro.AnimationCam.AddComponent<SmoothFollow> ();

		GameObject finish = Obj ("GameFinishPanel");
		LevelCompleteUI levelComplete = finish.AddComponent<LevelCompleteUI> ();
		levelComplete.audio = finish.AddComponent<AudioSource> ();
		levelComplete.timer_lbl = Label ("TimeScore", finish.transform);
		levelComplete.lapPos_lbl = Label ("PositionScore", finish.transform);
		levelComplete.total_lbl = Label ("Total", finish.transform);
		levelComplete.btnPanel = Panel ("ButtonPanel", finish.transform, "Continue", false);
		// Served to Resources.Load under "GameFinishPanel"; its ButtonPanel starts inactive, and
		// Program's race loop ends when an active one is found.
		Engine.AddPrefab (finish, "GameFinishPanel");
		GameObject gameOver = Obj ("FinishPanel");
		gameOver.AddComponent<GameOverUI> ();
		Label ("Title", gameOver.transform).text = "Game Over";
		// Served likewise as "FinishPanel", the other name Program's race loop watches for.
		Engine.AddPrefab (gameOver, "FinishPanel");
	}

	/// <summary>
	/// Returns the value of the first argument that starts with key and "=", or fallback: with
	/// "level=3", Input(args, "level", "1") gives "3".
	/// </summary>
	public static string Input (string[] args, string key, string fallback)
	{
		string arg = args.FirstOrDefault (a => a.StartsWith (key + "="));
		return arg == null ? fallback : arg.Substring (key.Length + 1);
	}

	static GameObject Obj (string name) { return new GameObject (name); }

	/// <summary>
	/// Parented with worldPositionStays false, so the label keeps its local position under the
	/// parent.
	/// </summary>
	static Text Label (string name, Transform parent)
	{
		GameObject label = Obj (name);
		label.transform.SetParent (parent, false);
		return label.AddComponent<Text> ();
	}

	/// <summary>
	/// A panel here is a label object whose text stands for its content; active sets whether it
	/// starts shown.
	/// </summary>
	static GameObject Panel (string name, Transform parent, string text, bool active)
	{
		Text label = Label (name, parent);
		label.text = text;
		label.gameObject.SetActive (active);
		return label.gameObject;
	}

	static GameObject Place (string name, float s)
	{
		GameObject go = Obj (name);
		go.transform.position = At (s);
		return go;
	}

	/// <summary>
	/// Registers the car's pace so Run moves it; the BoxCollider lets Pass report the car to the
	/// triggers.
	/// </summary>
	GameObject Car (string name, float s, float carPace)
	{
		GameObject car = Place (name, s);
		car.AddComponent<BoxCollider> ();
		car.AddComponent<RCCCarControllerV2> ();
		pace [car] = carPace;
		return car;
	}

	/// <summary>
	/// Arc length s maps to the angle s/Radius on a circle in the x–z plane: s=0 gives (100, 0, 0),
	/// and s≈157.1 (a quarter lap) gives (0, 0, 100).
	/// </summary>
	public static Vector3 At (float s) { return new Vector3 ((float)(Radius * Math.Cos (s / Radius)), 0f, (float)(Radius * Math.Sin (s / Radius))); }
	/// <summary>
	/// Inverse of At, wrapped into [0, Lap): Atan2 gives an angle in (−π, π], so a car at s=−1.5
	/// reads as about 626.8.
	/// </summary>
	public static float S (Vector3 p) { return (float)((Math.Atan2 (p.z, p.x) * Radius + Lap) % Lap); }

	// Frames of 1/30 s; after each, every car whose controller is on moves at its pace, times the time scale.
	public void Run (float seconds)
	{
		// The seconds are rounded to whole frames: Run(1f) steps 30 frames, and Run(Frame) steps
		// one.
		for (int frame = 0; frame < Math.Round (seconds / Frame); frame++) {
			Engine.Step (Frame);
			// Time.deltaTime already carries the time scale, so after PausePressed sets it to 0 no
			// car moves; at pace 40 a car moves about 1.33 units per frame.
			foreach (KeyValuePair<GameObject, float> car in pace)
				if (car.Key.activeInHierarchy && car.Key.GetComponent<RCCCarControllerV2> ().enabled)
					Drive (car.Key, car.Value * Time.deltaTime);
		}
	}

	void Drive (GameObject car, float distance)
	{
		// to is left unwrapped; At copes with any value through cos and sin.
		float from = S (car.transform.position), to = from + distance;
		car.transform.position = At (to);
		foreach (GameObject trigger in triggers.Values) {
			float at = S (trigger.transform.position);
			// A trigger is passed when the count of whole laps between it and the car changes:
			// with EndingPoint at 622.3, a step from 621.3 to 622.7 moves floor((x−622.3)/Lap)
			// from −1 to 0. Driving backwards crosses a trigger the same way.
			if (Math.Floor ((to - at) / Lap) != Math.Floor ((from - at) / Lap))
				Pass (car, trigger);
		}
	}

	// A car passing an enabled trigger enters and leaves it; both sides are told.
	public void Pass (GameObject car, GameObject trigger)
	{
		Collider carCollider = car.GetComponent<Collider> (), triggerCollider = trigger.GetComponent<Collider> ();
		// An inactive or disabled trigger lets the car through unnoticed.
		if (!trigger.activeInHierarchy || !triggerCollider.enabled)
			return;
		// Enter and exit arrive in the same frame, in the order car enter, trigger enter, car
		// exit, trigger exit.
		foreach (string message in new[] { "OnTriggerEnter", "OnTriggerExit" }) {
			carCollider.SendMessage (message, triggerCollider, SendMessageOptions.DontRequireReceiver);
			triggerCollider.SendMessage (message, carCollider, SendMessageOptions.DontRequireReceiver);
		}
	}

	// The start button, wired to GameSceneController.EnableAllPlayers and calculatePosition's "gameStart";
	// the player then drives.
	public void PressStart ()
	{
		// The player's pace is set last, after the scripts have been told the race has started.
		gameScene.EnableAllPlayers ();
		positions.SendMessage ("gameStart");
		pace [player] = playerPace;
	}

	// The interstitial and video buttons: AdMob's twice, so the one loaded after the first shows too.
	public static void PressEveryAdButton ()
	{
		AllAds.instance.ShowAdmobInterstetials ();
		AllAds.instance.ShowAdmobInterstetials ();
		AllAds.instance.ShowHeyzAppInterstetials ();
		AllAds.instance.ShowHeyzAppVideo ();
		AllAds.instance.ShowHeyzAppRewardsVideo ();
		AllAds.instance.ShowUnityVideo ();
		AllAds.instance.ShowUnityRewardedVideo ();
	}

	/// <summary>
	/// A negative pace moves the player back round the circle, so triggers behind it are crossed
	/// again.
	/// </summary>
	public void DriveBack (bool back) { pace [player] = back ? -playerPace : playerPace; }

	// The car kit's damage system reports a wreck.
	public void Wreck () { positions.SendMessage ("GameOver", "CarDamage"); }

	// Every label on the screen, with the path of its object.
	public static IEnumerable<string> Screen ()
	{
		// Declared first so that the lambda can call itself for each parent.
		Func<Transform, string> path = null;
		path = t => (t.parent == null ? "" : path (t.parent) + "/") + t.gameObject.name;
		// FindObjectsOfType skips inactive objects, so labels that are hidden themselves, or sit
		// under a hidden panel, are left out.
		return UnityEngine.Object.FindObjectsOfType<Text> ().Select (t => path (t.transform) + ": " + t.text);
	}
}
