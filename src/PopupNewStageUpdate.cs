using UnityEngine;

/// <summary>
/// A PopupBase that adds nothing; it shows and hides through its Switch panel.
/// </summary>
public class PopupNewStageUpdate : PopupBase {
}
