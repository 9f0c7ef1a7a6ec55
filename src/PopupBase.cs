using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base of every popup. The popup's own object stays active; Switch is the panel that shows and hides.
/// </summary>
public class PopupBase : MonoBehaviour {
	public GameObject Switch;

	UnityAction mOnOk;

	public void ShowPopup() {
		Switch.SetActive(true);
	}

	/// <summary>
	/// onOk runs when the OK button is pressed, then the popup closes.
	/// </summary>
	public void ShowPopup(UnityAction onOk) {
		mOnOk = onOk;
		ShowPopup();
	}

	public virtual void Click_OK() {
		if(mOnOk != null) {
			UnityAction onOk = mOnOk;
			mOnOk = null;
			onOk();
		}
		ClosePopUp();
	}

	public void ClosePopUp() {
		Switch.SetActive(false);
	}

	public void ReverseState() {
		Switch.SetActive(!Switch.activeSelf);
	}

	public void BroadcastMessage_ChangeOrientation() {
		OrientationManager.ScaleForOrientation(transform, 0.82f);
	}
}
