using UnityEngine;

/// <summary>
/// FacebookManager's bonus-move request names these two methods as its answer's target.
/// </summary>
public class PP_Popup_AskBonusMoves : PopupBase {
	public void FacebookSendComplete() {
		ClosePopUp();
	}

	// More friends are left to ask, so the popup stays open for the next batch.
	public void FacebookSendComplete_OneMore() {
		ShowPopup();
	}
}
