using UnityEngine;

/// <summary>
/// On an orientation change message, rescales this object through OrientationManager by 0.8.
/// </summary>
public class PP_ToolTipManager : MonoBehaviour {
	public void BroadcastMessage_ChangeOrientation() {
		OrientationManager.ScaleForOrientation(transform, 0.8f);
	}
}
