/*
 * Records the chosen stage in PP_GamePlayDatas first, then loads the GamePlay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PP_GameStartManager : MonoBehaviour {
	public void GameStart(int stage) {
		PP_GamePlayDatas.GameStageNum = stage;
		SceneManager.LoadScene("GamePlay");
	}
}
