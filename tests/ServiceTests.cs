/*
 * Tests the game's analytics queue, its Facebook integration and two helpers against the server
 * the base class runs in-process. Each test builds the world map with StartMap and calls into a
 * manager. Where the work goes through web requests, it advances time with Engine.Frames so they
 * can finish. It then checks PlayerPrefs counters, the analytics log file, StandInServer.Sent,
 * FB.Posts or which popups are active.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class ServiceTests : WorldMapTest {
	/// <summary>
	/// Target for the callbacks that GetFriends and CheckInGamePermision address by object and
	/// method name. permission is typed object, so it stays null until the callback runs, and
	/// Assert.Equal(false, ...) can tell a false answer from no answer.
	/// </summary>
	class Receiver : MonoBehaviour {
		public string friends;
		public object permission;

		void Friends(string answer) { friends = answer; }
		void Permission(bool granted) { permission = granted; }
	}

	[Fact]
	public void AnalyticsLogsAreStoredThenSentToTheServerAndCleared() {
		StartMap();
		DorteRiaAnalytics.Instance.InsertLog_UX_PopUp_Show(DorteRiaAnalytics.EventScene_WorldMap, DorteRiaAnalytics.EventPopUp_BuyCoins);
		// The popup event is counted in PlayerPrefs before anything is sent.
		Assert.Equal(1, PlayerPrefs.GetInt("DorteRiaAnalytics_LogLength"));
		// Empties the file named by ANALYTICS_LOG, so the check below can only match what this
		// SendLogs produces.
		File.WriteAllText(AnalyticsLog, "");
		DorteRiaAnalytics.Instance.SendLogs();
		// Sending runs over frames, so a tenth of a second passes before the file and the counter
		// are read.
		Engine.Frames(0.1f);
		Assert.Contains("\"event_popup\":\"PopUp_BuyCoins\"", File.ReadAllText(AnalyticsLog));
		Assert.Equal(0, PlayerPrefs.GetInt("DorteRiaAnalytics_LogLength"));
	}

	[Fact]
	public void ProtocolsAreLoggedAndLogsStayWhileTheServerIsDown() {
		StartMap();
		PP_Protocol_GameInfo.Request();
		Engine.Frames(0.1f);
		Assert.Equal("WorldMap", Engine.requestedScene);
		// The GameInfo request leaves two queued entries, and the one stored under LogData_1 names
		// the protocol.
		Assert.Equal(2, PlayerPrefs.GetInt("DorteRiaAnalytics_LogLength"));
		Assert.Contains("\"protocol_name\":\"Protocol_GameInfo\"", PlayerPrefs.GetString("DorteRiaAnalytics_LogData_1"));
		// Keeps the base class's redirect and then reroutes the analytics host so that this send
		// cannot reach the server.
		string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "analytics.example=127.0.0.1:9");
		DorteRiaAnalytics.Instance.SendLogs();
		Engine.Frames(0.1f);
		// The redirect is restored before the assertion, so a failing check cannot leave later
		// tests pointed at the rerouted host.
		Environment.SetEnvironmentVariable("WWW_REDIRECT", redirect);
		Assert.Equal(2, PlayerPrefs.GetInt("DorteRiaAnalytics_LogLength"));
	}

	[Fact]
	public void FacebookLoginStartsTheSessionWithoutPublishPermission() {
		StartMap(facebook: true);
		FacebookManager fb = Script<FacebookManager>("FacebookManager");
		Assert.True(fb.isInit && fb.isLogin);
		// Login stores the user id in PP_GamePlayDatas, the token in StaticSet and the display
		// name on the manager.
		Assert.Equal(("100001", "token-100001", "Alex Morgan"), (PP_GamePlayDatas.MyFBID, StaticSet.Access_Token, fb.MyFacebookName));
		Assert.Equal(SyncManager.DefCurrentGameState.Facebook, SyncManager.CurrentGameState);
		Assert.False(StaticSet.GetAllPermissions);
		// Without all permissions the call returns true and activates the permission popup's
		// Switch; after logout it returns false.
		Assert.True(fb.ShowPermissionCheckPopup());
		Assert.True(Shown("Popup_Permission/Switch"));
		fb.CallFBLogout();
		Assert.False(FB.IsLoggedIn || fb.isLogin);
		Assert.Equal(SyncManager.DefCurrentGameState.Guest, SyncManager.CurrentGameState);
		Assert.False(fb.ShowPermissionCheckPopup());
	}

	[Fact]
	public void AppRequestsGoToTheServerAndAnswerTheirPopup() {
		StartMap(facebook: true);
		FacebookManager fb = Script<FacebookManager>("FacebookManager");
		// The popup is opened first so the request can close it: with true it stays shown, with
		// false it is hidden.
		Script<PP_Popup_AskBonusMoves>("PP_Popup_AskBonusMoves").ShowPopup();
		fb.AskAddMove_AppRequest(new[] { "100002", "100003" }, true);
		Engine.Frames(0.1f);
		Assert.Contains("action_booster_send request 100001 -> 100002,100003", StandInServer.Sent);
		Assert.True(Shown("PP_Popup_AskBonusMoves/Switch"));
		fb.AskAddMove_AppRequest(new[] { "100004" }, false);
		Engine.Frames(0.1f);
		Assert.False(Shown("PP_Popup_AskBonusMoves/Switch"));
		Script<PP_Popup_InviteFriends>("Popup_InviteFriends").ShowPopup();
		// A null recipient list still produces an invite to three recipients, as the server record
		// below shows.
		fb.ShowAppRequest_InviteFriends(null, true);
		Engine.Frames(0.1f);
		Assert.Contains("invite 100001 -> 100002,100003,100004", StandInServer.Sent);
		Assert.True(Shown("Popup_InviteFriends/Switch"));
		fb.ShowAppRequest_InviteFriends(new[] { "100005" }, false);
		Engine.Frames(0.1f);
		Assert.False(Shown("Popup_InviteFriends/Switch"));
	}

	[Fact]
	public void ACancelledOrFailedRequestTakesTheOverlayDown() {
		StartMap(facebook: true);
		FacebookManager fb = Script<FacebookManager>("FacebookManager");
		PP_SceneManager sceneManager = Script<PP_SceneManager>("PP_SceneManager");
		// Counting what the server already holds lets the last check prove that neither path below
		// sent anything.
		int sent = StandInServer.Sent.Count;
		sceneManager.ShowLoading(false);
		// An empty recipient list takes the loading overlay down at once, since no frames pass
		// before the check.
		fb.ShowAppRequest_SendAll(new string[0], false);
		Assert.False(Shown("PP_SceneManager/Loading"));
		fb.CallFBLogout();
		sceneManager.ShowLoading(true);
		// After logout the heart request does the same, and nothing reaches the server.
		fb.SendHeartAppRequest(new[] { "100002" }, "FriendItem_100002");
		Assert.False(Shown("PP_SceneManager/Loading"));
		Engine.Frames(0.1f);
		Assert.Equal(sent, StandInServer.Sent.Count);
	}

	[Fact]
	public void FriendsUserInfoPermissionsAndPostsComeFromTheGraph() {
		StartMap(facebook: true);
		FacebookManager fb = Script<FacebookManager>("FacebookManager");
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		fb.GetFriends("100001", "Receiver", "Friends");
		// No frames are advanced, so the answers arrive during the calls themselves.
		Assert.Contains("\"id\":\"100004\"", receiver.friends);
		fb.CheckInGamePermision("Receiver", "Permission");
		Assert.Equal(false, receiver.permission);
		string name = null;
		// The callback gets the rank passed in and the first name: for 100003 that is 4 and Dana.
		fb.GetUserInfo("100003", 4, (rank, firstName) => name = rank + " " + firstName);
		Assert.Equal("4 Dana", name);
		// For 100009 the callback does not run, so name stays "4 Dana". In both cases no callback
		// stays registered.
		fb.GetUserInfo("100009", 1, (rank, firstName) => name = firstName);
		Assert.Equal("4 Dana", name);
		Assert.Empty(fb.callBackResponseStringDelegateList);
		fb.Feed_NewStageOpen();
		fb.OpenGraphPublish("50", "100002");
		// Posts are recorded as the Graph path, a space, then the payload, and both go to the
		// logged-in user's node.
		Assert.Contains(FB.Posts, post => post.StartsWith("/100001/feed ") && post.Contains("New Stage Opened"));
		Assert.Contains(FB.Posts, post => post.StartsWith("/100001/playpudding:earn ") && post.Contains("reward=50"));
	}

	[Fact]
	public void EasySerializerSavesAndLoadsAndAMissingFileGivesNull() {
		string file = Path.GetTempFileName();
		EasySerializer.SerializeObjectToFile(new ExampleObjectSerializableAttribute { m_text_1 = "a", m_text_2 = "b", m_text_3 = "c" }, file);
		var loaded = (ExampleObjectSerializableAttribute)EasySerializer.DeserializeObjectFromFile(file);
		// m_text_3 comes back null, so this round trip does not keep that field.
		Assert.Equal(("a", "b", (string)null), (loaded.m_text_1, loaded.m_text_2, loaded.m_text_3));
		File.Delete(file);
		// A deleted file gives null instead of an exception.
		Assert.Null(EasySerializer.DeserializeObjectFromFile(file));
	}

	[Fact]
	public void GZipDecompressionReadsALongTextToItsEnd() {
		// Eighteen repeats make the text long, so a reader that stopped before the end of the
		// stream would return it cut short.
		string text = string.Concat(Enumerable.Repeat("{\"event_type\":\"Button_Click\"},", 18));
		MemoryStream packed = new MemoryStream();
		// Disposing the GZipStream before ToArray flushes the gzip trailer into packed.
		using(GZipStream zip = new GZipStream(packed, CompressionMode.Compress)) {
			zip.Write(Encoding.ASCII.GetBytes(text));
		}
		// Each byte becomes one char, with code points 0 to 255, because GZipDeCompressStr takes
		// the packed data as a string.
		Assert.Equal(text, DorteRiaAnalytics.GZipDeCompressStr(new string(packed.ToArray().Select(b => (char)b).ToArray())));
	}
}
