/// <summary>
/// A plain wrapper around an array of PP_TBOX rows.
/// </summary>
public class PP_TBOXINFO {
	public PP_TBOX[] TBOXs;
}
