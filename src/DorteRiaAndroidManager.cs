using UnityEngine;

/// <summary>
/// The Android plug-in's object; the world map only holds it.
/// </summary>
public class DorteRiaAndroidManager : MonoBehaviour {
}
