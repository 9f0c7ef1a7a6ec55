/*
 * Fills a scroll list with one slot per friend in the Facebook state and keeps it hidden
 * otherwise. SetFriendList adds slots one frame at a time and gives each a rank from running
 * minimums, ResetFriend clears the list and fills it again, and on an orientation change the list
 * is hidden behind a loader for half a second before it is positioned against the camera's left
 * edge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using cn.sharesdk.unity3d;

public class PP_WorldMap_Ranking_Board : MonoBehaviour {
	
    public tk2dUIScrollableArea Panel_Scroll = null;
    public GameObject Prefab_Friend_slot = null;
    public GameObject Content = null;
    public GameObject Slot_addFriend = null;
    public GameObject RightMask = null;
    public GameObject SmallLoader = null;

	bool isOpen = true;

	public void AdjusetList(){
		if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Facebook){
			gameObject.SetActive(true); 
			// Started by name so ResetFriend can stop a run still in progress before starting a
			// new one.
			StartCoroutine("SetFriendList");
		}else{
			gameObject.SetActive(false);
		}
	}
 
	public void ResetFriend(){
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop and each child is reached.
        for (int i = 0; i < Content.transform.childCount; i++) 
        { 
            Destroy(Content.transform.GetChild(i).gameObject);
        }

        // The layout item list is cleared too, so new slots are appended from index 0 again.
        Panel_Scroll.ContentLayoutContainer.layoutItems.Clear();

        if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Facebook){
            StopCoroutine("SetFriendList");
            StartCoroutine("SetFriendList");
        }else{
            gameObject.SetActive(false);
        }
            
        
    }

	public IEnumerator SetFriendList() {
        if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Facebook){
            yield return new WaitForSeconds(0.1f);
		
    		int game_level = 99999;
    		int star_point = 99999;
    		int rank = 0;
    		int count = 0;
    		
            foreach(PP_FRIENDS data in PP_GamePlayDatas.GAMEINFOs.FRIENDSINFO.FRIENDSs)
            {
                // Waits one frame before each slot, spreading instantiation over frames.
                yield return null;

                count++;

                GameObject clonGO = GameObject.Instantiate(Prefab_Friend_slot) as GameObject;
                tk2dUILayout layout = clonGO.GetComponent<tk2dUILayout>();
                Panel_Scroll.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(),Panel_Scroll.ContentLayoutContainer.ItemCount);
                
                clonGO.transform.localPosition = new Vector3(clonGO.transform.localPosition.x, clonGO.transform.localPosition.y, -1);
                clonGO.transform.localScale = new Vector3(1, 1, 1);
                
                // rank is the count of the last friend that lowered either running minimum;
                // example: friends (level 10, stars 20), (12, 30), (8, 25) get ranks 1, 1, 3.
                // int.Parse throws on non-numeric level or star strings.
                if(game_level > int.Parse(data.game_level) || star_point > int.Parse(data.star_point)){
                    rank = count;
                    game_level = int.Parse(data.game_level);
                    star_point = int.Parse(data.star_point);
                }
                
                clonGO.GetComponent<WorldMap_Friend_slot>().SetDatas(data, rank);

            }
        }
    }
    
    
    public void BroadcastMessage_ChangeOrientation(){
        // Coroutines can't start on an inactive object, so nothing happens while the board is
        // hidden and its layout is not redone.
        if(gameObject.activeInHierarchy){
            SmallLoader.SetActive(true);
            Panel_Scroll.gameObject.SetActive(false);
            Slot_addFriend.SetActive(false);

            // Restarting cancels a pending delay, so quick repeated changes lay out once, 0.5
            // seconds after the last one.
            StopCoroutine("BroadcastMessage_ChangeOrientation_Coroutine");
            StartCoroutine("BroadcastMessage_ChangeOrientation_Coroutine");
        }
    }
    
    private IEnumerator BroadcastMessage_ChangeOrientation_Coroutine(){
        yield return new WaitForSeconds(0.5f);
        ChangeOrientation();
    }
    
	private void ChangeOrientation()
    {
        SmallLoader.SetActive(false);
        Panel_Scroll.gameObject.SetActive(true);
        Slot_addFriend.SetActive(true);

        Camera cam = GameObject.Find("GameCamera").GetComponent<Camera>();
        // World x of the camera view's left edge (viewport 0), with the panel's z passed as depth.
        // Example, edge -320: list at local x -310, add-friend slot at 230, right mask at 530,
        // visible length 390.
        float leftEdge_World = cam.ViewportToWorldPoint(new Vector3(0, 0, Panel_Scroll.transform.position.z)).x;

        Panel_Scroll.transform.SetPosX(leftEdge_World);
        Panel_Scroll.transform.AddLocalPosX(10);
        Panel_Scroll.transform.localPosition = new Vector3(leftEdge_World+10, Panel_Scroll.transform.localPosition.y, Panel_Scroll.transform.localPosition.z);

        Slot_addFriend.transform.localPosition = new Vector3(Mathf.Abs(leftEdge_World)-90, Slot_addFriend.transform.localPosition.y, Slot_addFriend.transform.localPosition.z);

        RightMask.transform.localPosition = new Vector3(Mathf.Abs(leftEdge_World)*2-110, RightMask.transform.localPosition.y, RightMask.transform.localPosition.z);

        Panel_Scroll.VisibleAreaLength = Mathf.Abs(leftEdge_World)*2-250;
    }
}
