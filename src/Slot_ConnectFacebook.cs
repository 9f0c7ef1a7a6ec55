using UnityEngine;

/// <summary>
/// Asks guests to connect to Facebook.
/// </summary>
public class Slot_ConnectFacebook : MonoBehaviour {
	public void ManagedStart() {
		gameObject.SetActive(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Guest);
	}
}
