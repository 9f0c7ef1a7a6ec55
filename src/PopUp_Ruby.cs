using UnityEngine;

/// <summary>
/// A PopupBase that adds nothing; showing, closing and OK all come from the base.
/// </summary>
public class PopUp_Ruby : PopupBase {
}
