using UnityEngine;

/// <summary>
/// A PopupBase that adds nothing, so it shows, closes and confirms as the base does.
/// </summary>
public class PopUp_Heart : PopupBase {
}
