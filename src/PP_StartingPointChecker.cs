using UnityEngine;

public class PP_StartingPointChecker : MonoBehaviour {
	/// <summary>
	/// With no stage chosen yet, the map starts at the player's level.
	/// </summary>
	public void Managed_Start() {
		if(PP_GamePlayDatas.GameStageNum == 0) {
			PP_GamePlayDatas.GameStageNum = System.Convert.ToInt32(PP_GamePlayDatas.GAMEINFOs.game_level);
		}
	}

	public void BroadcastMessage_ChangeOrientation() {
		OrientationManager.ScaleForOrientation(transform, 0.8f);
	}
}
