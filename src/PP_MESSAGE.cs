/// <summary>
/// A message entry with no fields; the game info's messages deserialize into it.
/// </summary>
public class PP_MESSAGE {
}
