using UnityEngine;

public class Singleton<T> where T : MonoBehaviour {
	private static T instance;

	/// <summary>
	/// The T in the scene or, when there is none, a new one kept across scenes.
	/// </summary>
	public static T Instance {
		get {
			if (instance == null) {
				instance = Object.FindObjectOfType<T> ();
				if (instance == null) {
					GameObject obj = new GameObject (typeof(T).Name);
					instance = obj.AddComponent<T> ();
					Object.DontDestroyOnLoad (obj);
				}
			}
			return instance;
		}
	}
}
