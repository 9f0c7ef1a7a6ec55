using UnityEngine;

/// <summary>
/// A popup that adds nothing to PopupBase's show, close and OK handling.
/// </summary>
public class PopupLoginFacebook : PopupBase {
}
