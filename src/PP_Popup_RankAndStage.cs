using UnityEngine;

/// <summary>
/// The stage popup: its items, boosts and the stage's friend ranking.
/// </summary>
public class PP_Popup_RankAndStage : PopupBase {
	public PP_WorldMap_Popup_RankAndStage_Items mItems;
	public PP_BoostsBuyManager mPP_BoostsBuyManager;
	public PP_WorldMap_Panel_TopFriendRankBoard mTopFriendRankBoard;

	public void Managed_Start() {
		ClosePopUp();
	}

	public void ShowPopup(int stage) {
		PP_GamePlayDatas.GameStageNum = stage;
		ShowPopup();
		mItems.SetItems(stage);
		mPP_BoostsBuyManager.SetItemView();
		mTopFriendRankBoard.SetFriendList(stage);

		if(TutorialChecker.CurrentTutorialState == TutorialChecker.DefTutorialState.None
			&& PP_GamePlayDatas.GAMEINFOs.game_level.Equals(stage.ToString())
			&& TutorialChecker.GetPlayTutorial(stage) == 0) {
			GameObject.Find("TutorialChecker").GetComponent<TutorialChecker>().FirstOrNextShowTutorial();
		}
	}

	/// <summary>
	/// Boosts taken in the popup are refunded when it closes without a game.
	/// </summary>
	public void ReturnWorldMap() {
		mPP_BoostsBuyManager.RefundItem_ForClosePopup();
		ClosePopUp();
	}
}
