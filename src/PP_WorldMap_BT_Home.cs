/*
 * Shows or hides its own GameObject only when the state would change, and on click plays the click
 * sound, has the chapter mover go home, then logs a Home button click for the world-map scene.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class PP_WorldMap_BT_Home : MonoBehaviour {
	public PP_ChapterMover mPP_ChapterMover;
	
	public void ShowButton(){
		if(gameObject.activeSelf != true){
			gameObject.SetActive(true);
		}
	}
	
	public void HideButton(){
		if(gameObject.activeSelf == true){
			gameObject.SetActive(false);
		}
	}
	
	public void Click_Button(){
		PP_SoundManager.PlaySound_ButtonClick();
		mPP_ChapterMover.MoveHome();
		
		DorteRiaAnalytics.Instance.InsertLog_UX_Button_Click(DorteRiaAnalytics.EventScene_WorldMap, null, DorteRiaAnalytics.EventButton_Home);
	}
	
}
