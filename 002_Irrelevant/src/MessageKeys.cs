/// <summary>
/// Holds the ApplyDammageToAI message name as an instance field, not a constant.
/// </summary>
public class MessageKeys
{
	public string m_ApplyDammageToAI = "ApplyDammageToAI";
}
