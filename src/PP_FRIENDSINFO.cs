/// <summary>
/// Holds the friend entries that form the game info's FRIENDSINFO part.
/// </summary>
public class PP_FRIENDSINFO {
	public PP_FRIENDS[] FRIENDSs;
}
