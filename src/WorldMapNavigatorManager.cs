using UnityEngine;

/// <summary>
/// Rescales this object by 0.8 through OrientationManager on an orientation change.
/// </summary>
public class WorldMapNavigatorManager : Singleton<WorldMapNavigatorManager> {
	public void BroadcastMessage_ChangeOrientation() {
		OrientationManager.ScaleForOrientation(transform, 0.8f);
	}
}
