using UnityEngine;

/// <summary>
/// Shows the ruby string from the loaded game info with commas, once at start.
/// </summary>
public class PP_UI_Ruby : MonoBehaviour {
	public EasyFontTextMesh Label_Ruby;

	public void Managed_Start() {
		Label_Ruby.Text = PP_Utils.AddComma(PP_GamePlayDatas.GAMEINFOs.ruby);
	}
}
