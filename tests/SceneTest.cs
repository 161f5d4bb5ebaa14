using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts as a new run of the game would: an empty engine and the game's statics at their start values.
public abstract class SceneTest
{
	protected readonly StringWriter output = new StringWriter ();

	protected SceneTest ()
	{
		Engine.Reset ();
		AllAds.objCreated = false;
		UIManager.IsGamePause = false;
		Const.NoOfLaps = Const.NoOfOpponents = 3;
		Console.SetOut (output);
	}

	// Builds the scene, waits out the countdown and presses start.
	protected static RaceScene Started (params string[] args)
	{
		RaceScene scene = new RaceScene (args);
		scene.Run (11f);
		scene.PressStart ();
		return scene;
	}

	protected static string Label (string path)
	{
		string line = RaceScene.Screen ().FirstOrDefault (l => l.StartsWith (path + ": "));
		return line == null ? null : line.Substring (path.Length + 2);
	}

	protected static bool Running (GameObject car) { return car.GetComponent<RCCCarControllerV2> ().enabled; }
}
