using UnityEngine;
using Xunit;

public class ButtonTests : WorldMapTest {
	[Fact]
	public void HomeCentresTheMapOnThePlayersStage() {
		StartMap();
		Script<PP_WorldMap_BT_Home>("BT_Home").Click_Button();
		Assert.Equal(new Vector3(0f, 0f, 0f), Go("Stage_12").transform.position);
		Assert.Contains("ButtonClick", Engine.played);
		Assert.Contains("Button_Home", PlayerPrefs.GetString("DorteRiaAnalytics_LogData_0"));
	}

	[Fact]
	public void InviteOpensTheInvitePopup() {
		StartMap();
		Script<WorldMap_Invite_btn>("BT_Invite").ClickButton();
		Assert.True(Shown("Popup_InviteFriends/Switch"));
	}

	[Fact]
	public void TheSpecialOfferButtonOpensItsPopup() {
		StartMap(data: info => info.game_level = "25");
		Script<EventButtonBase>("BT_SpecialOffer").ClickButton();
		Assert.True(Shown("Popup_SpecialOffer/Switch"));
	}

	/// <summary>
	/// The button needs level 25 or more and an end date still ahead; level 24 or a past date each
	/// hide it.
	/// </summary>
	[Theory]
	[InlineData("24", "2099-12-31 23:59:59", false)]
	[InlineData("25", "2099-12-31 23:59:59", true)]
	[InlineData("25", "2020-06-01 00:00:00", false)]
	public void TheSpecialOfferShowsFromLevel25WhileItRuns(string level, string endDate, bool shown) {
		StartMap(data: info => { info.game_level = level; info.SPECIAL_OFFER.end_date = endDate; });
		Assert.Equal(shown, Shown("BT_SpecialOffer"));
	}

	[Fact]
	public void TheVersionLabelShowsTheAppVersion() {
		StartMap();
		Assert.Equal("v 1.0.0.0", Text("Label_Version"));
	}

	[Fact]
	public void AnimationKeysPlayHideAndShow() {
		StartMap();
		Animator animator = Script<Animator>("Puddhgn");
		Assert.Equal("ToIdle", animator.state);
		Engine.Key(KeyCode.S);
		Assert.Equal("Ink_Left", animator.state);
		Engine.Key(KeyCode.Q);
		Assert.False(Shown("Puddhgn"));
		Engine.Key(KeyCode.W);
		Assert.True(Shown("Puddhgn"));
	}
}
