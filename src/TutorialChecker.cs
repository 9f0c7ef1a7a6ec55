using UnityEngine;

/// <summary>
/// The boost tutorials of stages 4, 13 and 21. Each has one step, shown by the hint object.
/// </summary>
public class TutorialChecker : MonoBehaviour {
	public enum DefTutorialState { None, Tutorial004_1, Tutorial013_1, Tutorial021_1 }

	public static DefTutorialState CurrentTutorialState = DefTutorialState.None;

	public GameObject Tutorial_Hint;

	/// <summary>
	/// 1 once the stage's tutorial has been played.
	/// </summary>
	public static int GetPlayTutorial(int stage) {
		return PlayerPrefs.GetInt("PlayTutorial_" + stage, 0);
	}

	/// <summary>
	/// From None it starts the first step of GameStageNum's tutorial, where that stage has one. From a
	/// step it records the tutorial as played and returns to None.
	/// </summary>
	public void FirstOrNextShowTutorial() {
		if(CurrentTutorialState == DefTutorialState.None) {
			if(PP_GamePlayDatas.GameStageNum == 4) {
				CurrentTutorialState = DefTutorialState.Tutorial004_1;
			}
			else if(PP_GamePlayDatas.GameStageNum == 13) {
				CurrentTutorialState = DefTutorialState.Tutorial013_1;
			}
			else if(PP_GamePlayDatas.GameStageNum == 21) {
				CurrentTutorialState = DefTutorialState.Tutorial021_1;
			}
		}
		else {
			PlayerPrefs.SetInt("PlayTutorial_" + PP_GamePlayDatas.GameStageNum, 1);
			CurrentTutorialState = DefTutorialState.None;
		}

		Tutorial_Hint.SetActive(CurrentTutorialState != DefTutorialState.None);
	}
}
