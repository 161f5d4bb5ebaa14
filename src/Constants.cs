using UnityEngine;

public static class Constants {
	/// <summary>
	/// Music is on unless the "Music" setting is turned off (0).
	/// </summary>
	public static bool isMusicOn () {
		return PlayerPrefs.GetInt ("Music", 1) == 1;
	}

	/// <summary>
	/// Adds amount to the cash stored under "TotalCash".
	/// </summary>
	public static void SetTotalCash (int amount) {
		PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + amount);
	}
}
