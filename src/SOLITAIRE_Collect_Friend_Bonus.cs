/// <summary>
/// The friend-bonus answer read from XML, with the reward kept as a string.
/// </summary>
public class SOLITAIRE_Collect_Friend_Bonus {
	public string collect_reward;
}
