using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// KeyBoxes[i] is the key box of the server's i-th treasure box.
/// </summary>
public class KeyboxManager : MonoBehaviour {
	public GameObject[] KeyBoxes;

	Dictionary<string, GameObject> mKeyBoxByNeedStar = new Dictionary<string, GameObject>();

	public void SetKeyBoxNeedStarDictionary() {
		mKeyBoxByNeedStar.Clear();
		PP_TBOX[] tboxs = PP_GamePlayDatas.GAMEINFOs.TBOXINFO.TBOXs;
		for(int i = 0; i < tboxs.Length; i++) {
			mKeyBoxByNeedStar[tboxs[i].need_star] = KeyBoxes[i];
		}
	}

	/// <summary>
	/// Shows the key boxes not opened yet.
	/// </summary>
	public void Managed_Start() {
		foreach(PP_TBOX tbox in PP_GamePlayDatas.GAMEINFOs.TBOXINFO.TBOXs) {
			mKeyBoxByNeedStar[tbox.need_star].SetActive(!tbox.opened.Equals("true"));
		}
	}
}
