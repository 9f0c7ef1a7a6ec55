/*
 * Handles the device back key by closing the topmost open lobby popup in a fixed order. Nothing
 * happens while a magic spin is running or a tutorial is active.
 */
using UnityEngine;

public class PP_BackBTManager : MonoBehaviour {

	public PopUp_Coin Popup_BuyCoins;
	public PopUp_Heart Popup_BuyLives;
	public PopUp_Ruby Popup_BuyJewels;

	public PP_Popup_Setting_Lobby mPP_Popup_Setting_Lobby;
	
	public PP_Popup_RankAndStage mPP_Popup_RankAndStage;
	
	public Popup_QuitGame PopupQuitGameScript;
	void Update () 
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			ExcuteEscape();
			
		}
		
	}
	bool mIsOpen;
	/// <summary>
	/// Closes only the first open popup it finds: coins, lives, jewels, then rank-and-stage. Only
	/// if none of these is open does it toggle the quit popup.
	/// </summary>
	void ExcuteEscape()
	{
		if(Popup_MagicSpin.FSMState == Popup_MagicSpin.FSMStateType.Spin)
			return;
		
		if(TutorialChecker.CurrentTutorialState != TutorialChecker.DefTutorialState.None)
			return;
		
		if(Popup_BuyCoins.Switch.activeSelf)
		{
			Popup_BuyCoins.ClosePopUp();
			return;
		}
		
		if(Popup_BuyLives.Switch.activeSelf)
		{
			Popup_BuyLives.ClosePopUp();
			return;
		}
		
		if(Popup_BuyJewels.Switch.activeSelf)
		{
			Popup_BuyJewels.ClosePopUp();
			return;
		}
		
		if(mPP_Popup_RankAndStage.Switch.activeSelf ==true)
		{
			mPP_Popup_RankAndStage.ReturnWorldMap();
			
			return;
		}
		
		// Looks up the quit popup on each press and overwrites the inspector field; if none is
		// found, nothing happens.
		PopupQuitGameScript = (Popup_QuitGame)FindObjectOfType(typeof(Popup_QuitGame));
		
		if(null != PopupQuitGameScript)
		{
			PopupQuitGameScript.ReverseState();
		}
		
	}
}
