/// <summary>
/// A plain data row pairing a uid with a best score, both kept as strings.
/// </summary>
public class PP_RANK {
	public string uid;
	public string best_score;
}
