/// <summary>
/// The player's data for the run: the server's game info and the stage being played.
/// </summary>
public class PP_GamePlayDatas {
	public static PP_GAMEINFO GAMEINFOs;
	public static string MyFBID;
	public static int GameStageNum = 0;

	public static bool Is_Item_MaggicPudding = false;
	public static bool Is_Item_ExtraMoves = false;
	public static bool Is_Item_DoublePoints = false;
	public static bool Is_Item_BonusMoves = false;
}
