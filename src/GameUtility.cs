using System;
using System.Globalization;
using UnityEngine;

public class GameUtility {
	/// <summary>
	/// True while now lies between the two dates, given as "yyyy-MM-dd HH:mm:ss".
	/// </summary>
	public static bool IsEventTime(string startDate, string endDate) {
		DateTime now = DateTime.Now;
		return DateTime.ParseExact(startDate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) <= now
			&& now <= DateTime.ParseExact(endDate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	public static bool IsInternetReachable() {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
