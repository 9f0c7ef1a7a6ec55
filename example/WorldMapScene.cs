// The WorldMap scene as Unity would load it, built in code: every object the scripts use, named as they
// look them up, each field wired as the inspector would, prefabs kept out of the scene. The example and
// the tests start the world map through it.
using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Start resets the statics, loads the data, builds the hierarchy while it is inactive, activates
/// it, logs in when asked and only then names the scene WorldMap; Build is public and returns its
/// root still inactive.
/// </summary>
public static class WorldMapScene {
	/// <summary>
	/// Build makes Stage_1 to Stage_20 from this count.
	/// </summary>
	public const int StageCount = 20;

	// A fresh start of the player: the engine, the Facebook session and the game's static state.
	public static void Reset() {
		Engine.Reset();
		// Statics outlive one start in the same process, so each is set back here; logging out
		// keeps a login from a previous start out of a guest start.
		FB.LogOut();
		PP_GamePlayDatas.MyFBID = null;
		PP_GamePlayDatas.GameStageNum = 0;
		SyncManager.CurrentGameState = SyncManager.DefCurrentGameState.Guest;
		TutorialChecker.CurrentTutorialState = TutorialChecker.DefTutorialState.None;
		// The scene is built in portrait, so OrientationManager.ChangeOrientation sees a landscape
		// screen set by Start as a change and broadcasts it.
		OrientationManager.currentOrientation = ScreenOrientation.Portrait;
		Popup_MagicSpin.FSMState = Popup_MagicSpin.FSMStateType.Idle;
		PP_WorldMap_StartPoint.IsClearStage = false;
		StaticSet.GetAllPermissions = false;
	}

	// Sets the world map up as the title scene leaves it: the player's data loaded (the server stand-in's
	// gameinfo.xml unless a file is given) and, for a Facebook player, logged in. The first frame starts
	// it. Returns the scene's root.
	public static GameObject Start(bool facebook, bool landscape, string dataFile = null) {
		Reset();
		if(landscape) {
			// Set before the scene is built, so the first frame already sees landscape.
			Engine.SetScreen(ScreenOrientation.LandscapeLeft, 960, 640);
		}
		// Read before Build because managers such as KeyboxManager and PP_LockedManager read
		// GAMEINFOs when they start; a missing file throws here, before any object exists.
		PP_GamePlayDatas.GAMEINFOs = WebClient.FromXml<PP_GAMEINFO>(File.ReadAllText(dataFile ?? Path.Combine(AppContext.BaseDirectory, "gameinfo.xml")));

		// The managers carry over from the title scene, where the Facebook login happens.
		Engine.activeScene = "Loader";
		GameObject root = Build();
		// Every field is wired while the root is inactive, so no script wakes up half-wired;
		// activating wakes them together.
		root.SetActive(true);
		if(facebook) {
			// Runs after activation because GameObject.Find only sees active objects.
			GameObject.Find("FacebookManager").GetComponent<FacebookManager>().CallFBLogin();
		}
		Engine.activeScene = "WorldMap";
		// Only now is the scene named WorldMap, after the login ran under the Loader name.
		PP_SceneManager.CurrentSceneName = "WorldMap";
		return root;
	}

