using UnityEngine;

/// <summary>
/// A popup with a static Idle or Spin state, shared by every instance and starting at Idle.
/// </summary>
public class Popup_MagicSpin : PopupBase {
	public enum FSMStateType { Idle, Spin }

	public static FSMStateType FSMState = FSMStateType.Idle;
}
