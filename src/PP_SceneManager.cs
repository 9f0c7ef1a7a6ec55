using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the scene's controller and shows the loading overlay.
/// </summary>
public class PP_SceneManager : MonoBehaviour {
	public static string CurrentSceneName = string.Empty;

	public GameObject Loading;

	bool mIsKeepLoading;

	void Awake() {
		CurrentSceneName = SceneManager.GetActiveScene().name;
	}

	void Start() {
		if(CurrentSceneName.Equals("WorldMap")) {
			Singleton<PP_WorldMap>.Instance.Managed_Start();
		}
	}

	/// <summary>
	/// With isKeepLoading set, only HideLoading_Force takes the overlay down.
	/// </summary>
	public void ShowLoading(bool isKeepLoading) {
		mIsKeepLoading = isKeepLoading;
		Loading.SetActive(true);
	}

	public void HideLoading() {
		if(!mIsKeepLoading) {
			Loading.SetActive(false);
		}
	}

	public void HideLoading_Force() {
		mIsKeepLoading = false;
		Loading.SetActive(false);
	}
}
