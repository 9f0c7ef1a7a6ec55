using UnityEngine;

/// <summary>
/// A popup that adds ShowPopUp as another name for the base's ShowPopup.
/// </summary>
public class PopUp_Coin : PopupBase {
	public void ShowPopUp() {
		ShowPopup();
	}
}
