using UnityEngine;

/// <summary>
/// Holds whether the game runs as a guest or through Facebook in one static value, shared by all,
/// starting at Guest; the two setters switch it.
/// </summary>
public class SyncManager : MonoBehaviour {
	public enum DefCurrentGameState { Guest, Facebook }

	public static DefCurrentGameState CurrentGameState = DefCurrentGameState.Guest;

	public void SetFacebookMode() {
		CurrentGameState = DefCurrentGameState.Facebook;
	}

	public void SetGuestMode() {
		CurrentGameState = DefCurrentGameState.Guest;
	}
}
