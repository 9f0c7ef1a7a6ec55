using UnityEngine;

/// <summary>
/// The marker of the stage the player is on.
/// </summary>
public class PP_WorldMap_StartPoint : MonoBehaviour {
	public static bool IsClearStage = false;

	public void Managed_Start() {
		GameObject stage = GameObject.Find("Stage_" + PP_GamePlayDatas.GameStageNum);
		if(stage != null) {
			transform.position = stage.transform.position;
		}
	}
}
