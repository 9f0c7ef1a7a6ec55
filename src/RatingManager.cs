using UnityEngine;

/// <summary>
/// Hides the rating popup when it is started.
/// </summary>
public class RatingManager : MonoBehaviour {
	public GameObject Popup_Rating;

	public void Managed_Start() {
		Popup_Rating.SetActive(false);
	}
}
