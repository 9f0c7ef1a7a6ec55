/*
 * Starts the world-map scene and lays it out for the current screen orientation, holding inspector
 * references to the sub-managers, popups and buttons it drives. Managed_Start prepares keybox data
 * and orientation, sets the Magic Spin and cross-promotion icons by login state and network,
 * starts lobby music, then hands Managed_Start_B to the map loader as its completion callback.
 * Managed_Start_B starts the sub-managers in a fixed order and, once the navigator list is ready,
 * either sends a new player straight into stage 1 or places the start point and refreshes the
 * current stage. BroadcastMessage_ChangeOrientation rescales and moves widgets for portrait or
 * landscape and forwards the change to child components.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using cn.sharesdk.unity3d;
using System;
using UnityEngine.UI;

public class PP_WorldMap : Singleton<PP_WorldMap> {
	
	public PP_ChapterMover mChapterMover = null;

	public PP_Popup_Setting_Lobby mPP_Popup_Setting_Lobby = null;
	public GameObject Panel_Stage = null;
	public PP_LockedManager mPP_LockedManager = null;
	public KeyboxManager mKeyboxManager = null;
	public PP_StartingPointChecker mPP_StartingPointChecker = null;
	public PP_WorldMap_StartPoint mPP_WorldMap_StartPoint = null;
	public PP_Popup_RankAndStage mPP_Popup_RankAndStage = null;
	public PP_BoostsBuyManager mPP_BoostsBuyManager = null;
	public PP_UI_Coin mPP_UI_Coin = null;
	public PP_UI_Ruby mPP_UI_Ruby = null;
	public PP_GameStartManager mPP_GameStartManager = null;
	public WorldMapLoader mWorldMapLoader = null;
	public PanelStageAnchor mPanelStageAnchor = null;
	public GameObject Slot_ConnectFacebook_A = null;
	public GameObject Bottom_Friend = null;
	public GameObject Popup_RankAndStage_Main = null;
    public GameObject Popup_InviteFriends = null;
	public GameObject Popup_MessageCenter = null;
	public GameObject Popup_UnlockNextStage = null;
	public GameObject Popup_AskKeys = null;
    public GameObject Popup_AskLives = null;
    public GameObject PP_Popup_AskBonusMoves = null;
	public GameObject BT_Home = null;
	public GameObject BT_MagicSpin = null;
	public GameObject BT_MagicSpin1 = null;
	public GameObject BT_Halloween = null;
	public PP_Bottom_Friend mPP_Bottom_Friend = null;
	public PP_ToolTipManager mPP_ToolTipManager = null;
	public PP_WorldMap_Ranking_Board mPP_WorldMap_Ranking_Board = null;
	public Lock_Position mLock_Position = null;
	public RatingManager mRatingManager = null;
	
	public HalloweenEventManager mHalloweenEventManager;
	public ThanksGivingEventManager mThanksGivingEventManager;
	
	public GameObject BT_DailyBonus = null;
	
    public DorteRiaAndroidManager mDorteRiaAndroidManager = null;

	public Popup_MagicSpin mPopup_MagicSpin = null;

    public PopupNewStageUpdate PopupNewStageUpdateScript;
    public PopupAttractMobileEvent PopupAttractMobileEventScript;

    public PopupSepcialSummerSale PopupSepcialSummerSaleScript;

    public PopupLoginFacebook PopupLoginFacebookScript;

    public Slot_ConnectFacebook Slot_ConnectFacebookScript;
    public Slot_ConnectFacebook Slot_ConnectFacebookScript2;

	public PopUp_Heart mPopUp_Heart;

    /// <summary>
    /// Static, so it keeps its value when the scene is loaded again with a new instance; it lets
    /// ResetAllNoti run only on the first world-map start while the field stays true.
    /// </summary>
    private static bool mNotiReset = false;

	
	void Awake()
	{
        // Falls back to a scene lookup when the reference was not set in the inspector; an active
        // object named DorteRiaAndroidManager must exist, since Find returns null otherwise and
        // the GetComponent call then throws.
        if (mDorteRiaAndroidManager == null)
        {
            mDorteRiaAndroidManager = GameObject.Find("DorteRiaAndroidManager").GetComponent<DorteRiaAndroidManager>();
        }
	}
	
	/// <summary>
	/// Public entry for the scene; everything in Managed_Start_B depends on it, because that method
	/// only runs as the loader callback scheduled at the end here.
	/// </summary>
	public void Managed_Start(){
		
		// Make key list by needStarPoint (Frame Drop Prevention).
		mKeyboxManager.SetKeyBoxNeedStarDictionary();
		// Change Orientation info
		Singleton<OrientationManager>.Instance.ChangeOrientation();
		
		// Guests get no Magic Spin buttons; every other state shows both and also handles the
		// cross-promotion icon.
		if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Guest){
			this.BT_MagicSpin.SetActive(false);
			this.BT_MagicSpin1.SetActive(false);
		}else{
			this.BT_MagicSpin.SetActive(true);
			this.BT_MagicSpin1.SetActive(true);

            // The icon is hidden first and shown again only with a reachable network, and the
            // cross-promotion start is retried only while its success flag is still false, so a
            // finished promotion is not started twice.
            Singleton<NewCrosspromotionManager>.Instance.GetSmallIcon().SetActive(false);

            if (GameUtility.IsInternetReachable())
            {
                Singleton<NewCrosspromotionManager>.Instance.GetSmallIcon().SetActive(true);

                if (Singleton<NewCrosspromotionManager>.Instance.isCrossPromotionSuceess == false)
                {
                    Singleton<NewCrosspromotionManager>.Instance.Managed_Start();
                }
            }
		}
		
		PP_SoundManager.PlaySound_BGMLobby();
		// Managed_Start_B is passed as a callback, so its steps wait until the loader reports that
		// loading is done.
		mWorldMapLoader.Managed_Start(Managed_Start_B);
	}
	
	// action WorldMapLoader.Managed_Start 의 Load 완료 이후.
	private void Managed_Start_B()
	{
		// The sub-managers below are started in this fixed order, and all of them are called
		// before the navigator list is started at the end.
		Dorteria.GDPR.PopupDorteriaGDPR.Instance.ShowPrivacyPolicyPopup();
		PP_GamePlay.RefreshAllSceneText(Panel_Stage);
		mPP_UI_Coin.Managed_Start();
		mPP_UI_Ruby.Managed_Start();
		mPP_BoostsBuyManager.Managed_Start();
		mPP_Popup_RankAndStage.Managed_Start();

		mKeyboxManager.Managed_Start();
		
		mPP_LockedManager.Managed_Start();
		mPP_StartingPointChecker.Managed_Start();

		mRatingManager.Managed_Start();
		// Lock_Position is laid out once for the current orientation here, after the locked
		// manager has started; later changes reach it through BroadcastMessage_ChangeOrientation.
		mLock_Position.BroadcastMessage_ChangeOrientation();
		
		mHalloweenEventManager.Managed_Start();
		mThanksGivingEventManager.Managed_Start();

        	Slot_ConnectFacebookScript.ManagedStart();
        	Slot_ConnectFacebookScript2.ManagedStart();

		// AdjusetList shows and fills the ranking board only in the Facebook state and hides it
		// otherwise.
		mPP_WorldMap_Ranking_Board.AdjusetList();
		
		Singleton<WorldMapNavigatorList>.Instance.ManagedStart(()=>{
			
				// SyncManager is only except with Guest Mode
			if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Guest) {
				// Only guests lose the daily bonus button here; other states leave it as it was.
				BT_DailyBonus.SetActive(false);
			}
			
			bool isShowChapterPopUp = false;
			// A fresh player goes straight into stage 1: no tutorial running, game_level exactly
			// "1", and PlayTutorial_1 missing or 0 (GetInt's default of 0 covers a new install).
			// game_level is compared as a string, so "01" would not match.
			if( (TutorialChecker.CurrentTutorialState == TutorialChecker.DefTutorialState.None) && 
			    (PP_GamePlayDatas.GAMEINFOs.game_level.Equals("1")) &&  
			    (PlayerPrefs.GetInt("PlayTutorial_1", 0) == 0) ){
				isShowChapterPopUp = true;
				// The new-chapter flag is set before GameStart(1) is called, and the loading
				// screen is then turned off through the scene manager found by name.
				PP_PreferenceManager.SetNewChapterPopupFlag(true);
				mPP_GameStartManager.GameStart(1);
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().ShowLoading(false);
			}
			// Start-point placement and stage refresh run only when the game was not started
			// directly above.
			if(isShowChapterPopUp == false){
				mPP_WorldMap_StartPoint.Managed_Start();	
				this.RefreshStage();
			}
			if(!mNotiReset)
            {
                mNotiReset = true;
                // set noti
                Singleton<NotificationChecker>.Instance.ResetAllNoti();
            }
			
		});
	}
	
	/// <summary>
	/// Refreshes the current stage's marker found by name, e.g. GameStageNum 12 gives "Stage_12";
	/// it does nothing right after a cleared stage or when no active object has that name.
	/// </summary>
	public void RefreshStage(){
		if(PP_WorldMap_StartPoint.IsClearStage==false){ // 클리어한 경우가 아닌 경우
			GameObject stage = GameObject.Find("Stage_" + PP_GamePlayDatas.GameStageNum);
			if(stage != null){
				stage.GetComponent<PP_Stage_X>().RefreshStage();
			}
		}
	}
	
	/// <summary>
	/// Writes fixed values into the live game data: zone "2", level "11", star_point "15", the
	/// first treasure box marked not opened, and 3 stars for stages 1 to 10; TBOXs needs at least
	/// one entry or the index throws.
	/// </summary>
	void Test(){
		PP_GamePlayDatas.GAMEINFOs.level_zone = "2";
		PP_GamePlayDatas.GAMEINFOs.game_level = "11";
		
		PP_GamePlayDatas.GAMEINFOs.TBOXINFO.TBOXs[0].opened = "false";	
		PP_GamePlayDatas.GAMEINFOs.star_point = "15";
		PP_PreferenceManager.SetStarCount(1,3);			
		PP_PreferenceManager.SetStarCount(2,3);			
		PP_PreferenceManager.SetStarCount(3,3);			
		PP_PreferenceManager.SetStarCount(4,3);			
		PP_PreferenceManager.SetStarCount(5,3);			
		PP_PreferenceManager.SetStarCount(6,3);			
		PP_PreferenceManager.SetStarCount(7,3);			
		PP_PreferenceManager.SetStarCount(8,3);			
		PP_PreferenceManager.SetStarCount(9,3);			
		PP_PreferenceManager.SetStarCount(10,3);			
	}
	
	/// <summary>
	/// Portrait uses full scale while landscape shrinks widgets, e.g. stages and keyboxes go to 0.8
	/// on x and y with z kept at 1, popups to 0.82, and the rank popup to 0.7 and raised by 30.
	/// </summary>
	public void BroadcastMessage_ChangeOrientation (){
		mPanelStageAnchor.BroadcastMessage_ChangeOrientation(); // Stage 배치
		// Orientations other than portrait and the two landscapes change no transforms, but the
		// forwarding calls at the end still run.
		if (OrientationManager.currentOrientation == ScreenOrientation.Portrait){
			//필요한 변수들 Transfomr 변경
			Slot_ConnectFacebook_A.transform.localScale = new Vector3(1f, 1f, 1f);		
			Bottom_Friend.transform.localScale = new Vector3(1f, 1f, 1f);
            Popup_RankAndStage_Main.transform.localPosition = new Vector3(0f, 0, 0);
            Popup_RankAndStage_Main.transform.localScale = new Vector3(1f, 1f, 1f);
			// FindGameObjectsWithTag returns only active objects, so stages or keyboxes that are
			// inactive now keep their old scale until the next call.
			GameObject[] Stages = GameObject.FindGameObjectsWithTag("Stages");
			foreach(GameObject stage in Stages){
				stage.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			GameObject[] Keyboxs = GameObject.FindGameObjectsWithTag("Keyboxs");
			foreach(GameObject item in Keyboxs){
				item.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			
			// All six ask and message popups share the same offset of 25 units down in both
			// orientations; only their scale differs.
			this.Popup_InviteFriends.transform.localPosition = new Vector3(0, -25f, 0);
			this.Popup_InviteFriends.transform.localScale = new Vector3(1f, 1f, 1f);
			
			this.Popup_MessageCenter.transform.localPosition = new Vector3(0, -25f, 0);
			this.Popup_MessageCenter.transform.localScale = new Vector3(1f, 1f, 1f);
            
            this.Popup_UnlockNextStage.transform.localPosition = new Vector3(0, -25f, 0);
			this.Popup_UnlockNextStage.transform.localScale = new Vector3(1f, 1f, 1f);
            
            this.Popup_AskKeys.transform.localPosition = new Vector3(0, -25f, 0);
			this.Popup_AskKeys.transform.localScale = new Vector3(1f, 1f, 1f);

            this.PP_Popup_AskBonusMoves.transform.localPosition = new Vector3(0, -25f, 0);
			this.PP_Popup_AskBonusMoves.transform.localScale = new Vector3(1f, 1f, 1f);

            this.Popup_AskLives.transform.localPosition = new Vector3(0, -25f, 0);
			this.Popup_AskLives.transform.localScale = new Vector3(1f, 1f, 1f);
			
			// The Halloween button sits at y -300 in portrait and -230 in landscape, with x and z
			// the same.
			this.BT_Halloween.transform.localPosition = new Vector3(62.49677f, -300f, -40f);
		}
		else if(OrientationManager.currentOrientation == ScreenOrientation.LandscapeLeft || OrientationManager.currentOrientation == ScreenOrientation.LandscapeRight)
		{
			
			//필요한 변수들 Transfomr 변경
			Slot_ConnectFacebook_A.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);		
			
			Bottom_Friend.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			
            Popup_RankAndStage_Main.transform.localPosition = new Vector3(0f, 30f, 0);
            Popup_RankAndStage_Main.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            
			GameObject[] Stages = GameObject.FindGameObjectsWithTag("Stages");
			foreach(GameObject stage in Stages){
				stage.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			}
			GameObject[] Keyboxs = GameObject.FindGameObjectsWithTag("Keyboxs");
			foreach(GameObject item in Keyboxs){
				item.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			}
			
			this.Popup_InviteFriends.transform.localPosition = new Vector3(0f, -25f, 0);
			this.Popup_InviteFriends.transform.localScale = new Vector3(0.82f, 0.82f, 1f);
			
			this.Popup_MessageCenter.transform.localPosition = new Vector3(0f, -25f, 0);
			this.Popup_MessageCenter.transform.localScale = new Vector3(0.82f, 0.82f, 1f);

            this.Popup_UnlockNextStage.transform.localPosition = new Vector3(0f, -25f, 0);
			this.Popup_UnlockNextStage.transform.localScale = new Vector3(0.82f, 0.82f, 1f);
            
            this.Popup_AskKeys.transform.localPosition = new Vector3(0f, -25f, 0);
			this.Popup_AskKeys.transform.localScale = new Vector3(0.82f, 0.82f, 1f);

            this.PP_Popup_AskBonusMoves.transform.localPosition = new Vector3(0f, -25f, 0);
			this.PP_Popup_AskBonusMoves.transform.localScale = new Vector3(0.82f, 0.82f, 1f);

            this.Popup_AskLives.transform.localPosition = new Vector3(0f, -25f, 0);
			this.Popup_AskLives.transform.localScale = new Vector3(0.82f, 0.82f, 1f);
			
			this.BT_Halloween.transform.localPosition = new Vector3(62.49677f, -230f, -40f);
		}
		
		
		// changable Object ----------------
		mPopup_MagicSpin.BroadcastMessage_ChangeOrientation();
		mChapterMover.BroadcastMessage_ChangeOrientation();
		mPP_Bottom_Friend.BroadcastMessage_ChangeOrientation();
		mPP_StartingPointChecker.BroadcastMessage_ChangeOrientation();
		mPP_ToolTipManager.BroadcastMessage_ChangeOrientation();
		mPP_WorldMap_Ranking_Board.BroadcastMessage_ChangeOrientation();

		mLock_Position.BroadcastMessage_ChangeOrientation();
		
		Singleton<WorldMapNavigatorManager>.Instance.BroadcastMessage_ChangeOrientation();
        	PopupNewStageUpdateScript.BroadcastMessage_ChangeOrientation();
        PopupAttractMobileEventScript.BroadcastMessage_ChangeOrientation();
        PopupSepcialSummerSaleScript.BroadcastMessage_ChangeOrientation();
        PopupLoginFacebookScript.BroadcastMessage_ChangeOrientation();
	}
}
