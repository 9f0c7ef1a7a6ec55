/*
 * The invite-friends popup, adding nothing to what PopupBase gives it.
 */
using UnityEngine;

public class PP_Popup_InviteFriends : PopupBase {
}
