using UnityEngine;

/// <summary>
/// One stage on the map, locked while it lies above the player's level.
/// </summary>
public class PP_Stage_X : MonoBehaviour {
	public int StageNum;
	public GameObject Lock;

	bool IsLocked() {
		return StageNum > System.Convert.ToInt32(PP_GamePlayDatas.GAMEINFOs.game_level);
	}

	public void RefreshStage() {
		Lock.SetActive(IsLocked());
	}

	public void Click_Stage() {
		if(!IsLocked()) {
			Singleton<PP_WorldMap>.Instance.mPP_Popup_RankAndStage.ShowPopup(StageNum);
		}
	}
}
