using UnityEngine;
using UnityEngine.SceneManagement;

public class PP_Protocol_GameInfo {
	/// <summary>
	/// Fetches the player's game info, then opens the world map.
	/// </summary>
	public static void Request() {
		Singleton<WebClient>.Instance.Send(DorteRiaAnalytics.Protocol_GameInfo, WebClient.Form("gameinfo"), delegate(string answer) {
			PP_GamePlayDatas.GAMEINFOs = WebClient.FromXml<PP_GAMEINFO>(answer);
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading();
			SceneManager.LoadScene("WorldMap");
		});
	}
}
