using UnityEngine;

/// <summary>
/// ZoneLocks[i] closes zone i + 2; zone 1 is always open.
/// </summary>
public class PP_LockedManager : MonoBehaviour {
	public GameObject[] ZoneLocks;

	public void Managed_Start() {
		int levelZone = System.Convert.ToInt32(PP_GamePlayDatas.GAMEINFOs.level_zone);
		for(int i = 0; i < ZoneLocks.Length; i++) {
			ZoneLocks[i].SetActive(levelZone < i + 2);
		}
	}
}
