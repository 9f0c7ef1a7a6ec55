using UnityEngine;

/// <summary>
/// Shows the coin string from the loaded game info with commas; ResetCount redraws it on demand.
/// </summary>
public class PP_UI_Coin : MonoBehaviour {
	public EasyFontTextMesh Label_Coin;

	public void Managed_Start() {
		ResetCount();
	}

	public void ResetCount() {
		Label_Coin.Text = PP_Utils.AddComma(PP_GamePlayDatas.GAMEINFOs.coin);
	}
}
