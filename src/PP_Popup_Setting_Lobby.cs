/*
 * The lobby settings popup, adding nothing to what PopupBase gives it.
 */
using UnityEngine;

public class PP_Popup_Setting_Lobby : PopupBase {
}
