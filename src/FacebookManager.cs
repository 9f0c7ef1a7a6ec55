/*
 * Wraps the Facebook Unity SDK for the game: startup, login and a permission check, friend
 * requests that send lives, keys, boosters or invites, Graph lookups of names and friends, and
 * feed posts. Each request method stores its context in a field, such as a "not yet" flag or a
 * target object name, then hands a callback to FB.AppRequest or FB.API. The request callbacks
 * force-hide the loading indicator on failure; on success they pass the raw result to a
 * game-server protocol request, with a tag that picks the follow-up screen. Login goes through
 * CallFBInit when the SDK is not yet initialized, and both paths end in CheckPermissions, which
 * records the user id and token, fetches the display name, switches SyncManager to Facebook mode
 * and notifies the Loader. Each context field holds one value, so a second request of the same
 * kind made before the first callback arrives replaces the first request's context.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
public class FacebookManager : MonoBehaviour {

	/// <summary>
	/// Set from FB.IsLoggedIn when initialization finishes and again after a login attempt;
	/// CallFBLogout clears it.
	/// </summary>
	[HideInInspector] public bool					isLogin			= false;

	/// <summary>
	/// Keyed by Facebook id, this holds the rank and callback of each GetUserInfo lookup still
	/// waiting for its answer. GetUserInfo needs it to be non-null, so either Start has run first
	/// or it was assigned in advance.
	/// </summary>
	public Dictionary<string, Data_StageRankDelegate> callBackResponseStringDelegateList;
	/// <summary>
	/// Filled by SetMyName, either from the stored preference or from the Graph reply. The feed
	/// texts read whatever value it holds at that moment.
	/// </summary>
	public string					MyFacebookName;
	/// <summary>
	/// Switched to Facebook mode once the permission check succeeds, and back to guest mode on
	/// logout, so it must be assigned before either of those runs.
	/// </summary>
	public SyncManager				mSyncManager;

	private Texture2D							lastResponseTexture;
	[HideInInspector] public string				ApiQuery		= string.Empty;

#region Facebook Permission Check
	/// <summary>
	/// GetFriends saves the target object and method here so that GetFriendsCallback can deliver
	/// the friends JSON to them with SendMessage.
	/// </summary>
	private string							GetFriends_GoName		= string.Empty;
	private string							GetFriends_methodName	= string.Empty;
	/// <summary>
	/// SendHeartAppRequest saves this name, and its callback adds it to the server tag.
	/// </summary>
	private string							SendHeartAppRequest_GoName = string.Empty;
	/// <summary>
	/// Only OnInitComplete sets this to true. While it is true, CallFBInit skips FB.Init.
	/// </summary>
	public bool								isInit			= false;
	/// <summary>
	/// The callback gets back the rank the caller supplied and, on success, the user's first name.
	/// </summary>
	public delegate void ResponseStringDelegate(int rank, string data);

	/// <summary>
	/// Each flag is set by its request method and read by the matching callback, where true picks
	/// the "OneMore" or "More" tag and false picks the plain one.
	/// </summary>
	bool									ShowAppRequest_InviteFriends_NotYet = false;
	bool									AskAddMove_AppRequest_NotYet = false;
	bool									RequestHeartAppRequest_NotYet = false;
	bool									AppRequest_Popup_AskKeys_NotYet = false;
	bool									ShowAppRequest_SendAll_NotYet = false;

	/// <summary>
	/// Holds one pending action: a later CallFBInit replaces it, and OnInitComplete runs it once
	/// and then clears it.
	/// </summary>
	UnityEngine.Events.UnityAction			initEndAction;

	/// <summary>
	/// A stored name of "-1" means none is cached, so the name is fetched from the Graph endpoint
	/// for that id. Otherwise the cached name is used right away, with no request.
	/// </summary>
	void SetMyName(string uid)
	{
		string facebookName = PP_PreferenceManager.GetFacebookName(uid);
		if (facebookName.Equals("-1")) {
			FB.API("/"+uid, HttpMethod.GET, SetMyNameCallBack);
		} else {
			MyFacebookName = facebookName;
		}
	}

	/// <summary>
	/// On success the top-level "name" field of the reply becomes MyFacebookName. A null result or
	/// an error only force-hides the loading indicator.
	/// </summary>
	public void SetMyNameCallBack(IGraphResult result){
		if(result!=null && result.Error==null){
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			string name = dict["name"] as string;
			MyFacebookName = name;
		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}
	
	public void Start()
	{
		if(callBackResponseStringDelegateList == null) {
			callBackResponseStringDelegateList = new Dictionary<string, Data_StageRankDelegate>();
		}
	}

	/// <summary>
	/// The action is stored even when FB.Init is skipped. In that case it waits for a later
	/// OnInitComplete, which is why CallFBLogin checks isInit itself before choosing a path.
	/// </summary>
	public void CallFBInit(UnityEngine.Events.UnityAction action=null)
	{ 
		initEndAction = action;
		if(!isInit){
			FB.Init(OnInitComplete, OnHideUnity);
		}
	}
	
	/// <summary>
	/// Runs once FB.Init finishes; it marks the SDK ready and copies the SDK's login state.
	/// </summary>
	private void OnInitComplete()
	{
		isInit = true;
		isLogin = FB.IsLoggedIn;
		// In the editor, fixed placeholder values replace the user id and the access token.
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
			PP_GamePlayDatas.MyFBID = "YOUR_TEST_FACEBOOK_USER_ID";
			StaticSet.Access_Token = "YOUR_TEST_ACCESS_TOKEN";
		}

		// A user who is already logged in goes on to CheckPermissions, which hides the loading
		// indicator later. Anyone else gets it hidden here.
		if(isLogin)
		{
			print("isInit = " + isInit + " / isLogin = " + isLogin);
			CheckPermissions();
		}
		else
		{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading();
		}

		// The action runs after CheckPermissions has only sent its request, so the permission
		// result is not known yet when it executes.
		if(initEndAction!=null)
		{
			initEndAction.Invoke();
			initEndAction = null;
		}
	}

    /// <summary>
    /// This request has no recipient list, and its callback only reacts to a null result.
    /// </summary>
    public void ShowAppRequest()
    {
        FB.AppRequest("PuddingPop Invite Mobile", null, null, null, null, string.Empty, string.Empty, this.OnAppRequestCallback);
    }

	/// <summary>
	/// Posts an Open Graph action whose "reward" object is a server URL carrying the reward and
	/// target id as query values. The reply is only logged.
	/// </summary>
	public void OpenGraphPublish(string reward, string targetuid)
	{
		var formData = new Dictionary<string, string>();
		formData["reward"] 	= StaticSet.SERVER_URL + "opengraph_dailyroulette.php?reward=" + reward + "&targetuid=" + targetuid;

		FB.API("/me/playpudding:earn", HttpMethod.POST,
			delegate (IGraphResult r) {
				Debug.Log("Result: " + r.RawResult);
			},
			formData
		);
	}

	public void ShowAppRequest_SendAll(string[] friends, bool notYet)
	{
		Debug.Log("ShowAppRequest_SendAll "+friends.Length);
		// The flag is saved before the dialog opens because the callback reads it to choose
		// between the "OneMore" tag and the plain popup tag.
		ShowAppRequest_SendAll_NotYet = notYet;
		FB.AppRequest("Send life! Good Luck :)", friends, null, null, null, string.Empty, string.Empty, this.ShowAppRequest_SendAllCallback);
	}
	
	/// <summary>
	/// This is the pattern every request callback below follows. A null result or an SDK error
	/// hides the loading indicator. So does a reply whose JSON has an error_code, cancelled or
	/// error key: for example, closing the dialog yields {"cancelled":true}, which hides loading
	/// and sends nothing to the server. Only a completed request forwards its raw JSON.
	/// </summary>
	private void ShowAppRequest_SendAllCallback(IAppRequestResult result)
	{	
		if(result != null)
		{
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			if(ShowAppRequest_SendAll_NotYet)
			{
				Protocol_Action_Item_Send.Request("normal",result.RawResult,"PP_Popup_MessageCenter_OneMore");
			}
			else
			{
				Protocol_Action_Item_Send.Request("normal",result.RawResult,"PP_Popup_MessageCenter");
			}
		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}

	/// <summary>
	/// Sends lives to chosen friends; on completion the server request is tagged for the
	/// accept-and-send screen of the message center.
	/// </summary>
	public void ShowAppRequest_SendSpecipic(string[] friends)
	{
		FB.AppRequest("Send life! Good Luck :)", friends, null, null, null, string.Empty, string.Empty, this.ShowAppRequest_SendSpecipicCallback);
	}
	
	private void ShowAppRequest_SendSpecipicCallback(IAppRequestResult result)
	{	
		if(result != null)
		{
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			Protocol_Action_Item_Send.Request("normal",result.RawResult,"PP_Popup_MessageCenter_RecvLife_AcceptSend");
		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}

	/// <summary>
	/// Sends keys; the completed request goes to the key-send protocol with a fixed completion tag.
	/// </summary>
	public void ShowAppRequest_SendKeyForRequest(string[] friends)
	{
		FB.AppRequest("Send Key! Good Luck :)", friends, null, null, null, string.Empty, string.Empty, this.ShowAppRequest_SendKeyForRequestCallback);
	}
	
	private void ShowAppRequest_SendKeyForRequestCallback(IAppRequestResult result)
	{	
		if(result != null)
		{
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			Protocol_Action_Key_Send.Request("normal",result.RawResult,"FacebookSendComplete_ReqKey_Send");

		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}

	/// <summary>
	/// Sends boosters in "normal" mode, tagged as a reply to received boosters.
	/// </summary>
	public void ShowAppRequest_SendBoostForRecv(string[] friends)
	{
		FB.AppRequest("Send Booster! Good Luck :)", friends, null, null, null, string.Empty, string.Empty, this.ShowAppRequest_SendBoostForRecvCallback);
	}
	
	private void ShowAppRequest_SendBoostForRecvCallback(IAppRequestResult result)
	{	
		if(result != null)
		{
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			Protocol_Action_Booster_Send.Request("normal",result.RawResult,"PP_Popup_MessageCenter","FacebookSendComplete_RecvBoost_Send");

		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}

	/// <summary>
	/// Differs from ShowAppRequest_SendBoostForRecv only in the server mode, which is "response"
	/// instead of "normal", and in the completion tag.
	/// </summary>
	public void ShowAppRequest_SendBoostForRequest(string[] friends)
	{
		FB.AppRequest("Send Booster! Good Luck :)", friends, null, null, null, string.Empty, string.Empty, this.ShowAppRequest_SendBoostForRequestCallback);
	}
	
	private void ShowAppRequest_SendBoostForRequestCallback(IAppRequestResult result)
	{	
		if(result != null)
		{
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			Protocol_Action_Booster_Send.Request("response",result.RawResult,"PP_Popup_MessageCenter","FacebookSendComplete_ReqBoost_Send");
		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}

	/// <summary>
	/// Sends lives in "response" mode, tagged for the screen that answers life requests.
	/// </summary>
	public void ShowAppRequest_SendHeartForRequest(string[] friends)
	{
		FB.AppRequest("Send life! Good Luck :)", friends, null, null, null, string.Empty, string.Empty, this.ShowAppRequest_SendHeartForRequestCallback);
	}
	
	private void ShowAppRequest_SendHeartForRequestCallback(IAppRequestResult result)
	{	
		if(result != null)
		{
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			Protocol_Action_Item_Send.Request("response",result.RawResult,"PP_Popup_MessageCenter_ReqLife_Send");

		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}

	/// <summary>
	/// Asks friends for extra moves through the booster protocol in "request" mode; the saved flag
	/// picks the completion tag.
	/// </summary>
	public void AskAddMove_AppRequest(string[] friends, bool notYet)
	{
		Debug.Log("AskAddMove_AppRequest / "+friends.Length);
		AskAddMove_AppRequest_NotYet = notYet;
		FB.AppRequest("Ask Add Move", friends, null, null, null, string.Empty, string.Empty, this.OnAppRequestCallback_AskAddMove);
	}
	
	private void OnAppRequestCallback_AskAddMove(IAppRequestResult result)
	{	
		if(result != null)
		{
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			if(AskAddMove_AppRequest_NotYet)
			{
				Protocol_Action_Booster_Send.Request("request",result.RawResult,"PP_Popup_AskBonusMoves","FacebookSendComplete_OneMore");
			}
			else
			{
				Protocol_Action_Booster_Send.Request("request",result.RawResult,"PP_Popup_AskBonusMoves","FacebookSendComplete");
			}
		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}
	
	/// <summary>
	/// Sends invites; the saved flag chooses "InviteFriends_OneMore" or "InviteFriends" as the tag
	/// for Protocol_Invite.
	/// </summary>
	public void ShowAppRequest_InviteFriends(string[] friends, bool notYet)
	{
		ShowAppRequest_InviteFriends_NotYet = notYet;
        FB.AppRequest("PuddingPop Invite Mobile", friends, null, null, null, string.Empty, string.Empty, this.OnAppRequestCallback_InviteFriends);
    }

	private void OnAppRequestCallback_InviteFriends(IAppRequestResult result)
	{	
		if(result != null)
		{
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			if(ShowAppRequest_InviteFriends_NotYet)
			{
				Protocol_Invite.Request(result.RawResult,"InviteFriends_OneMore");
			}
			else
			{
				Protocol_Invite.Request(result.RawResult,"InviteFriends");
			}
			
		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}

	/// <summary>
	/// The query always targets the current user's friends list. The result is delivered to the
	/// object and method saved here.
	/// </summary>
	public void GetFriends(string uid, string goName, string methodName)
	{
		print("GetFriends()");
		GetFriends_GoName = goName;
		GetFriends_methodName = methodName;
		FB.API("/me/friends", HttpMethod.GET, GetFriendsCallback);
	}
	private void GetFriendsCallback(IGraphResult result)
	{
		if(result!=null){
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			// The target is looked up by name when the reply arrives, so that object has to exist
			// at that moment, not only when GetFriends was called.
			GameObject.Find(GetFriends_GoName).SendMessage(GetFriends_methodName, result.RawResult);
		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}

    /// <summary>
    /// Asks friends for lives with the item protocol in "request" mode; the saved flag selects
    /// "Popup_AskLives_OneMore" or "Popup_AskLives".
    /// </summary>
    public void RequestHeartAppRequest_Popup_AskLives(string[] friends, bool notYet)
    {
		Debug.Log("RequestHeartAppRequest_Popup_AskLives "+friends.Length);
		RequestHeartAppRequest_NotYet = notYet;
        FB.AppRequest("Send life! Good Luck :)", friends, null, null, null, string.Empty, string.Empty, this.OnRequestHeartAppRequest_Popup_AskLivesCallback);
    }

	private void OnRequestHeartAppRequest_Popup_AskLivesCallback(IAppRequestResult result)
	{	
		if(result != null)
		{
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			if(RequestHeartAppRequest_NotYet)
			{
				Protocol_Action_Item_Send.Request("request",result.RawResult,"Popup_AskLives_OneMore");
			}
			else
			{
				Protocol_Action_Item_Send.Request("request",result.RawResult,"Popup_AskLives");
			}
		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}

	/// <summary>
	/// Only one Graph request goes out per id while an answer is pending. For example, a call for
	/// id A with rank 3 stores rank 3 and sends the request. A second call for A with rank 5, made
	/// before the reply, adds itself to the waiting delegate. The one reply then calls the first
	/// callback with 3 and the second with 5.
	/// </summary>
	public void GetUserInfo(string fbID, int rank, ResponseStringDelegate _callBackResponseStringDelegate)
	{
		Data_StageRankDelegate waiting;
		if(callBackResponseStringDelegateList.TryGetValue(fbID, out waiting)) {
			// The answer already asked for serves this caller too, with its own rank.
			ResponseStringDelegate first = waiting.CallBackResponseStringDelegate;
			waiting.CallBackResponseStringDelegate = (firstRank, name) => { first(firstRank, name); _callBackResponseStringDelegate(rank, name); };
			return;
		}
		callBackResponseStringDelegateList.Add(fbID, new Data_StageRankDelegate{Rank = rank, CallBackResponseStringDelegate = _callBackResponseStringDelegate});
		// The lambda captures fbID, so the callback finds its dictionary entry without reading the
		// reply.
		FB.API("/"+fbID+"?fields=id,name,first_name", HttpMethod.GET, result => GetUserInfoCallback(fbID, result));
	}

	// A failed answer has no id, so the request's own id lets go of its waiting callback.
	private void GetUserInfoCallback(string fbID, IGraphResult result)
	{
		print("GetUserInfoCallback / "+result.RawResult);
		var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
		if(result.Error == null) {
			// The callback receives first_name, not the full name that SetMyNameCallBack uses.
			string first_name = dict["first_name"] as string;
			// The stored Rank belongs to the first caller; callers that joined later were bound to
			// their own rank in GetUserInfo.
			callBackResponseStringDelegateList[fbID].CallBackResponseStringDelegate(callBackResponseStringDelegateList[fbID].Rank, first_name);
		}
		// The entry is removed whether or not the answer succeeded, so a later lookup for the same
		// id sends a new request. On error, no waiting callback is invoked.
		callBackResponseStringDelegateList.Remove(fbID);
	}

	/// <summary>
	/// Asks friends for keys through Protocol_Action_Key_Request in "request" mode; the saved flag
	/// picks "More" or "Normal".
	/// </summary>
	public void AppRequest_Popup_AskKeys(string[] friends, bool notYet)
    {
		Debug.Log("AppRequest_Popup_AskKeys "+friends.Length);
		AppRequest_Popup_AskKeys_NotYet = notYet;
        FB.AppRequest("Send life! Good Luck :)", friends, null, null, null, string.Empty, string.Empty, this.OnAppRequest_Popup_AskKeysCallback);
    }

	private void OnAppRequest_Popup_AskKeysCallback(IAppRequestResult result)
	{	
		if(result != null)
		{
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			if(AppRequest_Popup_AskKeys_NotYet)
			{
				Protocol_Action_Key_Request.Request("request",result.RawResult,"More");
			}
			else
			{
				Protocol_Action_Key_Request.Request("request",result.RawResult,"Normal");
			}
		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}

	/// <summary>
	/// The completion tag is "Normal_" followed by the saved name; for example, goName
	/// "Popup_Hearts" gives "Normal_Popup_Hearts".
	/// </summary>
	public void SendHeartAppRequest(string[] friends, string goName)
    {
		SendHeartAppRequest_GoName = goName;
        FB.AppRequest("Send life! Good Luck :)", friends, null, null, null, string.Empty, string.Empty, this.OnSendHeartAppRequestCallback);
    }

	private void OnSendHeartAppRequestCallback(IAppRequestResult result)
	{	
		if(result != null)
		{
			if (result.Error != null)
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			Protocol_Action_Item_Send.Request("normal",result.RawResult,"Normal_"+SendHeartAppRequest_GoName);
		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}

	/// <summary>
	/// Used by ShowAppRequest. A non-null result, whether it succeeded or not, leaves the loading
	/// indicator unchanged.
	/// </summary>
	private void OnAppRequestCallback(IAppRequestResult result)
	{	
		if(result != null)
		{
		}else{
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}


	/// <summary>
	/// Passed to FB.Init as its hide handler; it changes nothing when the game is hidden or shown.
	/// </summary>
	private void OnHideUnity(bool isGameShown)
	{
	}

	
	/// <summary>
	/// Without a connection it shows the connection-lost popup and does not attempt login; the
	/// analytics click is logged in either case. Both login paths request only the public_profile
	/// and user_friends read permissions.
	/// </summary>
	public void CallFBLogin()
	{
		if(GameUtility.IsInternetReachable())
		{
			// Goes through the object named "FacebookManager" rather than this instance, so that
			// object has to be in the scene.
			if(!GameObject.Find("FacebookManager").GetComponent<FacebookManager>().isInit)
			{
				Debug.LogFormat("CallFBLogin : 11");
				// Login waits for FB.Init to finish, since the SDK cannot log in before it is
				// initialized.
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().CallFBInit( ()=>{

					Debug.LogFormat("CallFBLogin : 22");
					GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().ShowLoading(false);
					List<string> permissions = new List<string>(){
						"public_profile",
						"user_friends"
					};
					FB.LogInWithReadPermissions(permissions, LoginCallback);
				});
			}
			else
			{
				Debug.LogFormat("CallFBLogin : 33");
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().ShowLoading(false);
				List<string> permissions = new List<string>(){
					"public_profile",
					"user_friends"
				};
				FB.LogInWithReadPermissions(permissions, LoginCallback);
			}
		}
		else
		{
			Singleton<WebClient>.Instance.ShowConnectionLostPopup(true);
		}

		DorteRiaAnalytics.Instance.InsertLog_UX_Button_Click (DorteRiaAnalytics.EventScene_Loader, null, DorteRiaAnalytics.EventButton_Play);
	}
		
	
	/// <summary>
	/// A login the user cancels carries no Error but has a "cancelled" key in its JSON, so the key
	/// check catches it and hides loading.
	/// </summary>
	private void LoginCallback(ILoginResult result)
	{
		Debug.Log ("LoginCallback()");

		// If the result has no error, the user is logged in
		if (result.Error == null)
		{
			var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (dict.ContainsKey("error_code")||dict.ContainsKey("cancelled")||dict.ContainsKey("error"))
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				return;
			}
			// Reads the SDK state again and proceeds to CheckPermissions only when a user is
			// actually logged in.
			isLogin = FB.IsLoggedIn;
			if(isLogin)
			{
				CheckPermissions();
			}
			else
			{
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
			}
		}
		else
		{
			Debug.Log(result.Error);
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
		}
	}


	/// <summary>
	/// Reads the user's permissions, then completes the login setup. GetAllPermissions is set to
	/// true only when both user_friends and publish_actions have status "granted"; this method
	/// never sets it back to false.
	/// </summary>
	void CheckPermissions()
	{
		Debug.Log("CheckPermissions()");
		
		FB.API("/me/permissions", HttpMethod.GET, delegate(IGraphResult response){
			Debug.Log("CheckPermissions() 1");
			if (response.Error == null)
			{
				Debug.Log("CheckPermissions() 2");
				// A quick text check skips parsing when either permission name is absent from the
				// raw reply.
				if(response.RawResult.Contains("publish_actions") && response.RawResult.Contains("user_friends"))
				{
					Debug.Log("CheckPermissions() 3");
					
					var dict = Facebook.MiniJSON.Json.Deserialize(response.RawResult) as Dictionary<string, object>;
					bool publish_action_bool = false;
					bool user_friends_bool = false;

					// Each entry in "data" is an object with "permission" and "status" fields, and
					// the loop looks at every entry.
					var dataList = (List<object>)dict["data"];

					foreach(object card in dataList) {
						var cardDict = (Dictionary<string, object>)card;
						if( cardDict["permission"].ToString().Equals("user_friends") && 
							cardDict["status"].ToString().Equals("granted") )
						{
							user_friends_bool = true;
						}

						if( cardDict["permission"].ToString().Equals("publish_actions") && 
							cardDict["status"].ToString().Equals("granted") )
						{
							publish_action_bool = true;
						}
					}

					if(user_friends_bool && publish_action_bool)
					{
						Debug.Log("CheckPermissions() 4");
						StaticSet.GetAllPermissions = true;
					}
				}

				Debug.Log("CheckPermissions() 5");
				// These run whether or not the permissions were granted, so any successful reply
				// records the id and token, fetches the name and enters Facebook mode.
				PP_GamePlayDatas.MyFBID = AccessToken.CurrentAccessToken.UserId;
				StaticSet.Access_Token = AccessToken.CurrentAccessToken.TokenString;
				SetMyName(AccessToken.CurrentAccessToken.UserId);

				mSyncManager.SetFacebookMode();

				if(GameObject.Find("Loader") != null) 
				{
					Debug.Log("CheckPermissions() 6");
					GameObject.Find("Loader").GetComponent<Loader>().CheckFacebookLogin(Loader.CheckFacebookLoginType.Login);
				}

				// On the world map the method returns here, so neither the game info request nor
				// the hide-loading call below runs.
				if(PP_SceneManager.CurrentSceneName.Equals("WorldMap"))
				{
					return;
				}

				Debug.Log("CheckPermissions() 7");
				// A login started from the Facebook button goes on to request game info; otherwise
				// the loading indicator is force-hidden.
				if(BT_Facebook.IsButtonClick)
				{
					Debug.Log("CheckPermissions() 8");
					PP_Protocol_GameInfo.Request();
				}
				else
				{
					Debug.Log("CheckPermissions() 9");
					GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
				}
				Debug.Log("CheckPermissions() 10");
			}
			else
			{
				// An error occurred, we need to handle the error
				Debug.LogError(response.Error);
				// A failed permission read logs the user out, which puts SyncManager back in guest
				// mode.
				CallFBLogout();
				GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
			}
		});
	}

	/// <summary>
	/// Always reports a bool to the named object and method, and reports false on any error or
	/// missing permission. It reads only the first entry of "data" and expects it to have
	/// publish_actions and user_friends fields equal to "1". A true result also sets
	/// GetAllPermissions.
	/// </summary>
	public void CheckInGamePermision(string gameObjectName, string methodName)
	{
		FB.API("/me/permissions", HttpMethod.GET, delegate(IGraphResult response){
			bool result = false;
			if (response.Error == null 
				&& response.RawResult.Contains("publish_actions") 
				&& response.RawResult.Contains("user_friends")
			)
			{
				var dict = Facebook.MiniJSON.Json.Deserialize(response.RawResult) as Dictionary<string, object>;
				
				var dataList = (List<object>)dict["data"];
				var cardDict = (Dictionary<string, object>)dataList[0];
				
				if( cardDict["publish_actions"].ToString().Equals("1") && 
					cardDict["user_friends"].ToString().Equals("1") )
				{
					result = true;
					StaticSet.GetAllPermissions = true;
				}
			}

			GameObject.Find(gameObjectName).SendMessage(methodName, result);
		});
	}

	

	/// <summary>
	/// Returns true and opens the permission popup when the game is in Facebook mode without all
	/// permissions; confirming the popup runs login again. It returns false when no popup is
	/// needed.
	/// </summary>
	public bool ShowPermissionCheckPopup()
	{
		if( SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Facebook &&
			StaticSet.GetAllPermissions == false)
		{
			GameObject.Find("Popup_Permission").GetComponent<Popup_Permission>().ShowPopup( ()=>{
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().CallFBLogin();
			});
			
			return true;
		}

		return false;
	}

	/// <summary>
	/// Logs out of the SDK and clears isLogin but leaves isInit set, so a later login skips
	/// FB.Init. If a Loader is present it is told about the logout, and SyncManager goes to guest
	/// mode.
	/// </summary>
	public void CallFBLogout()
	{
		print("FaceBookManager / CallFBLogout()");
		FB.LogOut();
		isLogin = false;
		if(GameObject.Find("Loader") != null) 
		{
			GameObject.Find("Loader").GetComponent<Loader>().CheckFacebookLogin(Loader.CheckFacebookLoginType.LogOut);
		}
		mSyncManager.SetGuestMode();
	}
	
	/// <summary>
	/// Each feed post needs a current access token, because its link carries the logged-in user's
	/// id. The "actions" value is built by hand as a JSON string from the same title and link.
	/// </summary>
	public void Feed_NewStageOpen()
	{
		string description = "New Stage Opened";
		string pic = "https://cdn1.example/web/newpublish/share_newstage.png";
		string text = "I entered a new stage! Why don't you join me on a new adventure!?";
		string url = StaticSet.SERVER_API_URL+"?ptype=sharewin&targetuid="+AccessToken.CurrentAccessToken.UserId;
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("link", url);
		dict.Add("picture", pic);
		dict.Add("name", description);
		dict.Add("description", text);
		dict.Add("actions", "{\"name\":\"" + description + "\",\"link\":\"" + url + "\"}");
		// The caption is a single space rather than empty.
		dict.Add("caption", " ");
		
		FB.API("/me/feed", HttpMethod.POST, OpenSatgeCallBack, dict);
	}

	public void Feed_FreeCoin_GetKey()
	{
		string description = "I received a key!";
		string pic = "https://cdn1.example/web/newpublish/get_freekey.png";
		// The text includes MyFacebookName, so it shows whatever SetMyName has stored when the
		// post is built.
		string text = MyFacebookName + " got a reward and wants to give you some free coins to celebrate.";
		string url = StaticSet.SERVER_API_URL+"?ptype=sharewin&targetuid="+AccessToken.CurrentAccessToken.UserId;
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("link", url);
		dict.Add("picture", pic);
		dict.Add("name", description);
		dict.Add("description", text);
		dict.Add("actions", "{\"name\":\"" + description + "\",\"link\":\"" + url + "\"}");
		dict.Add("caption", " ");
		
		FB.API("/me/feed", HttpMethod.POST, SendFreeCoinCallBack, dict);
	}

	/// <summary>
	/// Builds the same kind of post as Feed_FreeCoin_GetKey with a different title and picture, and
	/// uses the same callback.
	/// </summary>
	public void Feed_FreeCoin_OpenBoost()
	{
		string description = "I unlocked a boost item!";
		string pic = "https://cdn2.example/web/newpublish/Get_Coin.png";
		string text = MyFacebookName + " got a reward and wants to give you some free coins to celebrate.";
		string url = StaticSet.SERVER_API_URL+"?ptype=sharewin&targetuid="+AccessToken.CurrentAccessToken.UserId;
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("link", url);
		dict.Add("picture", pic);
		dict.Add("name", description);
		dict.Add("description", text);
		dict.Add("actions", "{\"name\":\"" + description + "\",\"link\":\"" + url + "\"}");
		dict.Add("caption", " ");
		
		FB.API("/me/feed", HttpMethod.POST, SendFreeCoinCallBack, dict);
	}
	
	/// <summary>
	/// Both feed callbacks ignore the result, so a failed post gives no feedback.
	/// </summary>
	private void SendFreeCoinCallBack(IGraphResult result){
	}
	
	private void OpenSatgeCallBack(IGraphResult result){
	}
#endregion
}
