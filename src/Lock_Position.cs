/*
 * On an orientation broadcast, scales itself to 1 in portrait, 0.8 in landscape.
 */
using UnityEngine;

public class Lock_Position : MonoBehaviour {
	public void BroadcastMessage_ChangeOrientation() {
		OrientationManager.ScaleForOrientation(transform, 0.8f);
	}
}
