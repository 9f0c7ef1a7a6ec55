using UnityEngine;

/// <summary>
/// A PopupBase that adds nothing, so its panel shows and closes as the base's does.
/// </summary>
public class Popup_Permission : PopupBase {
}
