using UnityEngine;

/// <summary>
/// A popup with no members of its own; every behaviour is inherited from PopupBase.
/// </summary>
public class PopupAttractMobileEvent : PopupBase {
}
