using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MapTests : WorldMapTest {
	string[] Rows(string content, string label) {
		Transform t = Go(content).transform;
		// Each entry reads "<object name> <label text>", so the asserts check both the order and
		// the shown rank.
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name + " " + Child(t.GetChild(i).gameObject, label).GetComponent<EasyFontTextMesh>().Text).ToArray();
	}

	[Fact]
	public void WorldMapStartsForAFacebookPlayer() {
		StartMap(facebook: true);
		Assert.Equal("1,200", Text("Label_Coin"));
		Assert.Equal("35", Text("Label_Ruby"));
		Assert.True(Shown("BT_MagicSpin") && Shown("BT_MagicSpin1") && Shown("BT_DailyBonus"));
		Assert.False(Shown("Slot_ConnectFacebook_A"));
		Assert.Equal(12, PP_GamePlayDatas.GameStageNum);
		// The player is at stage 12, so the start marker sits on it.
		Assert.Equal(Go("Stage_12").transform.position, Go("StartPoint").transform.position);
		Assert.False(Shown("Stage_12/Lock"));
		Assert.True(Shown("Stage_13/Lock"));
		Assert.False(Shown("Keybox_1"));
		Assert.True(Shown("Keybox_2"));
		Assert.True(Shown("ZoneLock_3") && !Shown("ZoneLock_2"));
		Assert.Null(Engine.requestedScene);
	}

	[Fact]
	public void AGuestGetsNoSpinNorBonusNorRankingBoard() {
		StartMap();
		Assert.False(Shown("BT_MagicSpin") || Shown("BT_MagicSpin1") || Shown("BT_DailyBonus"));
		Assert.False(Shown("PP_WorldMap_Ranking_Board"));
		Assert.True(Shown("Slot_ConnectFacebook_A") && Shown("Slot_ConnectFacebook_B"));
	}

	[Fact]
	public void ANewPlayerIsSentIntoStageOne() {
		StartMap(data: info => info.game_level = "1");
		Assert.Equal("GamePlay", Engine.requestedScene);
		Assert.Equal(1, PP_GamePlayDatas.GameStageNum);
		Assert.True(Shown("PP_SceneManager/Loading"));
	}

	[Fact]
	public void NotificationsAreResetOnceARunAndThePrivacyPopupUntilAgreed() {
		// mNotiReset is static and outlives a single map. It is cleared so this test sees a
		// first-run reset whatever test ran before it.
		typeof(PP_WorldMap).GetField("mNotiReset", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Engine.scheduledNotifications = 2;
		StartMap();
		Assert.Equal(0, Engine.scheduledNotifications);
		Assert.True(Shown("PopupDorteriaGDPR/Switch"));
		Script<Dorteria.GDPR.PopupDorteriaGDPR>("PopupDorteriaGDPR").Click_OK();
		Dorteria.GDPR.PopupDorteriaGDPR.Instance.ShowPrivacyPolicyPopup();
		Assert.False(Shown("PopupDorteriaGDPR/Switch"));
		Engine.scheduledNotifications = 2;
		StartMap();
		// The second start in the same run leaves the notifications alone because the flag is now
		// set.
		Assert.Equal(2, Engine.scheduledNotifications);
	}

	[Fact]
	public void RotatingToLandscapeLaysTheMapOut() {
		StartMap(facebook: true);
		Engine.SetScreen(ScreenOrientation.LandscapeLeft, 960, 640);
		Engine.Frame();
		Assert.Equal(new Vector3(0.82f, 0.82f, 1f), Go("Popup_InviteFriends").transform.localScale);
		Assert.Equal(new Vector3(0.82f, 0.82f, 1f), Go("PopupLoginFacebook").transform.localScale);
		Assert.Equal(new Vector3(0.8f, 0.8f, 1f), Go("Stage_1").transform.localScale);
		Assert.Equal(new Vector3(0.8f, 0.8f, 1f), Go("Bottom_Friend").transform.localScale);
		Assert.Equal(new Vector3(0f, 30f, 0f), Go("Popup_RankAndStage_Main").transform.localPosition);
		// The small loader covers the relayout. After the switch back to portrait it is still up
		// at 0.4 s and gone by 0.6 s.
		Assert.True(Shown("SmallLoader"));
		Engine.Frames(0.4f);
		Engine.SetScreen(ScreenOrientation.Portrait, 640, 960);
		Engine.Frames(0.4f);
		Assert.True(Shown("SmallLoader"));
		Engine.Frames(0.2f);
		Assert.False(Shown("SmallLoader"));
		Assert.Equal(new Vector3(1f, 1f, 1f), Go("Popup_InviteFriends").transform.localScale);
		Assert.Equal(-310f, Go("PP_WorldMap_Ranking_Board/Panel_Scroll").transform.localPosition.x);
		Assert.Equal(390f, Script<tk2dUIScrollableArea>("PP_WorldMap_Ranking_Board/Panel_Scroll").VisibleAreaLength);
	}

	[Fact]
	public void AMapStartedInLandscapeIsLaidOutForIt() {
		StartMap(landscape: true);
		Assert.Equal(new Vector3(0.82f, 0.82f, 1f), Go("PP_Popup_AskBonusMoves").transform.localScale);
		Assert.Equal(-230f, Go("BT_Halloween").transform.localPosition.y);
	}

	[Fact]
	public void BuyingABoostTakesItsPriceAndClosingThePopupRefundsIt() {
		StartMap(facebook: true);
		Script<PP_Stage_X>("Stage_12").Click_Stage();
		Script<PP_BoostsBuyManager>("Boosts").Click_Item1_MagicPudding();
		// 1,200 − 999 = 201.
		Assert.Equal("201", Text("Label_Coin"));
		Assert.True(Shown("Lock01") && PP_GamePlayDatas.Is_Item_MaggicPudding);
		Script<PP_Popup_RankAndStage>("Popup_RankAndStage").ReturnWorldMap();
		// Closing the popup refunds the full price, while Item_1_OnOff stays 1.
		Assert.Equal("1,200", Text("Label_Coin"));
		Assert.False(Shown("Popup_RankAndStage/Switch") || PP_GamePlayDatas.Is_Item_MaggicPudding);
		Assert.Equal(1, PlayerPrefs.GetInt("Item_1_OnOff"));
	}

	[Theory]
	[InlineData(true, "3", "12", "499", "750", "1,000")]
	[InlineData(true, "3", "600", "799", "1,200", "1,600")]
	[InlineData(true, "0", "12", "999", "1,500", "2,000")]
	[InlineData(false, "3", "12", "999", "1,500", "2,000")]
	public void BoostPricesTakeTheEventDiscountForFacebookPlayers(bool facebook, string eventLeft, string level, string price1, string price2, string price3) {
		StartMap(facebook, data: info => { info.xmas_event_left_time = eventLeft; info.game_level = level; });
		Script<PP_BoostsBuyManager>("Boosts").SetItemView();
		Assert.Equal(new[] { price1, price2, price3 }, new[] { Text("Label_ItemPrice01"), Text("Label_ItemPrice02"), Text("Label_ItemPrice03") });
	}

	[Fact]
	public void TooFewCoinsOpenTheCoinShop() {
		// The coins are given as "1000" with no separator. The raw value stays unchanged, which
		// shows nothing was charged.
		StartMap(data: info => info.coin = "1000");
		Script<PP_Stage_X>("Stage_12").Click_Stage();
		Script<PP_BoostsBuyManager>("Boosts").Click_Item2_ExtraMoves();
		Assert.True(Shown("PopUp_Coin/Switch"));
		Assert.False(Shown("Lock02"));
		Assert.Equal("1000", PP_GamePlayDatas.GAMEINFOs.coin);
	}

	[Fact]
	public void BonusMovesAreTakenFromTheCountOrAskedForOrNeedALogin() {
		StartMap(facebook: true);
		PP_BoostsBuyManager boosts = Script<PP_BoostsBuyManager>("Boosts");
		boosts.SetItemView();
		boosts.Click_Item4_BonusMoves();
		Assert.True(Shown("Lock04") && PP_GamePlayDatas.Is_Item_BonusMoves);
		// The count goes from 2 to 1 when the item is taken and back to 2 when it is dropped.
		Assert.Equal("1", Text("Boosts/Label_ItemCount04"));
		boosts.Click_Item4_BonusMoves();
		Assert.False(Shown("Lock04") || PP_GamePlayDatas.Is_Item_BonusMoves);
		Assert.Equal("2", Text("Boosts/Label_ItemCount04"));
		// Index 3 is item 4, the bonus moves.
		PP_GamePlayDatas.GAMEINFOs.ITEMINFO.ITEMs[3].leftCount = "0";
		boosts.SetItemView();
		Assert.Equal("ADD", Text("Boosts/Label_Add"));
		boosts.Click_Item4_BonusMoves();
		Assert.True(Shown("PP_Popup_AskBonusMoves/Switch"));

		// A guest with no bonus moves gets the Facebook login instead of the ask popup.
		StartMap(data: info => info.ITEMINFO.ITEMs[3].leftCount = "0");
		Script<PP_BoostsBuyManager>("Boosts").SetItemView();
		Script<PP_BoostsBuyManager>("Boosts").Click_Item4_BonusMoves();
		Assert.False(Shown("PP_Popup_AskBonusMoves/Switch"));
		Script<PopupLoginFacebook>("PopupLoginFacebook").Click_OK();
		Assert.Equal(SyncManager.DefCurrentGameState.Facebook, SyncManager.CurrentGameState);
		Assert.False(Shown("PopupLoginFacebook/Switch"));
	}

	[Fact]
	public void TheStageFourTutorialRunsFromThePopupToTheBoost() {
		StartMap(data: info => info.game_level = "4");
		Script<PP_Stage_X>("Stage_4").Click_Stage();
		Assert.Equal(TutorialChecker.DefTutorialState.Tutorial004_1, TutorialChecker.CurrentTutorialState);
		Assert.True(Shown("Tutorial_Hint"));
		Script<PP_Popup_RankAndStage>("Popup_RankAndStage").ReturnWorldMap();
		Script<PP_Stage_X>("Stage_4").Click_Stage();
		Assert.True(Shown("Tutorial_Hint"));
		Script<PP_BoostsBuyManager>("Boosts").Click_Item1_MagicPudding();
		Assert.Equal(TutorialChecker.DefTutorialState.None, TutorialChecker.CurrentTutorialState);
		// Finishing the stage-4 tutorial records it as played, so reopening the stage shows no
		// hint.
		Assert.Equal(1, TutorialChecker.GetPlayTutorial(4));
		Assert.False(Shown("Tutorial_Hint"));
	}

	[Fact]
	public void TheStagePopupShowsTheItemsUnlockedBeforeTheStage() {
		StartMap();
		Script<PP_Stage_X>("Stage_12").Click_Stage();
		Assert.Equal(new Vector3(-148f, -180f, -2f), Go("BT_Item_1_Ladle").transform.localPosition);
		Assert.Equal(-49.5f, Go("BT_Item_2_Champagne").transform.localPosition.x);
		Assert.Equal(49.5f, Go("BT_Item_3_ColorPot").transform.localPosition.x);
		Assert.False(Shown("BT_Item_4_Whisk"));
		Script<PP_WorldMap_Popup_RankAndStage_Items>("Items").BuyItem_Laddle();
		Assert.False(Shown("Popup_RankAndStage/Switch"));
		Assert.True(Shown("WorldMap_Popup_BuyItem/Switch"));
		Assert.Equal(WorldMap_Popup_BuyItem.ItemType.Item_1_Ladle, Script<WorldMap_Popup_BuyItem>("WorldMap_Popup_BuyItem").mItemType);
	}

	[Fact]
	public void AnItemShowsOnlyAboveItsUnlockLevelAndLockedStagesDoNotOpen() {
		StartMap(data: info => info.game_level = "20");
		// At level 20 the whisk, item 4, joins the row at x 148.
		Script<PP_Stage_X>("Stage_16").Click_Stage();
		Assert.Equal(148f, Go("BT_Item_4_Whisk").transform.localPosition.x);
		// Stage 3 comes before every item's unlock, and stage 4 shows the ladle without the
		// tutorial hint.
		Script<PP_Stage_X>("Stage_3").Click_Stage();
		Assert.False(Shown("BT_Item_1_Ladle") || Shown("BT_Item_4_Whisk"));
		Script<PP_Stage_X>("Stage_4").Click_Stage();
		Assert.True(Shown("BT_Item_1_Ladle"));
		Assert.False(Shown("Tutorial_Hint"));
		Engine.Key(KeyCode.Escape);
		Assert.False(Shown("Popup_RankAndStage/Switch"));
		// With level 15, stage 16 is locked and clicking it opens nothing.
		PP_GamePlayDatas.GAMEINFOs.game_level = "15";
		Script<PP_Stage_X>("Stage_16").Click_Stage();
		Assert.False(Shown("Popup_RankAndStage/Switch"));
	}

	[Fact]
	public void TheFriendRankingBoardListsEachFriendWithItsRank() {
		StartMap(facebook: true);
		Assert.Equal(new[] { "FriendItem_100003 1", "FriendItem_100001 2", "FriendItem_100002 3", "FriendItem_100004 4", "FriendItem_AI_1 5" },
			Rows("PP_WorldMap_Ranking_Board/Panel_Scroll/Content", "Label_Ranking_no"));
		Script<PP_WorldMap_Ranking_Board>("PP_WorldMap_Ranking_Board").ResetFriend();
		Engine.Frames(1f);
		Assert.Equal(5, Go("PP_WorldMap_Ranking_Board/Panel_Scroll/Content").transform.childCount);
		Assert.Equal(5, Script<tk2dUIScrollableArea>("PP_WorldMap_Ranking_Board/Panel_Scroll").ContentLayoutContainer.ItemCount);
	}

	[Fact]
	public void BothBoardsRankALowerLevelOrFewerStarsBelowAndKeepTies() {
		// Tied rows share a rank, and the next rank skips past them: 2, 2, 4.
		StartMap(facebook: true, data: info => info.FRIENDSINFO.FRIENDSs = new[] {
			Friend("A", "Ann", "10", "5"), Friend("B", "Ben", "8", "5"), Friend("C", "Cy", "9", "5"), Friend("D", "Di", "9", "2") });
		string[] ranks = { "FriendItem_A 1", "FriendItem_B 2", "FriendItem_C 2", "FriendItem_D 4" };
		Assert.Equal(ranks, Rows("PP_WorldMap_Ranking_Board/Panel_Scroll/Content", "Label_Ranking_no"));
		// The sliding board must rank exactly like the friend board.
		Assert.Equal(ranks, Rows("WorldMap_Ranking_Board/Panel_Scroll/Content", "Label_Ranking_no"));
	}

	[Fact]
	public void TheSlidingBoardOpensAndClosesWithAnEasedSlide() {
		StartMap();
		WorldMap_Ranking_Board board = Script<WorldMap_Ranking_Board>("WorldMap_Ranking_Board");
		board.ScrollOpenClose();
		// After 0.75 s the board has fully opened, and the button is turned 180° to point back.
		Engine.Frames(0.75f);
		Assert.Equal(new Vector3(-195f, 140f, 3f), board.transform.localPosition);
		Assert.Equal(new Vector3(0f, 180f, 0f), Go("btn_scroll").transform.eulerAngles);
		board.ScrollOpenClose();
		// Closing takes the board back to x −614 and turns the button back.
		Engine.Frames(0.8f);
		Assert.Equal(-614f, board.transform.localPosition.x);
		Assert.Equal(new Vector3(0f, 0f, 0f), Go("btn_scroll").transform.eulerAngles);
	}

	[Fact]
	public void TheMessageButtonCountsTheMessages() {
		StartMap();
		Assert.Equal("3", Script<tk2dTextMesh>("Label_Count").text);
		Assert.True(Shown("Img_New"));
		Assert.True(Script<Animator>("BT_message").enabled);
		// With messages waiting the button plays "PangPang"; with none it is disabled and stays
		// "Idle".
		Assert.Equal("PangPang", Script<Animator>("BT_message").state);
	}

	[Fact]
	public void WithNoMessagesTheButtonRests() {
		// A null message list is counted as zero.
		StartMap(data: info => info.MESSAGEINFO.MESSAGEs = null);
		Assert.Equal("0", Script<tk2dTextMesh>("Label_Count").text);
		Assert.False(Shown("Img_New") || Script<Animator>("BT_message").enabled);
		Assert.Equal("Idle", Script<Animator>("BT_message").state);
	}

	[Fact]
	public void TheBackKeyClosesOnePopupAPressThenTogglesQuit() {
		StartMap();
		Script<PopUp_Coin>("PopUp_Coin").ShowPopUp();
		Script<PopUp_Heart>("PopUp_Heart").ShowPopup();
		Script<PopUp_Ruby>("PopUp_Ruby").ShowPopup();
		Script<PP_Stage_X>("Stage_12").Click_Stage();
		// Each press closes one popup, in the order they were opened, not the reverse.
		string[] order = { "PopUp_Coin/Switch", "PopUp_Heart/Switch", "PopUp_Ruby/Switch", "Popup_RankAndStage/Switch" };
		for(int i = 0; i < order.Length; i++) {
			Engine.Key(KeyCode.Escape);
			Assert.False(Shown(order[i]));
			Assert.True(i + 1 == order.Length || Shown(order[i + 1]));
		}
		// With nothing left open, Escape opens the quit popup, and pressing it again closes that
		// popup.
		Engine.Key(KeyCode.Escape);
		Assert.True(Shown("Popup_QuitGame/Switch"));
		Script<Popup_QuitGame>("Popup_QuitGame").Click_Quit();
		Assert.True(Engine.quitRequested);
		Engine.Key(KeyCode.Escape);
		Assert.False(Shown("Popup_QuitGame/Switch"));
	}

	[Fact]
	public void TheBackKeyDoesNothingDuringASpinOrATutorial() {
		StartMap();
		Script<PopUp_Coin>("PopUp_Coin").ShowPopUp();
		// The spin state is static, so it is set back to Idle before the next check.
		Popup_MagicSpin.FSMState = Popup_MagicSpin.FSMStateType.Spin;
		Engine.Key(KeyCode.Escape);
		Popup_MagicSpin.FSMState = Popup_MagicSpin.FSMStateType.Idle;
		TutorialChecker.CurrentTutorialState = TutorialChecker.DefTutorialState.Tutorial013_1;
		Engine.Key(KeyCode.Escape);
		Assert.True(Shown("PopUp_Coin/Switch"));
	}
}
