/*
 * Writes "v " plus the app version into a label on start.
 */
using UnityEngine;

public class AppVersion : MonoBehaviour {
	public EasyFontTextMesh VersionText;

	void Start () {
		VersionText.Text = string.Format("v {0}", StaticSet.AppVer4Digit);
	}
}
