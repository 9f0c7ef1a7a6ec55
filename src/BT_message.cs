/*
 * Shows or hides the Img_New marker on the message button.
 */
using UnityEngine;

public class BT_message : MonoBehaviour {
	public GameObject Img_New;

	public void SetActiveImg(bool isActive) {
		Img_New.SetActive(isActive);
	}
}
