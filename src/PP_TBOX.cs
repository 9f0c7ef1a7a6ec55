/// <summary>
/// A plain data row whose two fields, opened and need_star, stay strings.
/// </summary>
public class PP_TBOX {
	public string opened;
	public string need_star;
}
