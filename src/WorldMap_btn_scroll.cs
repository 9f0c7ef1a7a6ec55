using UnityEngine;

/// <summary>
/// Holds a board reference but calls nothing on it here.
/// </summary>
public class WorldMap_btn_scroll : MonoBehaviour {

	public WorldMap_Ranking_Board mWorldMap_Ranking_Board;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
