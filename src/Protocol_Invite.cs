using UnityEngine;

/// <summary>
/// Reports an invite to the server; when tag is "InviteFriends", the answer also closes the
/// invite-friends popup, which must be active for Find.
/// </summary>
public class Protocol_Invite {
	public static void Request(string data, string tag) {
		WebClient.SendFacebookRequest(DorteRiaAnalytics.Protocol_Invite, "invite", null, data, delegate {
			if(tag == "InviteFriends") {
				GameObject.Find("Popup_InviteFriends").GetComponent<PP_Popup_InviteFriends>().ClosePopUp();
			}
		});
	}
}