	/// <summary>
	/// An object created inactive stays hidden after root is activated, until something shows it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	static EasyFontTextMesh Label(string name, GameObject parent) {
		return Add<EasyFontTextMesh>(name, parent);
	}

	/// <summary>
	/// Every popup gets a hidden child named Switch; the stage popup hangs its content under it.
	/// </summary>
	static T Popup<T>(string name, GameObject parent) where T : PopupBase {
		T popup = Add<T>(name, parent);
		popup.Switch = Obj("Switch", popup.gameObject, false);
		return popup;
	}

	/// <summary>
	/// T picks the content container's type; the sliding board needs the sizer type because it
	/// casts the container to it.
	/// </summary>
	static tk2dUIScrollableArea Scroll<T>(GameObject parent) where T : tk2dUILayoutContainer {
		tk2dUIScrollableArea scroll = Add<tk2dUIScrollableArea>("Panel_Scroll", parent);
		scroll.ContentLayoutContainer = Add<T>("Content", scroll.gameObject);
		return scroll;
	}

	/// <summary>
	/// Built under the prefabs object, which is inactive and outside root, so name lookups, show
	/// and the change lists never see it; both ranking boards share it. Only Img_LifeCheck starts
	/// hidden.
	/// </summary>
	static GameObject FriendSlot(GameObject parent) {
		WorldMap_Friend_slot slot = Add<WorldMap_Friend_slot>("Prefab_Friend_slot", parent);
		GameObject go = slot.gameObject;
		go.AddComponent<tk2dUILayout>();
		slot.IMG_sendCoin = Obj("IMG_sendCoin", go);
		slot.IMG_sendLife = Obj("IMG_sendLife", go);
		slot.BT_Life = Obj("BT_Life", slot.IMG_sendLife);
		slot.Img_LifeCheck = Obj("Img_LifeCheck", slot.IMG_sendLife, false);
		slot.User_Frame = Obj("User_Frame", go);
		slot.Friend_Frame = Obj("Friend_Frame", go);
		slot.User_Frame_Ranking_bg = Obj("User_Frame_Ranking_bg", go);
		slot.Friend_Frame_Ranking_bg = Obj("Friend_Frame_Ranking_bg", go);
		slot.Img_Medal_Gold = Obj("Img_Medal_Gold", go);
		slot.Img_Medal_Silver = Obj("Img_Medal_Silver", go);
		slot.Img_Medal_Bronze = Obj("Img_Medal_Bronze", go);
		slot.Friend_face = Add<tk2dSprite>("Friend_face", go).gameObject;
		slot.Label_Name = Label("Label_Name", go);
		slot.Label_FriendScore = Label("Label_FriendScore", go);
		slot.Label_Ranking_no = Label("Label_Ranking_no", go);
		slot.Frame = Add<tk2dSlicedSprite>("Frame", go);
		return go;
	}

	/// <summary>
	/// Used twice: once as the top board's prefab and once as a live slot on that board.
	/// </summary>
	static WorldMap_Slot_UserInfo UserSlot(string name, GameObject parent) {
		WorldMap_Slot_UserInfo slot = Add<WorldMap_Slot_UserInfo>(name, parent);
		slot.Icn_check = Obj("Icn_check", slot.gameObject);
		slot.Icn_plus = Obj("Icn_plus", slot.gameObject);
		slot.bg_friendFace = Obj("bg_friendFace", slot.gameObject);
		slot.txt_ranking = Add<tk2dTextMesh>("txt_ranking", slot.gameObject);
		slot.txt_name = Label("txt_name", slot.gameObject);
		slot.txt_score = Label("txt_score", slot.gameObject);
		return slot;
	}

	public static GameObject Build() {
		GameObject root = new GameObject("WorldMap");
		// Kept inactive while it is filled.
		root.SetActive(false);
		// Kept out of root so its objects never appear in snapshots or name lookups, and inactive
		// so their scripts never start.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject friendSlot = FriendSlot(prefabs);

		PP_SceneManager sceneManager = Add<PP_SceneManager>("PP_SceneManager", root);
		// Hidden at the start; the example's scene command reports whether it is shown.
		sceneManager.Loading = Obj("Loading", sceneManager.gameObject, false);
		SyncManager sync = Add<SyncManager>("SyncManager", root);
		// The Facebook manager shares the one SyncManager built just above.
		Add<FacebookManager>("FacebookManager", root).mSyncManager = sync;
		Add<PP_BufferManager>("PP_BufferManager", root);
		Add<DorteRiaAnalytics>("DorteRiaAnalytics", root);
		Add<Camera>("GameCamera", root);
		TutorialChecker tutorial = Add<TutorialChecker>("TutorialChecker", root);
		tutorial.Tutorial_Hint = Obj("Tutorial_Hint", tutorial.gameObject, false);
		// The connection-lost popup is a plain object, hidden at the start.
		Add<WebClient>("WebClient", root).Popup_ConnectionLost = Obj("Popup_ConnectionLost", root, false);
		Add<NewCrosspromotionManager>("NewCrosspromotionManager", root).SmallIcon = Obj("CrossPromotion_SmallIcon", root);
		Add<WorldMapNavigatorList>("WorldMapNavigatorList", root).List = Obj("NavigatorList", root);
		PP_SoundManager sound = Add<PP_SoundManager>("PP_SoundManager", root);
		// Two AudioSources on one object, the first assigned for effects and the second for music.
		sound.mEffectSource = sound.gameObject.AddComponent<AudioSource>();
		sound.mBGMSource = sound.gameObject.AddComponent<AudioSource>();
		// The clips are empty and carry only their names.
		sound.Clip_ButtonClick = new AudioClip { name = "ButtonClick" };
		sound.Clip_GetCoin = new AudioClip { name = "GetCoin" };
		sound.Clip_BGMLobby = new AudioClip { name = "BGM_Lobby" };

		// The map and its stages.
		PP_WorldMap map = Add<PP_WorldMap>("PP_WorldMap", root);
		map.mDorteRiaAndroidManager = Add<DorteRiaAndroidManager>("DorteRiaAndroidManager", root);
		GameObject panel = map.Panel_Stage = Obj("Panel_Stage", root);
		for(int i = 1; i <= StageCount; i++) {
			PP_Stage_X stage = Add<PP_Stage_X>("Stage_" + i, panel);
			stage.StageNum = i;
			stage.gameObject.tag = "Stages";
			// Stages alternate sides and climb 150 each: odd ones at x -120, even ones at 120, y =
			// 150i, so Stage_3 sits at (-120, 450) and Stage_20 at (120, 3000).
			stage.transform.localPosition = new Vector3(i % 2 == 0 ? 120f : -120f, i * 150f, 0f);
			// Each stage carries the Stages tag and a Lock child that starts shown.
			stage.Lock = Obj("Lock", stage.gameObject);
		}
		map.mKeyboxManager = Add<KeyboxManager>("KeyboxManager", panel);
		// Three key boxes; KeyboxManager matches the server's treasure boxes to them by index.
		map.mKeyboxManager.KeyBoxes = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			GameObject keybox = map.mKeyboxManager.KeyBoxes[i] = Obj("Keybox_" + (i + 1), panel);
			keybox.tag = "Keyboxs";
			// y = 750(i + 1) - 75 gives 675, 1425 and 2175, each halfway between the stage before
			// a multiple of five and that stage, e.g. between Stage_4 at 600 and Stage_5 at 750.
			keybox.transform.localPosition = new Vector3(0f, (i + 1) * 750f - 75f, 0f);
		}
		map.mPP_LockedManager = Add<PP_LockedManager>("PP_LockedManager", panel);
		// PP_LockedManager shows ZoneLocks[i] while level_zone is below i + 2, so with level_zone
		// 2 only ZoneLock_3 stays shown.
		map.mPP_LockedManager.ZoneLocks = new GameObject[] { Obj("ZoneLock_2", panel), Obj("ZoneLock_3", panel) };
		map.mPanelStageAnchor = Add<PanelStageAnchor>("PanelStageAnchor", panel);
		map.mLock_Position = Add<Lock_Position>("Lock_Position", panel);
		map.mPP_WorldMap_StartPoint = Add<PP_WorldMap_StartPoint>("StartPoint", panel);
		map.mChapterMover = Add<PP_ChapterMover>("PP_ChapterMover", root);
		// MoveHome shifts this panel so the player's stage comes to the origin.
		map.mChapterMover.Map = panel;
		map.mPP_StartingPointChecker = Add<PP_StartingPointChecker>("PP_StartingPointChecker", root);
		map.mPP_GameStartManager = Add<PP_GameStartManager>("PP_GameStartManager", root);
		map.mWorldMapLoader = Add<WorldMapLoader>("WorldMapLoader", root);
		map.mRatingManager = Add<RatingManager>("RatingManager", root);
		map.mRatingManager.Popup_Rating = Obj("Popup_Rating", root);
		map.mPP_ToolTipManager = Add<PP_ToolTipManager>("PP_ToolTipManager", root);
		map.mPP_UI_Coin = Add<PP_UI_Coin>("CoinBox", root);
		map.mPP_UI_Coin.Label_Coin = Label("Label_Coin", map.mPP_UI_Coin.gameObject);
		map.mPP_UI_Ruby = Add<PP_UI_Ruby>("RubyBox", root);
		map.mPP_UI_Ruby.Label_Ruby = Label("Label_Ruby", map.mPP_UI_Ruby.gameObject);

		// The map's buttons and slots.
		PP_WorldMap_BT_Home home = Add<PP_WorldMap_BT_Home>("BT_Home", root);
		// The home button drives the same chapter mover as the map.
		home.mPP_ChapterMover = map.mChapterMover;
		map.BT_Home = home.gameObject;
		map.BT_MagicSpin = Obj("BT_MagicSpin", root);
		map.BT_MagicSpin1 = Obj("BT_MagicSpin1", root);
		map.BT_DailyBonus = Obj("BT_DailyBonus", root);
		map.BT_Halloween = Obj("BT_Halloween", root);
		map.mHalloweenEventManager = Add<HalloweenEventManager>("HalloweenEventManager", root);
		// The map's Halloween button is the very object the event manager shows or hides.
		map.mHalloweenEventManager.BT_Event = map.BT_Halloween;
		// The dates follow the format IsEventTime parses; outside that window Managed_Start hides
		// the button.
		map.mHalloweenEventManager.StartDate = "2026-10-24 00:00:00";
		map.mHalloweenEventManager.EndDate = "2026-11-01 00:00:00";
		map.mThanksGivingEventManager = Add<ThanksGivingEventManager>("ThanksGivingEventManager", root);
		map.mThanksGivingEventManager.BT_Event = Obj("BT_ThanksGiving", root);
		map.mThanksGivingEventManager.StartDate = "2026-11-20 00:00:00";
		map.mThanksGivingEventManager.EndDate = "2026-11-30 00:00:00";
		map.Slot_ConnectFacebook_A = Obj("Slot_ConnectFacebook_A", root);
		// For the A slot the map holds both the object and its script; for the B slot only the
		// script.
		map.Slot_ConnectFacebookScript = map.Slot_ConnectFacebook_A.AddComponent<Slot_ConnectFacebook>();
		map.Slot_ConnectFacebookScript2 = Add<Slot_ConnectFacebook>("Slot_ConnectFacebook_B", root);
		map.Bottom_Friend = Obj("Bottom_Friend", root);
		map.mPP_Bottom_Friend = map.Bottom_Friend.AddComponent<PP_Bottom_Friend>();

		// The popups.
		PopUp_Coin coinShop = Popup<PopUp_Coin>("PopUp_Coin", root);
		map.mPopUp_Heart = Popup<PopUp_Heart>("PopUp_Heart", root);
		PopUp_Ruby rubyShop = Popup<PopUp_Ruby>("PopUp_Ruby", root);
		map.mPP_Popup_Setting_Lobby = Popup<PP_Popup_Setting_Lobby>("Popup_Setting_Lobby", root);
		map.mPopup_MagicSpin = Popup<Popup_MagicSpin>("Popup_MagicSpin", root);
		map.PopupNewStageUpdateScript = Popup<PopupNewStageUpdate>("PopupNewStageUpdate", root);
		map.PopupAttractMobileEventScript = Popup<PopupAttractMobileEvent>("PopupAttractMobileEvent", root);
		map.PopupSepcialSummerSaleScript = Popup<PopupSepcialSummerSale>("PopupSepcialSummerSale", root);
		map.PopupLoginFacebookScript = Popup<PopupLoginFacebook>("PopupLoginFacebook", root);
		// These popups sit in no field; code can reach them only by name.
		Popup<Popup_Permission>("Popup_Permission", root);
		Popup<Popup_QuitGame>("Popup_QuitGame", root);
		Popup<Dorteria.GDPR.PopupDorteriaGDPR>("PopupDorteriaGDPR", root);
		PP_Popup_InviteFriends invite = Popup<PP_Popup_InviteFriends>("Popup_InviteFriends", root);
		// The map holds the object, not the script, for the invite and bonus-move popups.
		map.Popup_InviteFriends = invite.gameObject;
		PP_Popup_AskBonusMoves askBonusMoves = Popup<PP_Popup_AskBonusMoves>("PP_Popup_AskBonusMoves", root);
		map.PP_Popup_AskBonusMoves = askBonusMoves.gameObject;
		// Four plain objects with no script, shown at the start.
		map.Popup_MessageCenter = Obj("PP_Popup_MessageCenter", root);
		map.Popup_UnlockNextStage = Obj("Popup_UnlockNextStage", root);
		map.Popup_AskKeys = Obj("Popup_AskKeys", root);
		map.Popup_AskLives = Obj("Popup_AskLives", root);

		// The stage popup: its items, boosts and top friend board.
		PP_Popup_RankAndStage stagePopup = map.mPP_Popup_RankAndStage = Popup<PP_Popup_RankAndStage>("Popup_RankAndStage", root);
		// Hung under the stage popup's hidden Switch, so the items, boosts and top board stay
		// hidden while Switch is.
		GameObject main = map.Popup_RankAndStage_Main = Obj("Popup_RankAndStage_Main", stagePopup.Switch);
		PP_WorldMap_Popup_RankAndStage_Items items = stagePopup.mItems = Add<PP_WorldMap_Popup_RankAndStage_Items>("Items", main);
		items.BT_Item_1_Ladle = Obj("BT_Item_1_Ladle", items.gameObject);
		items.BT_Item_2_Champagne = Obj("BT_Item_2_Champagne", items.gameObject);
		items.BT_Item_3_ColorPot = Obj("BT_Item_3_ColorPot", items.gameObject);
		items.BT_Item_4_Whisk = Obj("BT_Item_4_Whisk", items.gameObject);
		// All four plus marks share the name Img_Plus and all four counts the name
		// Label_ItemCount, so name lookups return only the first; the fields tell them apart.
		items.Img_Plus_1 = Obj("Img_Plus", items.BT_Item_1_Ladle);
		items.Img_Plus_2 = Obj("Img_Plus", items.BT_Item_2_Champagne);
		items.Img_Plus_3 = Obj("Img_Plus", items.BT_Item_3_ColorPot);
		items.Img_Plus_4 = Obj("Img_Plus", items.BT_Item_4_Whisk);
		items.Label_ItemCount_1 = Label("Label_ItemCount", items.BT_Item_1_Ladle);
		items.Label_ItemCount_2 = Label("Label_ItemCount", items.BT_Item_2_Champagne);
		items.Label_ItemCount_3 = Label("Label_ItemCount", items.BT_Item_3_ColorPot);
		items.Label_ItemCount_4 = Label("Label_ItemCount", items.BT_Item_4_Whisk);
		items.Label_Add = Label("Label_Add", items.gameObject);
		items.mPopup_RankAndStage = stagePopup;
		// The buy-item popup sits under root, outside the stage popup.
		items.mWorldMap_Popup_BuyItem = Popup<WorldMap_Popup_BuyItem>("WorldMap_Popup_BuyItem", root);
		// One boosts manager is shared by the stage popup and the map.
		PP_BoostsBuyManager boosts = stagePopup.mPP_BoostsBuyManager = map.mPP_BoostsBuyManager = Add<PP_BoostsBuyManager>("Boosts", main);
		// Boost purchases use the map's own coin box.
		boosts.mPP_UI_Coin = map.mPP_UI_Coin;
		boosts.Lock01 = Obj("Lock01", boosts.gameObject);
		boosts.Lock02 = Obj("Lock02", boosts.gameObject);
		boosts.Lock03 = Obj("Lock03", boosts.gameObject);
		boosts.Lock04 = Obj("Lock04", boosts.gameObject);
		boosts.Label_ItemPrice01 = Label("Label_ItemPrice01", boosts.gameObject);
		boosts.Label_ItemPrice02 = Label("Label_ItemPrice02", boosts.gameObject);
		boosts.Label_ItemPrice03 = Label("Label_ItemPrice03", boosts.gameObject);
		boosts.Label_ItemCount04 = Label("Label_ItemCount04", boosts.gameObject);
		boosts.Label_Add = Label("Label_Add", boosts.gameObject);
		boosts.mPopUp_Coin = coinShop;
		boosts.mPP_Popup_AskBonusMoves = askBonusMoves;
		PP_WorldMap_Panel_TopFriendRankBoard top = stagePopup.mTopFriendRankBoard = Add<PP_WorldMap_Panel_TopFriendRankBoard>("TopFriendRankBoard", main);
		// Both prefab slots live under the inactive prefabs object.
		top.Prefab_Slot_FriendInfo = Add<WorldMap_Slot_FriendInfo>("Prefab_Slot_FriendInfo", prefabs).gameObject;
		top.Prefab_Slot_UserInfo = UserSlot("Prefab_Slot_UserInfo", prefabs).gameObject;
		top.Panel_Scroll = Scroll<tk2dUILayoutContainer>(top.gameObject);
		// A live user slot beside the scroll area, separate from its prefab.
		UserSlot("Slot_UserInfo", top.gameObject);

		PP_BackBTManager back = Add<PP_BackBTManager>("PP_BackBTManager", root);
		back.Popup_BuyCoins = coinShop;
		back.Popup_BuyLives = map.mPopUp_Heart;
		back.Popup_BuyJewels = rubyShop;
		back.mPP_Popup_Setting_Lobby = map.mPP_Popup_Setting_Lobby;
		back.mPP_Popup_RankAndStage = stagePopup;

		// The friend ranking board, and the sliding board with its scroll button.
		PP_WorldMap_Ranking_Board board = map.mPP_WorldMap_Ranking_Board = Add<PP_WorldMap_Ranking_Board>("PP_WorldMap_Ranking_Board", root);
		board.Panel_Scroll = Scroll<tk2dUILayoutContainer>(board.gameObject);
		// Content is the scroll area's content container object.
		board.Content = board.Panel_Scroll.ContentLayoutContainer.gameObject;
		// Both ranking boards copy the one friend-slot prefab.
		board.Prefab_Friend_slot = friendSlot;
		board.Slot_addFriend = Obj("Slot_addFriend", board.gameObject);
		board.RightMask = Obj("RightMask", board.gameObject);
		board.SmallLoader = Obj("SmallLoader", board.gameObject, false);
		WorldMap_Ranking_Board slide = Add<WorldMap_Ranking_Board>("WorldMap_Ranking_Board", root);
		slide.transform.localPosition = new Vector3(-614f, 140f, 3f);
		slide.Panel_Scroll = Scroll<tk2dUILayoutContainerSizer>(slide.gameObject);
		// The cast holds only because this Scroll call was given the sizer type.
		slide.Freind_list = (tk2dUILayoutContainerSizer)slide.Panel_Scroll.ContentLayoutContainer;
		slide.Prefab_Friend_slot = friendSlot;
		WorldMap_btn_scroll scrollButton = Add<WorldMap_btn_scroll>("btn_scroll", slide.gameObject);
		// The button and the board point at each other.
		scrollButton.mWorldMap_Ranking_Board = slide;
		slide.btn_scroll = scrollButton.gameObject;

		// The message, invite, special-offer and version buttons, and the animation keys.
		PP_BT_Message_Count messages = Add<PP_BT_Message_Count>("BT_message", root);
		// BT_message sits on the same object as the count script.
		messages.mBT_message = messages.gameObject.AddComponent<BT_message>();
		messages.mBT_message.Img_New = Obj("Img_New", messages.gameObject);
		// This animator's state is what the example's show command prints for the button.
		messages.Bt_Messgae_Animator = messages.gameObject.AddComponent<Animator>();
		messages.mLabel = Add<tk2dTextMesh>("Label_Count", messages.gameObject);
		Add<WorldMap_Invite_btn>("BT_Invite", root).mPP_Popup_InviteFriends = invite;
		Add<EventButtonBase>("BT_SpecialOffer", root).PopupEventBaseScript = Popup<PopupEventBase>("Popup_SpecialOffer", root);
		Add<AppVersion>("Version", root).VersionText = Label("Label_Version", root);
		AnimationTest animationTest = Add<AnimationTest>("AnimationTest", root);
		// A child named Puddhgn holds the Animator given to the test script.
		animationTest.Puddhgn = Obj("Puddhgn", animationTest.gameObject);
		animationTest.mAnimator = animationTest.Puddhgn.AddComponent<Animator>();
		return root;
	}
}
