/// <summary>
/// Sends a key to the server; its answer only hides the loading overlay.
/// </summary>
public class Protocol_Action_Key_Send {
	public static void Request(string type, string data, string tag) {
		WebClient.SendFacebookRequest(DorteRiaAnalytics.Protocol_ActionKeySend, "action_key_send", type, data, null);
	}
}
