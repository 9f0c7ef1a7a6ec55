using UnityEngine;

/// <summary>
/// A popup with no code of its own beyond what PopupBase gives.
/// </summary>
public class PopupSepcialSummerSale : PopupBase {
}
