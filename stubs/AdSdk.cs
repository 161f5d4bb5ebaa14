// Part of the ad SDK stand-ins (Heyzap, Unity Ads, AdMob): each SDK's state lives on an object kept across
// scenes, as their native bridges do, and results reach the game's listeners on the next frame, after Show returns.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class AdSdk : MonoBehaviour
{
	public bool ready;
	public readonly HashSet<string> loaded = new HashSet<string> ();
	readonly Queue<Action> results = new Queue<Action> ();
	static readonly Dictionary<string, AdSdk> sdks = new Dictionary<string, AdSdk> ();

	public static AdSdk Of (string name)
	{
		AdSdk sdk;
		if (!sdks.TryGetValue (name, out sdk) || sdk == null) {
			GameObject bridge = new GameObject (name);
			DontDestroyOnLoad (bridge);
			sdks [name] = sdk = bridge.AddComponent<AdSdk> ();
		}
		return sdk;
	}

	// Shows an ad of the kind if one is loaded; a shown ad must be loaded again.
	public bool Show (string kind)
	{
		bool shown = loaded.Remove (kind);
		Debug.Log (name + (shown ? ": shows " : ": no ad to show, ") + kind);
		return shown;
	}

	public void Later (Action result) { results.Enqueue (result); }

	void Update ()
	{
		while (results.Count > 0)
			results.Dequeue () ();
	}
}
