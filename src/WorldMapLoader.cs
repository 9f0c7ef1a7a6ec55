using System;
using UnityEngine;

public class WorldMapLoader : MonoBehaviour {
	/// <summary>
	/// Refreshes every stage on the map, then calls back.
	/// </summary>
	public void Managed_Start(Action onLoaded) {
		foreach(GameObject stage in GameObject.FindGameObjectsWithTag("Stages")) {
			stage.GetComponent<PP_Stage_X>().RefreshStage();
		}
		onLoaded();
	}
}
