/// <summary>
/// Holds the message entries that form the game info's MESSAGEINFO part.
/// </summary>
public class PP_MESSAGEINFO {
	public PP_MESSAGE[] MESSAGEs;
}
