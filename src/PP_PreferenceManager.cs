using System;
using UnityEngine;

/// <summary>
/// The player's settings and records, kept in PlayerPrefs.
/// </summary>
public class PP_PreferenceManager {
	/// <summary>
	/// "-1" when the name is not known yet.
	/// </summary>
	public static string GetFacebookName(string uid) {
		return PlayerPrefs.GetString("FacebookName_" + uid, "-1");
	}

	public static void SetFacebookName(string uid, string name) {
		PlayerPrefs.SetString("FacebookName_" + uid, name);
	}

	/// <summary>
	/// True when a heart was sent to that friend today.
	/// </summary>
	public static bool CheckSendHeart(string uid) {
		return PlayerPrefs.GetString("SendHeart_" + uid, string.Empty).Equals(DateTime.Now.ToString("yyyy-MM-dd"));
	}

	public static void SetSendHeart(string uid) {
		PlayerPrefs.SetString("SendHeart_" + uid, DateTime.Now.ToString("yyyy-MM-dd"));
	}

	public static void SetItem_1_OnOff(int onOff) {
		PlayerPrefs.SetInt("Item_1_OnOff", onOff);
	}

	public static void SetItem_2_OnOff(int onOff) {
		PlayerPrefs.SetInt("Item_2_OnOff", onOff);
	}

	public static void SetItem_3_OnOff(int onOff) {
		PlayerPrefs.SetInt("Item_3_OnOff", onOff);
	}

	public static void SetNewChapterPopupFlag(bool isShow) {
		PlayerPrefs.SetInt("NewChapterPopupFlag", isShow ? 1 : 0);
	}

	public static void SetStarCount(int stage, int starCount) {
		PlayerPrefs.SetInt("StarCount_" + stage, starCount);
	}
}
