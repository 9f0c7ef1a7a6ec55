using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Sends the protocols' forms to the game server and logs each request and answer for analytics.
/// </summary>
public class WebClient : Singleton<WebClient> {
	public GameObject Popup_ConnectionLost;

	public void ShowConnectionLostPopup(bool isShow) {
		Popup_ConnectionLost.SetActive(isShow);
	}

	/// <summary>
	/// A form for the protocol type, with the player's uid and token.
	/// </summary>
	public static WWWForm Form(string ptype) {
		WWWForm form = new WWWForm();
		form.AddField("ptype", ptype);
		form.AddField("uid", PP_GamePlayDatas.MyFBID ?? string.Empty);
		form.AddField("token", StaticSet.Access_Token);
		return form;
	}

	public static T FromXml<T>(string xml) {
		return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
	}

	public void Send(string protocolName, WWWForm form, Action<string> onAnswer) {
		StartCoroutine(Send_Coroutine(protocolName, form, onAnswer));
	}

	/// <summary>
	/// The send, request and invite protocols: the Facebook request's answer goes to the server, and the
	/// loading overlay comes down when the server answers.
	/// </summary>
	public static void SendFacebookRequest(string protocolName, string ptype, string type, string data, Action onAnswer) {
		WWWForm form = Form(ptype);
		if(type != null) {
			form.AddField("type", type);
		}
		form.AddField("data", data);
		Singleton<WebClient>.Instance.Send(protocolName, form, delegate(string answer) {
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading();
			if(onAnswer != null) {
				onAnswer();
			}
		});
	}

	IEnumerator Send_Coroutine(string protocolName, WWWForm form, Action<string> onAnswer) {
		DorteRiaAnalytics.Instance.InsertLog_Network_Request(protocolName, form.data.Length.ToString());

		WWW www = new WWW(StaticSet.SERVER_API_URL, form);
		yield return www;

		if(www.error != null) {
			Debug.Log(protocolName + " error / " + www.error);
			ShowConnectionLostPopup(true);
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading_Force();
			yield break;
		}

		DorteRiaAnalytics.Instance.InsertLog_Network_Response(protocolName, www.bytes.Length.ToString());
		onAnswer(www.text);
	}
}
