/// <summary>
/// Holds a rank together with a FacebookManager response-string callback.
/// </summary>
public class Data_StageRankDelegate {
	public int Rank;
	public FacebookManager.ResponseStringDelegate CallBackResponseStringDelegate;
}
