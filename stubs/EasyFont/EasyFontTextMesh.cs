// Stand-in for Easy Font, a text renderer: the text a label shows, and its mesh refresh.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour {
	public string Text;

	public void RefreshMeshEditor() {
	}
}
