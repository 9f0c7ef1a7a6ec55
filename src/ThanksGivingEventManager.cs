using UnityEngine;

/// <summary>
/// The event's button shows only between its dates, "yyyy-MM-dd HH:mm:ss".
/// </summary>
public class ThanksGivingEventManager : MonoBehaviour {
	public GameObject BT_Event;
	public string StartDate, EndDate;

	public void Managed_Start() {
		BT_Event.SetActive(GameUtility.IsEventTime(StartDate, EndDate));
	}
}
