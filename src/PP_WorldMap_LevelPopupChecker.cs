using UnityEngine;
using HutongGames.PlayMaker;
using cn.sharesdk.unity3d;

/// <summary>
/// This component holds no logic; both Unity callbacks are empty.
/// </summary>
public class PP_WorldMap_LevelPopupChecker : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
