using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class WorldMap_Slot_FriendInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
