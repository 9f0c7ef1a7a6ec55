/// <summary>
/// One item entry from the server's item info, each value a string.
/// </summary>
public class PP_ITEM {
	public string iid;
	public string price;
	public string leftCount;
	public string unlock_level;
}
