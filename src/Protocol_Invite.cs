public class Protocol_Invite {
	public static void Request(string data, string tag) {
		WebClient.SendFacebookRequest(DorteRiaAnalytics.Protocol_Invite, "invite", null, data, null);
	}
}
