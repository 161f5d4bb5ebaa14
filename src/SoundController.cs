/*
 * Plays and stops the game's three audio sources; in-game music starts only while the stored Music
 * setting is on, but the score and nitro sounds always play.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	public AudioSource ingameMusic, scoreCounter, nitroCollect;

	public void PlayIngameMusic () {
		if (Constants.isMusicOn ()) {
			ingameMusic.Play ();
		}
	}

	public void StopMusic () {
		ingameMusic.Stop ();
	}

	public void ScoreCounterSound () {
		scoreCounter.Play ();
	}

	public void NitroCollectSound () {
		nitroCollect.Play ();
	}
}
