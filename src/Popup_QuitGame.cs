using UnityEngine;

/// <summary>
/// A popup whose quit button ends the application through Application.Quit.
/// </summary>
public class Popup_QuitGame : PopupBase {
	public void Click_Quit() {
		Application.Quit();
	}
}
