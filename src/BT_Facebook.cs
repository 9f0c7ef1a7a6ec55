/*
 * Marks a button-driven login, then asks the scene's FacebookManager to log in.
 */
using UnityEngine;

public class BT_Facebook : MonoBehaviour {
	public static bool IsButtonClick = false;

	public void Click_Button() {
		IsButtonClick = true;
		GameObject.Find("FacebookManager").GetComponent<FacebookManager>().CallFBLogin();
	}
}
