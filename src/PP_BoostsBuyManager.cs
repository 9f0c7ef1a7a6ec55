/*
 * Runs the boost shop shown before a stage, with four item slots: three bought with coins and a
 * fourth taken from a count the server gives. Each click toggles a slot between taken and
 * refunded. It moves coins in PP_GamePlayDatas.GAMEINFOs.coin, sets the stored preference flag and
 * the gameplay flag, then calls SetItemView. SetItemView shows the lock overlays and reloads the
 * prices. The cost fields stay zero until SetItemView has run once, so it has to run before a coin
 * purchase charges the real price.
 */
using UnityEngine;

public class PP_BoostsBuyManager : MonoBehaviour {

	public PP_UI_Coin mPP_UI_Coin;


	/// <summary>
	/// Each lock object is shown while its item is taken and hidden otherwise.
	/// </summary>
	public GameObject Lock01;
	public GameObject Lock02;
	public GameObject Lock03;
	public GameObject Lock04;
	
	public EasyFontTextMesh Label_ItemPrice01;
	public EasyFontTextMesh Label_ItemPrice02;
	public EasyFontTextMesh Label_ItemPrice03;
	public EasyFontTextMesh Label_ItemCount04;
	
	/// <summary>
	/// The isBuy flags decide whether the next click on a slot buys it or refunds it.
	/// </summary>
	[HideInInspector]
	public bool isBuy_01;
	[HideInInspector]
	public bool isBuy_02;
	[HideInInspector]
	public bool isBuy_03;
	[HideInInspector]
	public bool isBuy_04;
	
	public EasyFontTextMesh Label_Add;
	
	public PopUp_Coin mPopUp_Coin;
	  
	/// <summary>
	/// Recomputed on each refresh as the server's leftCount minus one while item 4 is on. With
	/// leftCount 3, turning the boost on gives 2, and the refresh also yields 3 - 1 = 2.
	/// </summary>
	int item4_Count;
	
	/// <summary>
	/// These hold the cost after any discount, and a refund adds back the cost held at that moment.
	/// </summary>
	int item1_Cost;
	int item2_Cost;
	int item3_Cost;
	
	public PP_Popup_AskBonusMoves mPP_Popup_AskBonusMoves;
	
	/// <summary>
	/// Clears only the four taken flags; coins, gameplay flags and preferences are left as they
	/// are.
	/// </summary>
	public void Managed_Start()
	{
		isBuy_01 = false;
		isBuy_02 = false;
		isBuy_03 = false;
		isBuy_04 = false;
	}
	
	
	/// <summary>
	/// Costs are read from ITEMs on every view refresh. The event discount applies only when signed
	/// in with Facebook and xmas_event_left_time is set and not "0". Above level 500 it is 20% off,
	/// otherwise 50% off. The int cast truncates: 999 becomes 799 or 499.
	/// </summary>
	void SetItemPriceText()
	{
		foreach(PP_ITEM crtInfo in PP_GamePlayDatas.GAMEINFOs.ITEMINFO.ITEMs)
		{
			if(crtInfo.iid.Equals("1"))
			{
				item1_Cost = System.Convert.ToInt32(crtInfo.price);
				
				if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Facebook)
				{
					if (null != PP_GamePlayDatas.GAMEINFOs.xmas_event_left_time && !PP_GamePlayDatas.GAMEINFOs.xmas_event_left_time.Equals("0"))
					{
						if(System.Convert.ToInt32(PP_GamePlayDatas.GAMEINFOs.game_level) > 500)
						{
							item1_Cost = (int)(item1_Cost * 0.8f);
						}
						else
						{
							item1_Cost = (int)(item1_Cost * 0.5f);
						}
					}
				}
				
				Label_ItemPrice01.Text = PP_Utils.AddComma(item1_Cost.ToString());
				
			}
			else if(crtInfo.iid.Equals("2"))
			{
				item2_Cost = System.Convert.ToInt32(crtInfo.price);
				
				if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Facebook)
				{
					if (null != PP_GamePlayDatas.GAMEINFOs.xmas_event_left_time && !PP_GamePlayDatas.GAMEINFOs.xmas_event_left_time.Equals("0"))
					{
						if(System.Convert.ToInt32(PP_GamePlayDatas.GAMEINFOs.game_level) > 500)
						{
							item2_Cost = (int)(item2_Cost * 0.8f);
						}
						else
						{
							item2_Cost = (int)(item2_Cost * 0.5f);
						}
					}
				}
				
				Label_ItemPrice02.Text = PP_Utils.AddComma(item2_Cost.ToString());
				
			}
			else if(crtInfo.iid.Equals("3"))
			{
				item3_Cost = System.Convert.ToInt32(crtInfo.price);
				
				if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Facebook)
				{
					if (null != PP_GamePlayDatas.GAMEINFOs.xmas_event_left_time && !PP_GamePlayDatas.GAMEINFOs.xmas_event_left_time.Equals("0"))
					{
						if(System.Convert.ToInt32(PP_GamePlayDatas.GAMEINFOs.game_level) > 500)
						{
							item3_Cost = (int)(item3_Cost * 0.8f);
						}
						else
						{
							item3_Cost = (int)(item3_Cost * 0.5f);
						}
					}
				}
				
