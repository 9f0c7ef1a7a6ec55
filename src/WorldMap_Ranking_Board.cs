/*
 * Drives a world-map friend ranking panel that slides in and out with HOTween and fills a scroll
 * list with one slot per friend. Start launches SetFriendList, which adds the slots one per frame.
 * ScrollOpenClose moves the panel, and HandleTweenCompleted turns the toggle button to match once
 * the slide ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class WorldMap_Ranking_Board : MonoBehaviour {

	public tk2dUIScrollableArea Panel_Scroll;
	public GameObject btn_scroll;

	public tk2dUILayoutContainerSizer Freind_list;

	public GameObject Prefab_Friend_slot;

	/// <summary>
	/// Starts true, so the first call slides the panel from -614 to -195 and sets this to false.
	/// </summary>
	bool isOpen = true;
	// Use this for initialization
	void Start () {
		// Stops any running copy by name first, so that only one SetFriendList adds slots.
		StopCoroutine("SetFriendList");
		StartCoroutine ("SetFriendList");
	
	}
	
	// Update is called once per frame
	void Update () 
	{	
	
	}

	/// <summary>
	/// Toggles the board between x = -614 and x = -195 over 0.7 s. It stops a running slide and snaps
	/// to the start point first, so a click mid-tween restarts the slide from an end instead of the
	/// current spot.
	/// </summary>
	public void ScrollOpenClose()
	{
		if(isOpen)
		{
			isOpen = false;

			HOTween.Kill(gameObject.transform);
			gameObject.transform.localPosition = new Vector3(-614f,140,3);

			HOTween.To (gameObject.transform, 0.7f, new TweenParms ().Prop ("localPosition", new Vector3(-195f,140,3)).OnComplete(HandleTweenCompleted).Ease(EaseType.EaseOutCubic));
		}
		else
		{
			isOpen = true;
			
			HOTween.Kill(gameObject.transform);
			gameObject.transform.localPosition = new Vector3(-195f,140,3);
			
			HOTween.To (gameObject.transform, 0.7f, new TweenParms ().Prop ("localPosition", new Vector3(-614f,140,3)).OnComplete(HandleTweenCompleted).Ease(EaseType.EaseOutCubic));
			
		}
	}

	/// <summary>
	/// Faces the button at 0° when isOpen is true and turns it 180° on y when it is false.
	/// </summary>
	private void HandleTweenCompleted() 
	{
		if(isOpen)
		{
			btn_scroll.transform.eulerAngles = new Vector3(0,0,0);
		}
		else
		{
			btn_scroll.transform.eulerAngles = new Vector3(0,180,0);
		}
	}

	/// <summary>
	/// Waits 0.1 s, then adds one friend per frame at the end of the scroll container. A friend
	/// takes its position as rank when its level is below the lowest so far, or failing that, when
	/// its stars are below the stored stars. Otherwise it reuses the last rank. Levels 10, 5, 7
	/// with stars 30, 20, 10 give ranks 1, 2, 3.
	/// </summary>
	public IEnumerator SetFriendList()
	{
		yield return new WaitForSeconds(0.1f);

		int game_level = 99999;
		int star_point = 99999;
		int rank = 0;

		int count = 0;
		foreach(PP_FRIENDS data in PP_GamePlayDatas.GAMEINFOs.FRIENDSINFO.FRIENDSs)
		{
			yield return null;

			count ++;

			GameObject clonGO = Instantiate(Prefab_Friend_slot) as GameObject;

			tk2dUILayout layout = clonGO.GetComponent<tk2dUILayout>();
			Panel_Scroll.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(), Panel_Scroll.ContentLayoutContainer.ItemCount);

			// After the layout places the slot, z is forced to -1 and the scale to 1, keeping the
			// placed x and y.
			clonGO.transform.localPosition = new Vector3(clonGO.transform.localPosition.x, clonGO.transform.localPosition.y,-1);
			clonGO.transform.localScale = new Vector3(1,1,1);

			if(game_level > int.Parse(data.game_level))
			{
				rank = count;
				game_level = int.Parse(data.game_level);
				star_point = int.Parse(data.star_point);
			}
			else
			{
				if(star_point > int.Parse(data.star_point))
				{
					rank = count;
					game_level = int.Parse(data.game_level);
					star_point = int.Parse(data.star_point);
				}
			}

			clonGO.GetComponent<WorldMap_Friend_slot>().SetDatas(data, rank);
		}


	}
}
