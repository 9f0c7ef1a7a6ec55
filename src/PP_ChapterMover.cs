/*
 * Scales itself for orientation and, in MoveHome, shifts Map so the stage at the player's
 * game_level lands on the world origin.
 */
using UnityEngine;

public class PP_ChapterMover : MonoBehaviour {
	public GameObject Map;

	/// <summary>
	/// Centres the map on the player's level.
	/// </summary>
	public void MoveHome() {
		GameObject stage = GameObject.Find("Stage_" + PP_GamePlayDatas.GAMEINFOs.game_level);
		if(stage != null) {
			Vector3 offset = stage.transform.position;
			// Subtracts the stage's world x and y, leaving z: a stage at (-120, 450) moves Map by
			// (120, -450); an inactive or missing stage leaves Map where it is.
			Map.transform.position = Map.transform.position - new Vector3(offset.x, offset.y, 0f);
		}
	}

	public void BroadcastMessage_ChangeOrientation() {
		OrientationManager.ScaleForOrientation(transform, 0.8f);
	}
}
