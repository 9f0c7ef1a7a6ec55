using UnityEngine;

/// <summary>
/// A PopupBase that adds nothing, so subclasses get the plain popup behaviour.
/// </summary>
public class PopupEventBase : PopupBase {
}
