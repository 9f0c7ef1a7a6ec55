using UnityEngine;

/// <summary>
/// The title scene's controller: its Facebook button, or the mark that the player is logged in.
/// </summary>
public class Loader : MonoBehaviour {
	public enum CheckFacebookLoginType { Login, LogOut }

	public GameObject BT_FacebookLogin;
	public GameObject Img_FacebookLoggedIn;

	public void CheckFacebookLogin(CheckFacebookLoginType type) {
		BT_FacebookLogin.SetActive(type == CheckFacebookLoginType.LogOut);
		Img_FacebookLoggedIn.SetActive(type == CheckFacebookLoginType.Login);
	}
}
