using UnityEngine;

/// <summary>
/// Sends a booster request; when the server answers, methodName runs on the object named goName,
/// which must be active for Find to reach it.
/// </summary>
public class Protocol_Action_Booster_Send {
	public static void Request(string type, string data, string goName, string methodName) {
		WebClient.SendFacebookRequest(DorteRiaAnalytics.Protocol_ActionBoosterSend, "action_booster_send", type, data, delegate {
			GameObject.Find(goName).SendMessage(methodName);
		});
	}
}
