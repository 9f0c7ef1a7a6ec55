using UnityEngine;

public class Protocol_Action_Item_Send {
	/// <summary>
	/// A tag "Normal_" plus an object's name tells that object, a friend row, that its heart went out.
	/// </summary>
	public static void Request(string type, string data, string tag) {
		WebClient.SendFacebookRequest(DorteRiaAnalytics.Protocol_ActionItemSend, "action_item_send", type, data, delegate {
			if(tag.StartsWith("Normal_")) {
				GameObject.Find(tag.Substring("Normal_".Length)).SendMessage("CompleteFacebook");
			}
		});
	}
}
