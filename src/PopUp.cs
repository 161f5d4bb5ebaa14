/*
 * Writes a title, a message and a button caption into the pop-up's three labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour {
	public Text title_lbl, message_lbl, button_lbl;

	public void setPopUp (string title, string message, string button, string tag) {
		title_lbl.text = title;
		message_lbl.text = message;
		button_lbl.text = button;
	}
}
