using System.Reflection;
using UnityEngine;
using Xunit;

public class FriendTests : WorldMapTest {
	[Fact]
	public void CollectingAFriendsBonusAddsTheRewardAndSendsAHeart() {
		StartMap(facebook: true);
		Assert.True(Shown("FriendItem_100003/IMG_sendCoin"));
		Script<WorldMap_Friend_slot>("FriendItem_100003").Click_CollectCoin();
		Engine.Frames(0.2f);
		// 1,200 before collecting plus 50 from the bonus.
		Assert.Equal("1,250", Text("Label_Coin"));
		Assert.Equal("-1", PP_GamePlayDatas.GAMEINFOs.FRIENDSINFO.FRIENDSs[0].waiting);
		Assert.False(Shown("FriendItem_100003/IMG_sendCoin"));
		Assert.Contains("action_item_send normal 100001 -> 100003", StandInServer.Sent);
		Assert.True(Shown("FriendItem_100003/IMG_sendLife/Img_LifeCheck"));
		Assert.False(Shown("PP_SceneManager/Loading"));
	}

	[Fact]
	public void ALostConnectionShowsItsPopupAndTakesTheOverlayDown() {
		StartMap(facebook: true);
		// Nothing answers at this address, so the request fails. StartMap restores the server URL
		// for later tests.
		StaticSet.SERVER_URL = "http://127.0.0.1:9/";
		Script<WorldMap_Friend_slot>("FriendItem_100003").Click_CollectCoin();
		// The overlay is checked before any frame runs, so it must come up when the click happens.
		Assert.True(Shown("PP_SceneManager/Loading"));
		Engine.Frames(0.1f);
		Assert.True(Shown("Popup_ConnectionLost"));
		Assert.False(Shown("PP_SceneManager/Loading"));
		Assert.Equal("1,200", Text("Label_Coin"));
	}

	[Fact]
	public void AHeartGoesOnceADayAndAnAIFriendGetsAnInvite() {
		// The heart to 100002 is recorded as already sent before the first frame, so the row
		// starts in its checked state.
		StartMap(facebook: true, data: info => PP_PreferenceManager.SetSendHeart("100002"));
		Assert.True(Shown("FriendItem_100002/IMG_sendLife/Img_LifeCheck"));
		Assert.False(Shown("FriendItem_100002/IMG_sendLife/BT_Life"));
		int sent = StandInServer.Sent.Count;
		Script<WorldMap_Friend_slot>("FriendItem_100002").SendHeart();
		Engine.Frames(0.1f);
		// An unchanged count shows that the second heart sent no request.
		Assert.Equal(sent, StandInServer.Sent.Count);
		Assert.False(Shown("PP_SceneManager/Loading"));
		Script<WorldMap_Friend_slot>("FriendItem_AI_1").SendHeart();
		Assert.True(Shown("Popup_InviteFriends/Switch"));
	}

	[Fact]
	public void LongNamesAreCutAndThePictureReplacesTheFace() {
		StartMap(facebook: true);
		// "Christopher" is cut to six letters and a dot, while four-letter "Dana" is kept whole.
		Assert.Equal("Christ.", Text("FriendItem_100002/Label_Name"));
		Assert.Equal("Dana", Text("FriendItem_100003/Label_Name"));
		Assert.Equal("frame_user", Script<tk2dSlicedSprite>("FriendItem_100001/Frame").spriteName);
		Assert.False(Shown("FriendItem_100001/IMG_sendLife"));
		Assert.False(Shown("FriendItem_100002/Friend_face"));
		// The 1-pixel-wide texture is the downloaded picture, not the default face.
		Assert.Equal(1, Script<tk2dSprite>("FriendItem_100002/Img_MyFace").Collection.texture.width);
	}

	[Fact]
	public void ARankingRowNamesItsFriendFromFacebookAndItsHeartRebuildsTheBoard() {
		StartMap(facebook: true);
		PP_WorldMap_Ranking_Board board = Script<PP_WorldMap_Ranking_Board>("PP_WorldMap_Ranking_Board");
		// The row is built from the board's prefab, outside the board's content.
		GameObject row = (GameObject)Object.Instantiate(board.Prefab_Friend_slot);
		row.GetComponent<WorldMap_Friend_slot>().SetDatas(new PP_RANK { uid = "100002", best_score = "4200" }, 2);
		Assert.Equal("RankItem_100002", row.name);
		Assert.Equal("Christ.", Child(row, "Label_Name").GetComponent<EasyFontTextMesh>().Text);
		Assert.Equal("Christopher", PP_PreferenceManager.GetFacebookName("100002"));
		Assert.Equal("4200", Child(row, "Label_FriendScore").GetComponent<EasyFontTextMesh>().Text);
		// The first row is kept so its destruction can be checked after the rebuild.
		GameObject firstRow = Go("PP_WorldMap_Ranking_Board/Panel_Scroll/Content").transform.GetChild(0).gameObject;
		row.GetComponent<WorldMap_Friend_slot>().CompleteFacebook();
		Engine.Frames(1f);
		// Unity's == treats a destroyed object as null, but Assert.Null would see a live reference
		// and fail.
		Assert.True(firstRow == null);
		Assert.Equal(5, Go("PP_WorldMap_Ranking_Board/Panel_Scroll/Content").transform.childCount);
		Assert.True(PP_PreferenceManager.CheckSendHeart("100002"));

		row.GetComponent<WorldMap_Friend_slot>().SetDatasFromFBID("AI_2", 3);
		Assert.Equal("Andrew", Child(row, "Label_Name").GetComponent<EasyFontTextMesh>().Text);
		Assert.Equal("dummyFriend002", Child(row, "Friend_face").GetComponent<tk2dSprite>().spriteName);
	}

	[Fact]
	public void TheUserInfoRowShowsRankScoreNameAndItsDecodedPicture() {
		StartMap(facebook: true);
		Script<PP_Stage_X>("Stage_12").Click_Stage();
		WorldMap_Slot_UserInfo slot = Script<WorldMap_Slot_UserInfo>("Slot_UserInfo");
		slot.SetDatas("2", "1500", "100002");
		Engine.Frames(0.1f);
		Assert.Equal("2", Script<tk2dTextMesh>("Slot_UserInfo/txt_ranking").text);
		Assert.Equal("1500", Text("Slot_UserInfo/txt_score"));
		Assert.Equal("Christopher", Text("Slot_UserInfo/txt_name"));
		Texture2D face = Script<tk2dSprite>("Slot_UserInfo/Img_MyFace").Collection.texture;
		Assert.Equal(1, face.width);
		Assert.False(face.isReadable);
		// A 1×2 GIF, red above blue: a texture's pixels start at the bottom row.
		byte[] gif = System.Convert.FromHexString("47494638396101000200800000FF00000000FF2C0000000001000200000202440A003B");
		// GetGIF is private, so it is called through reflection.
		Texture2D decoded = (Texture2D)typeof(WorldMap_Slot_UserInfo).GetMethod("GetGIF", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(slot, new object[] { gif });
		Color32[] pixels = (Color32[])typeof(Texture2D).GetField("pixels", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(decoded);
		// pixels[0] is the bottom pixel, which is blue: r 0, b 255.
		Assert.Equal((0, 255), (pixels[0].r, pixels[0].b));
		Assert.False(Shown("Slot_UserInfo/bg_friendFace"));
		slot.SendHeart();
		Assert.True(Shown("Slot_UserInfo/Icn_check") && !Shown("Slot_UserInfo/Icn_plus"));
		Assert.True(PP_PreferenceManager.CheckSendHeart("100002"));
	}
}
