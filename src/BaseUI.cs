using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseUI : MonoBehaviour {
	// Back to the menu, scene 0.
	public void Home () {
		SceneManager.LoadScene (0);
	}
}
