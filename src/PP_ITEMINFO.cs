/// <summary>
/// Holds the item entries that form the game info's ITEMINFO part.
/// </summary>
public class PP_ITEMINFO {
	public PP_ITEM[] ITEMs;
}
