/*
 * Cancels every local notification scheduled through Unity's iOS notification services.
 */
using UnityEngine;
using UnityEngine.iOS;

public class NotificationChecker : Singleton<NotificationChecker> {
	public void ResetAllNoti() {
		NotificationServices.CancelAllLocalNotifications();
	}
}
