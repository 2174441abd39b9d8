/// <summary>
/// The half of a pop the cover player is in: popping out of cover, or moving back in.
/// </summary>
public enum PopPhase
{
	PopOut,
	MoveIn
}
