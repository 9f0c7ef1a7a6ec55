using UnityEngine;

/// <summary>
/// Rescales this object by 0.8 through OrientationManager when the orientation changes.
/// </summary>
public class PanelStageAnchor : MonoBehaviour {
	public void BroadcastMessage_ChangeOrientation() {
		OrientationManager.ScaleForOrientation(transform, 0.8f);
	}
}
