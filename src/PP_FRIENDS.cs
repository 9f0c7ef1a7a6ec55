/// <summary>
/// One friend's entry from the server's friend list, every value a string.
/// </summary>
public class PP_FRIENDS {
	public string uid;
	public string fb_fname;
	public string game_level;
	public string star_point;
	public string waiting;
}
