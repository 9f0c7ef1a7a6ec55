using UnityEngine;

/// <summary>
/// Follows the screen's orientation. The scene is built in portrait.
/// </summary>
public class OrientationManager : Singleton<OrientationManager> {
	public static ScreenOrientation currentOrientation = ScreenOrientation.Portrait;

	void Update() {
		ChangeOrientation();
	}

	public void ChangeOrientation() {
		if(Screen.orientation != currentOrientation) {
			currentOrientation = Screen.orientation;
			Singleton<PP_WorldMap>.Instance.BroadcastMessage_ChangeOrientation();
		}
	}

	/// <summary>
	/// Full size in portrait, landscapeScale in landscape, as the map controller scales its parts.
	/// </summary>
	public static void ScaleForOrientation(Transform target, float landscapeScale) {
		if(currentOrientation == ScreenOrientation.Portrait) {
			target.localScale = new Vector3(1f, 1f, 1f);
		}
		else if(currentOrientation == ScreenOrientation.LandscapeLeft || currentOrientation == ScreenOrientation.LandscapeRight) {
			target.localScale = new Vector3(landscapeScale, landscapeScale, 1f);
		}
	}
}
