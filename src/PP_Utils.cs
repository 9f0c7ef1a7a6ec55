using System.Globalization;

/// <summary>
/// Groups a numeric string's digits with commas in every locale; empty, non-numeric or out-of-range
/// input throws.
/// </summary>
public class PP_Utils {
	/// <summary>
	/// "1200" becomes "1,200".
	/// </summary>
	public static string AddComma(string number) {
		return long.Parse(number).ToString("#,0", CultureInfo.InvariantCulture);
	}
}
