using UnityEngine;

public class Protocol_Collect_Friend_Bonus {
	/// <summary>
	/// The answer goes to the object goName, to Protocol_Collect_Friend_Bonus_Response or to methodName
	/// when it is not empty. The loading overlay stays up for the receiver to take down.
	/// </summary>
	public static void Request(string fuid, string goName, string methodName) {
		GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().ShowLoading(false);

		WWWForm form = WebClient.Form("collect_friend_bonus");
		form.AddField("fuid", fuid);
		Singleton<WebClient>.Instance.Send(DorteRiaAnalytics.Protocol_CollectFriendBonus, form, delegate(string answer) {
			SOLITAIRE_Collect_Friend_Bonus bonus = WebClient.FromXml<SOLITAIRE_Collect_Friend_Bonus>(answer);
			GameObject.Find(goName).SendMessage(methodName.Equals(string.Empty) ? "Protocol_Collect_Friend_Bonus_Response" : methodName, bonus);
		});
	}
}
