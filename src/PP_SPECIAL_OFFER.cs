/// <summary>
/// Dates are "yyyy-MM-dd HH:mm:ss".
/// </summary>
public class PP_SPECIAL_OFFER {
	public string start_date;
	public string end_date;
	public string left_time;
}
