/*
 * Holds slot prefabs and a scroll area for a friend rank board; SetFriendList restarts a named
 * coroutine with the stage number, which waits 0.1 seconds and then ends.
 */
using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using cn.sharesdk.unity3d;

public class PP_WorldMap_Panel_TopFriendRankBoard : MonoBehaviour {
	
	public GameObject Prefab_Slot_FriendInfo;
	public GameObject Prefab_Slot_UserInfo;
	public tk2dUIScrollableArea Panel_Scroll = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetFriendList(int currentStage) {
		// Stopping by name first keeps one run at a time.
		StopCoroutine("RunSetFriendList");
		StartCoroutine("RunSetFriendList",currentStage);
	}
	
	private IEnumerator RunSetFriendList(int currentStage){
		

		
		yield return new WaitForSeconds(0.1f);
		
	}
}
