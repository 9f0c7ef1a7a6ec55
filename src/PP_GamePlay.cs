/*
 * Calls RefreshMeshEditor on every EasyFontTextMesh under root, inactive ones included.
 */
using UnityEngine;

public class PP_GamePlay {
	public static void RefreshAllSceneText(GameObject root) {
		foreach(EasyFontTextMesh text in root.GetComponentsInChildren<EasyFontTextMesh>(true)) {
			text.RefreshMeshEditor();
		}
	}
}
