/// <summary>
/// Sends a key request to the server; its answer only takes down the loading overlay.
/// </summary>
public class Protocol_Action_Key_Request {
	public static void Request(string type, string data, string tag) {
		WebClient.SendFacebookRequest(DorteRiaAnalytics.Protocol_ActionKeyRequest, "action_key_request", type, data, null);
	}
}
