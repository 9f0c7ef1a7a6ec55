/// <summary>
/// The server's game info, read with XmlSerializer; every value is a string as the server sends it.
/// </summary>
public class PP_GAMEINFO {
	public string game_level;
	public string level_zone;
	public string coin;
	public string ruby;
	public string star_point;
	public string xmas_event_left_time;
	public PP_SPECIAL_OFFER SPECIAL_OFFER;
	public PP_MESSAGEINFO MESSAGEINFO;
	public PP_ITEMINFO ITEMINFO;
	public PP_FRIENDSINFO FRIENDSINFO;
	public PP_TBOXINFO TBOXINFO;
}