				Label_ItemPrice03.Text = PP_Utils.AddComma(item3_Cost.ToString());
				
			}
			else if(crtInfo.iid.Equals("4"))
			{	
				// Item 4 has no price. It uses a server-given count that the player spends, less the
				// one taken while the boost is on.
				item4_Count = System.Convert.ToInt32(crtInfo.leftCount) - (isBuy_04 ? 1 : 0);
			}
		}
	}
	
	/// <summary>
	/// The locks are set first. SetItemPriceText then refreshes the costs and item4_Count before
	/// the item 4 labels are written.
	/// </summary>
	public void SetItemView()
	{
		if(isBuy_01)
		{
			Lock01.SetActive(true);
		}
		else
		{
			Lock01.SetActive(false);
		}
		
		if(isBuy_02)
		{
			Lock02.SetActive(true);
		}
		else
		{
			Lock02.SetActive(false);
		}
		
		if(isBuy_03)
		{
			Lock03.SetActive(true);
		}
		else
		{
			Lock03.SetActive(false);
		}
		
		if(isBuy_04)
		{
			Lock04.SetActive(true);
		}
		else
		{
			Lock04.SetActive(false);
		}
		
		SetItemPriceText();
		
		// With no item 4 uses left the button reads "ADD"; with one or more it reads "USE".
		if(item4_Count == 0 )
		{
			Label_Add.Text = "ADD";
		}
		else
		{
			Label_Add.Text = "USE";
		}
		
		Label_ItemCount04.Text = item4_Count.ToString();

	}
	
	/// <summary>
	/// Each taken coin item is toggled back through its Click_ method, which refunds the coins and
	/// plays the click sound. The stored preference is then set back to 1, so it stays on while
	/// isBuy and the gameplay flag are now false. Item 4 is left untouched.
	/// </summary>
	public void RefundItem_ForClosePopup()
	{
		if(isBuy_01 == true)
		{
			Click_Item1_MagicPudding();
			PP_PreferenceManager.SetItem_1_OnOff(1);
		}
		
		
		if(isBuy_02 == true)
		{
			Click_Item2_ExtraMoves();
			PP_PreferenceManager.SetItem_2_OnOff(1);
		}
		
		if(isBuy_03 == true)
		{
			Click_Item3_DoublePoints();
			PP_PreferenceManager.SetItem_3_OnOff(1);
		}
	}
	
	
	/// <summary>
	/// Game level is compared as a string. The tutorial advances only at level "4", when tutorial 4
	/// is unplayed and its first step is current.
	/// </summary>
	public void Click_Item1_MagicPudding()
	{
		PP_SoundManager.PlaySound_ButtonClick();
		
		NoSound_Click_Item1_MagicPudding(true);

		
		if(PP_GamePlayDatas.GAMEINFOs.game_level.Equals("4")){
			if( TutorialChecker.GetPlayTutorial(4) == 0 ){
				if( TutorialChecker.CurrentTutorialState ==
					TutorialChecker.DefTutorialState.Tutorial004_1 )
				{
					PP_GamePlayDatas.GameStageNum = 4;
					TutorialChecker tutoChecker = 
						GameObject.Find("TutorialChecker").GetComponent<TutorialChecker>();

					tutoChecker.FirstOrNextShowTutorial();
				}
			}	
		}
	}
	
	/// <summary>
	/// With isNeedCoinPopup false, a caller can try a purchase without opening the coin popup when
	/// coins are short. For example, coins "1000" and cost 499 leave "501", and a refund turns
	/// "501" back into "1000".
	/// </summary>
	public void NoSound_Click_Item1_MagicPudding(bool isNeedCoinPopup)
	{
		int crtCoin = System.Convert.ToInt32(PP_GamePlayDatas.GAMEINFOs.coin);
		
		// The coin total is stored as a string, so it is parsed here on every call.
		if(isBuy_01 == false)
		{
			if(crtCoin< item1_Cost)
			{
				if(isNeedCoinPopup == true)
				{
					mPopUp_Coin.ShowPopUp();
				}
			}
			else
			{
				PP_PreferenceManager.SetItem_1_OnOff(1);
							
				PP_GamePlayDatas.Is_Item_MaggicPudding = true;
				
				isBuy_01 = true;
				
				PP_GamePlayDatas.GAMEINFOs.coin = (crtCoin - item1_Cost).ToString();
				mPP_UI_Coin.ResetCount();
			}
		}
		else
		{
			PP_PreferenceManager.SetItem_1_OnOff(0);
			PP_SoundManager.PlaySound_GetCoin();
			PP_GamePlayDatas.Is_Item_MaggicPudding = false;
			isBuy_01 = false;
			
			PP_GamePlayDatas.GAMEINFOs.coin = (crtCoin+item1_Cost).ToString();
			mPP_UI_Coin.ResetCount();
		}
		
		

		
		SetItemView();
	}
	
	
	/// <summary>
	/// Follows the same pattern as item 1, but its tutorial hook is for level "13".
	/// </summary>
	public void Click_Item2_ExtraMoves()
	{
		PP_SoundManager.PlaySound_ButtonClick();
		
		NoSound_Click_Item2_ExtraMoves(true);

		
		if(PP_GamePlayDatas.GAMEINFOs.game_level.Equals("13")){
			if( TutorialChecker.GetPlayTutorial(13) == 0 ){
				if( TutorialChecker.CurrentTutorialState ==
					TutorialChecker.DefTutorialState.Tutorial013_1 )
				{
					PP_GamePlayDatas.GameStageNum = 13;
					TutorialChecker tutoChecker = 
						GameObject.Find("TutorialChecker").GetComponent<TutorialChecker>();
					
					tutoChecker.FirstOrNextShowTutorial();
				}
			}	
		}
	}
	
	/// <summary>
	/// Works like the item 1 toggle, using item2_Cost and the extra-moves flags.
	/// </summary>
	public void NoSound_Click_Item2_ExtraMoves(bool isNeedCoinPopup)
	{
		int crtCoin = System.Convert.ToInt32(PP_GamePlayDatas.GAMEINFOs.coin);
		
		if(isBuy_02 == false)
		{
			if(crtCoin< item2_Cost)
			{
				if(isNeedCoinPopup == true)
				{
					mPopUp_Coin.ShowPopUp();
				}
			}
			else
			{
				PP_PreferenceManager.SetItem_2_OnOff(1);
				
				PP_GamePlayDatas.Is_Item_ExtraMoves = true;
				
				isBuy_02 = true;
				
				PP_GamePlayDatas.GAMEINFOs.coin = (crtCoin - item2_Cost).ToString();
				mPP_UI_Coin.ResetCount();				
			}
		}
		else
		{
			PP_PreferenceManager.SetItem_2_OnOff(0);
			
			PP_SoundManager.PlaySound_GetCoin();
			PP_GamePlayDatas.Is_Item_ExtraMoves = false;
			isBuy_02 = false;
			
			PP_GamePlayDatas.GAMEINFOs.coin = (crtCoin+item2_Cost).ToString();
			mPP_UI_Coin.ResetCount();
		}
		
		SetItemView();
	}
	
	/// <summary>
	/// Follows the same pattern as item 1, but its tutorial hook is for level "21".
	/// </summary>
	public void Click_Item3_DoublePoints()
	{
		PP_SoundManager.PlaySound_ButtonClick();
		
		NoSound_Click_Item3_DoublePoints(true);

		
		if(PP_GamePlayDatas.GAMEINFOs.game_level.Equals("21")){
			if( TutorialChecker.GetPlayTutorial(21) == 0 ){
				if( TutorialChecker.CurrentTutorialState ==
					TutorialChecker.DefTutorialState.Tutorial021_1 )
				{
					PP_GamePlayDatas.GameStageNum = 21;
					TutorialChecker tutoChecker = 
						GameObject.Find("TutorialChecker").GetComponent<TutorialChecker>();
					
					tutoChecker.FirstOrNextShowTutorial();
				}
			}	
		}
	}
	
	/// <summary>
	/// Works like the item 1 toggle, using item3_Cost and the double-points flags.
	/// </summary>
	public void NoSound_Click_Item3_DoublePoints(bool isNeedCoinPopup)
	{
		int crtCoin = System.Convert.ToInt32(PP_GamePlayDatas.GAMEINFOs.coin);
		
		if(isBuy_03 == false)
		{
			if(crtCoin< item3_Cost)
			{
				if(isNeedCoinPopup == true)
				{
					mPopUp_Coin.ShowPopUp();
				}
			}
			else
			{
				PP_PreferenceManager.SetItem_3_OnOff(1);
				
				PP_GamePlayDatas.Is_Item_DoublePoints = true;
				
				isBuy_03 = true;
				
				PP_GamePlayDatas.GAMEINFOs.coin = (crtCoin - item3_Cost).ToString();
				mPP_UI_Coin.ResetCount();
			}
		}
		else
		{
			PP_PreferenceManager.SetItem_3_OnOff(0);
			PP_SoundManager.PlaySound_GetCoin();

			PP_GamePlayDatas.Is_Item_DoublePoints = false;
			isBuy_03 = false;
			
			PP_GamePlayDatas.GAMEINFOs.coin = (crtCoin+item3_Cost).ToString();
			mPP_UI_Coin.ResetCount();
		}
	
		SetItemView();
	}
	
	
	/// <summary>
	/// Item 4 costs no coins and only uses up the count. When no uses are left, a Facebook user
	/// gets the ask popup and a guest gets the login popup, whose callback starts Facebook login.
	/// In other states nothing opens. Turning item 4 off gives the use back.
	/// </summary>
	public void Click_Item4_BonusMoves()
	{
		PP_SoundManager.PlaySound_ButtonClick();

		if(isBuy_04 == false)
		{
			if(item4_Count > 0)
			{
				item4_Count --;
				PP_GamePlayDatas.Is_Item_BonusMoves = true;
				isBuy_04 = true;
				
			}
			else if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Facebook)
			{
				mPP_Popup_AskBonusMoves.ShowPopup();
			}
			else if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Guest)
			{
				Singleton<PP_WorldMap>.Instance.PopupLoginFacebookScript.ShowPopup(
					delegate {
						GameObject.Find("FacebookManager").GetComponent<FacebookManager>().CallFBLogin();
				});
			}
		}
		else
		{

			PP_GamePlayDatas.Is_Item_BonusMoves = false;
			isBuy_04 = false;
			item4_Count++;
		}
		
		SetItemView();
	}	
}
