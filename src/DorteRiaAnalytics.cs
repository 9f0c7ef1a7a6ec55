/*
 * Records interface and network events as analytics entries, queues them in PlayerPrefs, and
 * uploads the whole queue as one JSON array. The UX and network helpers each build a DataLog and
 * let SetCommonElements stamp the shared device, session and login fields on it. They then pass it
 * to SetLogData, which stores it under an indexed key and raises a persisted count. SendLogs later
 * reads entries 0 to count-1, serializes them and posts them from a coroutine; stored entries are
 * cleared only when the upload reports no error. Event, network and game IDs are counters kept in
 * PlayerPrefs: Start resets the first two to zero and advances the game ID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.IO;
using System.IO.Compression;
using System.Text;
using JsonFx.Json;
public class DorteRiaAnalytics : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the first instance that wakes; later instances leave it unchanged and are
    /// not destroyed.
    /// </summary>
    public static DorteRiaAnalytics Instance;

	private readonly string ServerURL = "http://analytics.example/analytics/data.php";
	private readonly string GameName = "PuddingPop Mobile";

	/// <summary>
	/// These values go into event_type and mark which UX helper produced an entry.
	/// </summary>
	private readonly string EventType_LoadSceneStart = "Load_Scene_Start";
	private readonly string EventType_LoadSceneEnd = "Load_Scene_End";
	private readonly string EventType_PopUpShow = "PopUp_Show";
	private readonly string EventType_PopUpClose = "PopUp_Close";
	private readonly string EventType_SlideShow = "Slide_Show";
	private readonly string EventType_SlideClose = "Slide_Close";
	private readonly string EventType_ButtonClick = "Button_Click";

	/// <summary>
	/// network_type tag: "Request" entries fill only the req time and size, and "Response" entries
	/// fill only the res time and size.
	/// </summary>
	private readonly string NetworkType_Req = "Request";
	private readonly string NetworkType_Res = "Response";

	/// <summary>
	/// SetCommonElements picks one of these from SyncManager's current game state.
	/// </summary>
	private readonly string LoginType_Guest = "Guest";
	private readonly string LoginType_Facebook = "Facebook";

	// define scene or popup name
	public static readonly string EventPopUp_Setting = "PopUp_Setting";
	/// <summary>
	/// Popup names that callers pass as event_popup; this class stores them verbatim and never
	/// checks them.
	/// </summary>
	public static readonly string EventPopUp_UpdateNotice = "PopUp_UpdateNotice";
	public static readonly string EventPopUp_Quit = "PopUp_Quit";
	public static readonly string EventPopUp_UnlockNextStage = "PopUp_UnlockNextStage";
	public static readonly string EventPopUp_KeyReceived = "PopUp_KeyReceived";
	public static readonly string EventPopUp_MessageCenter = "PopUp_MessageCenter";
	public static readonly string EventPopUp_ComingSoon = "PopUp_ComingSoon";
	public static readonly string EventPopUp_RankAndStage = "PopUp_RankAndStage";
	public static readonly string EventPopUp_Jewel = "PopUp_Jewel";
	public static readonly string EventPopUp_BuyCoins = "PopUp_BuyCoins";
	public static readonly string EventPopUp_BuyLives = "PopUp_BuyLives";
	public static readonly string EventPopUp_NewBoostUnlock = "PopUp_NewBoostUnlock";
	public static readonly string EventPopUp_NewStageUnlock = "PopUp_NewStageUnlock";
	public static readonly string EventPopUp_AskBonusMoves = "PopUp_AskBonusMoves";
	public static readonly string EventPopUp_AskKeys = "PopUp_AskKeys";
	public static readonly string EventPopUp_InviteFriends = "PopUp_InviteFriends";
	public static readonly string EventPopUp_LuckyPudding = "PopUp_LuckyPudding";
	public static readonly string EventPopUp_NeedMoreLives = "PopUp_NeedMoreLives";
	public static readonly string EventPopUp_NeedMoreCoins = "PopUp_NeedMoreCoins";
	public static readonly string EventPopUp_NeedMoreJewels = "PopUp_NeedMoreJewels";
	public static readonly string EventPopUp_AskLives = "PopUp_AskLives";
	public static readonly string EventPopUp_BuyJewels = "PopUp_BuyJewels";
	public static readonly string EventPopUp_BuyBooster = "PopUp_BuyBooster";

	/// <summary>
	/// Slide names also travel in event_popup, through the Slide_Show and Slide_Close helpers.
	/// </summary>
	public static readonly string EventSlide_Goals = "Slide_Goals";
	public static readonly string EventSlide_GameFailed = "Slide_GameFailed";
	public static readonly string EventSlide_LevelComplete = "Slide_LevelComplete";
	public static readonly string EventSlide_BombExplode = "Slide_BombExplode";
	public static readonly string EventSlide_NoMoreMoves = "Slide_NoMoreMoves";
	public static readonly string EventSlide_BuyExtraMoves = "Slide_BuyExtraMoves";

	/// <summary>
	/// Button names go into event_button through InsertLog_UX_Button_Click.
	/// </summary>
	public static readonly string EventButton_Play = "Button_Play";
	public static readonly string EventButton_Guest = "Button_Guest";
	public static readonly string EventButton_Setting = "Button_Setting";
	public static readonly string EventButton_OK = "Button_OK";
	public static readonly string EventButton_Cancel = "Button_Cancel";
	public static readonly string EventButton_EffectOn = "Button_EffectOn";
	public static readonly string EventButton_EffectOff = "Button_EffectOff";
	public static readonly string EventButton_SoundOn = "Button_SoundOn";
	public static readonly string EventButton_SoundOff = "Button_SoundOff";
	public static readonly string EventButton_Notification = "Button_Notification";
	public static readonly string EventButton_Notification_LifeOn = "Button_Notification_LifeOn";
	public static readonly string EventButton_Notification_LifeOff = "Button_Notification_LifeOff";
	public static readonly string EventButton_BuyExtraMoves = "Button_BuyExtraMoves";
	public static readonly string EventButton_UseFriend2Move = "Button_UseFriend2Move";
	public static readonly string EventButton_UseHammer = "Button_UseHammer";
	public static readonly string EventButton_UseWand = "Button_UseWand";
	public static readonly string EventButton_UseSwap = "Button_UseSwap";
	public static readonly string EventButton_BuyItem = "Button_BuyItem";
	public static readonly string EventButton_AskFriends = "Button_AskFriends";
	public static readonly string EventButton_Retry = "Button_Retry";
	public static readonly string EventButton_GameQuit = "Button_GameQuit";
	public static readonly string EventButton_Android_Jewel50 = "Button_Android_Jewel50";
	public static readonly string EventButton_Android_Jewel110 = "Button_Android_Jewel110";
	public static readonly string EventButton_Android_Jewel235 = "Button_Android_Jewel235";
	public static readonly string EventButton_Android_Jewel1450 = "Button_Android_Jewel1450";
	public static readonly string EventButton_iOS_Jewel50 = "Button_iOS_Jewel50";
	public static readonly string EventButton_iOS_Jewel110 = "Button_iOS_Jewel110";
	public static readonly string EventButton_iOS_Jewel235 = "Button_iOS_Jewel235";
	public static readonly string EventButton_iOS_Jewel1450 = "Button_iOS_Jewel1450";
	public static readonly string EventButton_Send = "Button_Send";
	public static readonly string EventButton_CheckAll = "Button_CheckAll";
	public static readonly string EventButton_SearchText = "Button_SearchText";
	public static readonly string EventButton_GoToStore = "Button_GoToStore";
	public static readonly string EventButton_FacebookLogin = "Button_FacebookLogin";
	public static readonly string EventButton_MessageCenter = "Button_MessageCenter";
	public static readonly string EventButton_LuckyPudding = "Button_LuckyPudding";
	public static readonly string EventButton_Lock = "Button_Lock";
	public static readonly string EventButton_Home = "Button_Home";
	public static readonly string EventButton_Share = "Button_Share";

	/// <summary>
	/// Scene names that callers pass as event_scene.
	/// </summary>
	public static readonly string EventScene_GameStart = "Scene_GameStart";
	public static readonly string EventScene_Loader = "Scene_Loader";
	public static readonly string EventScene_GamePlay = "Scene_GamePlay";
	public static readonly string EventScene_WorldMap = "Scene_WorldMap";

	/// <summary>
	/// Protocol names that callers pass as protocol_name to the network request and response
	/// helpers.
	/// </summary>
	public static readonly string Protocol_Activation = "Protocol_Activation";
	public static readonly string Protocol_ErrorReport = "Protocol_ErrorReport";
	public static readonly string Protocol_GameEnd = "Protocol_GameEnd";
	public static readonly string Protocol_GameInfo = "Protocol_GameInfo";
	public static readonly string Protocol_GameStart = "Protocol_GameStart";
	public static readonly string Protocol_Log = "Protocol_Log";
	public static readonly string Protocol_Ticket = "Protocol_Ticket";
	public static readonly string Protocol_UseItem = "Protocol_UseItem";
	public static readonly string Protocol_AcceptGift = "Protocol_AcceptGift";
	public static readonly string Protocol_ActionBoosterAccept = "Protocol_ActionBoosterAccept";
	public static readonly string Protocol_ActionBoosterSend = "Protocol_ActionBoosterSend";
	public static readonly string Protocol_ActionItemSend = "Protocol_ActionItemSend";
	public static readonly string Protocol_ActionKeyRequest = "Protocol_ActionKeyRequest";
	public static readonly string Protocol_ActionKeySend = "Protocol_ActionKeySend";
	public static readonly string Protocol_BuyJewel = "Protocol_BuyJewel";
	public static readonly string Protocol_BuyJewelNF = "Protocol_BuyJewelNF";
	public static readonly string Protocol_CheckFreeKey = "Protocol_CheckFreeKey";
	public static readonly string Protocol_CollectFriendBonus = "Protocol_CollectFriendBonus";
	public static readonly string Protocol_DailyCard = "Protocol_DailyCard";
	public static readonly string Protocol_ExchangeJewel = "Protocol_ExchangeJewel";
	public static readonly string Protocol_Invite = "Protocol_Invite";
	public static readonly string Protocol_OpenTbox = "Protocol_OpenTbox";
	public static readonly string Protocol_Version = "Protocol_Version";

	/// <summary>
	/// One analytics entry. JsonWriter writes its public fields, so these field names are the JSON
	/// keys both in PlayerPrefs and in the upload. UX entries leave the network and protocol fields
	/// null, and network entries leave the scene, popup and button fields null.
	/// </summary>
	public class DataLog
	{

		public string game_name;
		public string user_id;
		public string device_id;
		public string event_id;
		/// <summary>
		/// Unix time in whole seconds. The protocol times below are DateTime ticks (100-nanosecond
		/// units since year 1), so the two need conversion before they can be compared.
		/// </summary>
		public string event_time;
		/// <summary>
		/// Filled from the name of the system language enum value, not from a region setting.
		/// </summary>
		public string country;
		public string resolution;
		public string game_version;
		public string os_version;
		public string os_type;
		public string game_id;
		
		public string login_type;

		public string event_type;
	
		public string event_scene;
		public string event_popup;
		public string event_button;
		
		
		/// <summary>
		/// Shared by a request entry and its response entry; see InsertLog_Network_Response for how
		/// the response gets its value.
		/// </summary>
		public string network_id;
		public string network_type;
		
		public string protocol_name;
		public string protocol_req_time;		
		public string protocol_res_time;
		public string protocol_req_size;		
		public string protocol_res_size;
	}
	
	/// <summary>
	/// Copied into each entry when the entry is inserted, so changing it later does not touch
	/// entries already queued.
	/// </summary>
	[HideInInspector]
	public string UserID;

	[HideInInspector]
	public string GameVersion;


	// Must be saved on PlayerPrefs after Reseted.
	[HideInInspector]
	public string GameID;

	// ----------------------------------
	//  Common
	// ----------------------------------
	private readonly string LogLengthKey = "DorteRiaAnalytics_LogLength";
	/// <summary>
	/// Entry N is stored under this prefix followed by N. For example, index 3 gives
	/// "DorteRiaAnalytics_LogData_3". LogLengthKey holds how many indices are in use.
	/// </summary>
	private readonly string LogDataKey = "DorteRiaAnalytics_LogData_";
	private readonly string EventIDKey = "DorteRiaAnalytics_EventID";
	private readonly string NetworkIDKey = "DorteRiaAnalytics_NetworkID";
	/// <summary>
	/// Unlike the event and network counters, nothing here resets this one. It grows by one on
	/// every Start across app launches, which lets entries from different sessions be told apart.
	/// </summary>
	private readonly string GameIDKey = "DorteRiaAnalytics_GameID";


    private void Awake()
	{
        if (Instance == null)
        {
            Instance = this;
        }
	}

	void Start()
	{
		// Runs after Awake. Entries inserted before this point still use the previous session's
		// event and network counters, along with whatever GameID held before.
		Reset();
	}

	/// <summary>
	/// Nothing enforces calling this before logging; entries inserted earlier keep the old UserID
	/// and GameVersion values.
	/// </summary>
	public void SetInitDatas(string userID, string gameVersion)
	{
		UserID = userID;
		GameVersion = gameVersion;
	}

	void Reset()
	{
		// Init GameID after game reseted.
		ResetEventID();
		ResetNetworkID();
		// MakeGameID has already persisted the new value by the time this field receives it.
		GameID = MakeGameID().ToString();
	}

	// ----------------------------------
	//  UX Insert
	// ----------------------------------
	
	public void InsertLog_UX_LoadScene_Start(string event_scene)
	{
		// The popup and button arguments are null, so those keys are null in the stored JSON.
		InsertLog_UX(EventType_LoadSceneStart, event_scene, null, null);
	}

	public void InsertLog_UX_LoadScene_End(string event_scene)
	{
		InsertLog_UX(EventType_LoadSceneEnd, event_scene, null, null);
	}
	
	public void InsertLog_UX_PopUp_Show(string event_scene, string event_popup)
	{
		InsertLog_UX(EventType_PopUpShow, event_scene, event_popup, null);
	}
	
	public void InsertLog_UX_PopUp_Close(string event_scene, string event_popup)
	{
		InsertLog_UX(EventType_PopUpClose, event_scene, event_popup, null);
	}
	
	public void InsertLog_UX_Slide_Show(string event_scene, string event_popup)
	{
		InsertLog_UX(EventType_SlideShow, event_scene, event_popup, null);
	}
	
	public void InsertLog_UX_Slide_Close(string event_scene, string event_popup)
	{
		InsertLog_UX(EventType_SlideClose, event_scene, event_popup, null);
	}
	
	public void InsertLog_UX_Button_Click(string event_scene, string event_popup, string event_button)
	{
		InsertLog_UX(EventType_ButtonClick, event_scene, event_popup, event_button);
	}
	
	// ----------------------------------
	//  Network Insert
	// ----------------------------------

	public void InsertLog_Network_Request(string protocol_name, string protocol_req_size)
	{
		// Advances the shared counter so each request gets a fresh ID; the first request after
		// Reset gets 1.
		int networkID = MakeNetworkID();
		
		// Ticks are 100-nanosecond units, giving finer request and response timing than
		// event_time's whole seconds.
		string protocol_req_time = System.DateTime.UtcNow.Ticks.ToString();
		
		InsertLog_Network(
			networkID.ToString(),
			NetworkType_Req,
			protocol_name,
			protocol_req_time,
			null,
			protocol_req_size,
			null
		);
	}
	
	
	public void InsertLog_Network_Response(string protocol_name, string protocol_res_size)
	{
		// Reads the counter without advancing it, so a response takes the ID of the most recently
		// logged request, whatever its protocol. If no request has been logged since Reset, the ID
		// is 0.
		int networkID = GetNetworkID();
		
		string protocol_res_time = System.DateTime.UtcNow.Ticks.ToString();
		
		InsertLog_Network(
			networkID.ToString(),
			NetworkType_Res,
			protocol_name,
			null,
			protocol_res_time,
			null,
			protocol_res_size
		);
	}

	// ----------------------------------
	//  Common Functions
	// ----------------------------------
	
	void InsertLog_UX(string event_type, string event_scene, string event_popup, string event_button)
	{
		DorteRiaAnalytics.DataLog insertData = new DorteRiaAnalytics.DataLog();
		// Stamps the shared fields and uses up the next event ID before the UX-specific fields are
		// set.
		SetCommonElements(ref insertData);
		
		insertData.event_type = event_type;
		insertData.event_scene = event_scene;
		insertData.event_popup = event_popup;
		insertData.event_button = event_button;
		
		SetLogData(insertData);
	}

	void InsertLog_Network(string network_id, string network_type,
		string protocol_name, 
		string protocol_req_time, string protocol_res_time,
		string protocol_req_size, string protocol_res_size)
	{
		DorteRiaAnalytics.DataLog insertData = new DorteRiaAnalytics.DataLog();
		SetCommonElements(ref insertData);
		
		insertData.network_id = network_id;
		insertData.network_type = network_type;
		insertData.protocol_name = protocol_name;
		insertData.protocol_req_time = protocol_req_time;
		insertData.protocol_res_time = protocol_res_time;
		insertData.protocol_req_size = protocol_req_size;
		insertData.protocol_res_size = protocol_res_size;
		
		SetLogData(insertData);
	}

	void SetCommonElements(ref DorteRiaAnalytics.DataLog insertData)
	{
		insertData.game_name = GameName;
		insertData.user_id = UserID;
		insertData.device_id = SystemInfo.deviceUniqueIdentifier;
		// Each entry uses up one event ID: the first entry after Reset gets "1", the next "2", and
		// so on.
		insertData.event_id = MakeEventID().ToString();
		
		System.TimeSpan span = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc));
		// Drops the fractional part, so for example 12.7 seconds past the epoch is stored as "12".
		double seconds = System.Math.Truncate(span.TotalSeconds);
		insertData.event_time = seconds.ToString();
		
		insertData.country = Application.systemLanguage.ToString();
		// For example, a 1080 by 1920 screen gives "1080*1920".
		insertData.resolution = Screen.width.ToString() + "*" + Screen.height.ToString();
		insertData.game_version = GameVersion;
		insertData.os_version = SystemInfo.operatingSystem;
		insertData.os_type = Application.platform.ToString();
		insertData.game_id = GameID;


		// If the state is neither Facebook nor Guest, login_type stays null.
		if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Facebook)
        {
			insertData.login_type = LoginType_Facebook;
		}
		else if(SyncManager.CurrentGameState == SyncManager.DefCurrentGameState.Guest)
        {
			insertData.login_type = LoginType_Guest;
		}
	}
	
	// ----------------------------------
	//  Send Logs
	// ----------------------------------

	// Only can send data by list.
	public void SendLogs()
	{
		// With a count of zero nothing is serialized and no request starts.
		int logLength = GetLogLength();

		if(logLength > 0)
		{
			List<DorteRiaAnalytics.DataLog> valuesList = new List<DorteRiaAnalytics.DataLog>();
			
			for(int i = 0; i < logLength; ++i)
			{
				// GetLogData returns null for a missing key, and that null is still added to the
				// list.
				DorteRiaAnalytics.DataLog logData = GetLogData(i);
				valuesList.Add(logData);
			}

			// The whole queue is sent as one JSON array string.
			SendLogs(JsonWriter.Serialize(valuesList));
		}
	}
	
	void SendLogs(string jsonData)
	{
		StartCoroutine(SendLogs_Corutine(jsonData));
	}

	IEnumerator SendLogs_Corutine(string jsonData)
	{
		string apiURL = ServerURL;
		
		WWWForm form = new WWWForm();
		
		// The server receives the array as the form field named "json_encode".
		form.AddField("json_encode", jsonData);
		
		WWW www = new WWW(apiURL, form);
		
		// Suspends the coroutine until the request finishes, with or without an error.
		yield return www;
		
		// Only success clears the queue. After an error the entries stay stored and go out again
		// on the next SendLogs, together with any added since.
		if(www.error == null)
		{
			print("SendLogs Complete()");
			
			DeleteLogDatas();
		}
		else
		{
			print("SendLogs Error() / " + www.error);
		}
	}
	
	// Just test for packet size.
	string GZipCompressStr(string value)
	{
		// Encodes the text as UTF-8 before compressing it.
		byte[] rawBytes = Encoding.UTF8.GetBytes(value);
		
		MemoryStream memoryStream = new MemoryStream();
		GZipStream zipStream = new GZipStream(memoryStream, CompressionMode.Compress);
		
		zipStream.Write(rawBytes, 0, rawBytes.Length);
		// Closing the GZip stream flushes the remaining compressed data and the gzip trailer into
		// memoryStream, so ToArray must come after this call.
		zipStream.Close();
		
		rawBytes = memoryStream.ToArray();
		
		StringBuilder sb = new StringBuilder(rawBytes.Length);
		
		// Each byte becomes a char from 0 to 255 so the binary data fits in a string;
		// GZipDeCompressStr reverses this by casting the chars back to bytes.
		foreach (byte b in rawBytes)
		{
			sb.Append((char) b);
		}
		
		memoryStream.Close();
		zipStream.Dispose();
		memoryStream.Dispose();
		
		return sb.ToString();
	}
	
	public static string GZipDeCompressStr(string value)
	{
		// Allocates one byte per char. The cast below keeps only the low 8 bits, so it restores
		// the data only for strings built the way GZipCompressStr builds them.
		byte[] bytes = new byte[value.Length];
		int index = 0;
		
		foreach (var item in value.ToCharArray())
		{
			bytes[index++] = (byte)item;   
		}
		
		MemoryStream memoryStream = new MemoryStream(bytes);
		GZipStream zipStream = new GZipStream(memoryStream, CompressionMode.Decompress);
		
		MemoryStream output = new MemoryStream();
		zipStream.CopyTo(output);
		bytes = output.ToArray();
		
		int size = bytes.Length;
		
		StringBuilder sb = new StringBuilder(size);
		
		// Decodes as UTF-8, matching the encoding used before compression.
		sb.Append(Encoding.UTF8.GetString(bytes, 0, size));
		
		zipStream.Close();
		memoryStream.Close();
		zipStream.Dispose();
		memoryStream.Dispose();
		
		return sb.ToString();
	}
	
	// ----------------------------------
	//  Log Data
	// ----------------------------------
	
	void SetLogData(DorteRiaAnalytics.DataLog logData)
	{
		int logLength = GetLogLength();
		// The entry is written before the count rises. For example, with a count of 3 it goes to
		// suffix 3 and the count becomes 4, so a new entry never overwrites an existing index.
		PlayerPrefs.SetString(LogDataKey + logLength, JsonWriter.Serialize(logData));
		SetLogLength(logLength + 1);
	}
	
	DorteRiaAnalytics.DataLog GetLogData(int idx)
	{
		DorteRiaAnalytics.DataLog logData = null;
		
		// A null default lets a missing key be told apart from a stored entry.
		string logDataStr = PlayerPrefs.GetString(LogDataKey + idx, null);
		
		if(logDataStr != null)
		{
			logData = JsonReader.Deserialize<DorteRiaAnalytics.DataLog>(logDataStr);
		}

		return logData;
	}

	void DeleteLogDatas()
	{
		// Removes keys 0 to count-1; the count is read again on each pass.
		for(int i = 0; i < GetLogLength(); ++i)
		{
			PlayerPrefs.DeleteKey(LogDataKey + i);
		}

		// Zeroing the count afterwards makes the next SetLogData start again at index 0.
		SetLogLength(0);
	}
	
	void SetLogLength(int logLength)
	{
		PlayerPrefs.SetInt(LogLengthKey, logLength);
	}
	
	int GetLogLength()
	{
		return PlayerPrefs.GetInt(LogLengthKey, 0);
	}

	void ResetEventID()
	{
		PlayerPrefs.SetInt(EventIDKey, 0);
	}

	int MakeEventID()
	{
		// Read, increment and write back: the first call after ResetEventID returns 1.
		int eventID = PlayerPrefs.GetInt(EventIDKey, 0);
		
		++eventID;
		
		PlayerPrefs.SetInt(EventIDKey, eventID);
		
		return eventID;
	}

	void ResetNetworkID()
	{
		PlayerPrefs.SetInt(NetworkIDKey, 0);
	}	

	int MakeNetworkID()
	{
		int networkID = PlayerPrefs.GetInt(NetworkIDKey, 0);
		
		++networkID;
		
		PlayerPrefs.SetInt(NetworkIDKey, networkID);
		
		return networkID;
	}
	
	int GetNetworkID()
	{
		// Returns the current value unchanged, so response entries reuse the latest request ID.
		int networkID = PlayerPrefs.GetInt(NetworkIDKey, 0);
		
		return networkID;
	}	

	int MakeGameID()
	{
		// Same read, increment and write pattern as the other counters, but nothing in this class
		// resets it.
		int gameID = PlayerPrefs.GetInt(GameIDKey, 0);
		
		++gameID;
		
		PlayerPrefs.SetInt(GameIDKey, gameID);
		
		return gameID;
	}
}
