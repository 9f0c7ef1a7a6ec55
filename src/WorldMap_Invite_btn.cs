/*
 * Button handler that plays the click sound, then opens the invite-friends popup.
 */
using UnityEngine;

public class WorldMap_Invite_btn : MonoBehaviour {
	public PP_Popup_InviteFriends mPP_Popup_InviteFriends;
	
	void Start() {
	
	}

	void Update() {
	
	}
	
	public void ClickButton() {
		PP_SoundManager.PlaySound_ButtonClick();
		mPP_Popup_InviteFriends.ShowPopup();
	}
}
