/// <summary>
/// The side the cover player pops out to: sideways past an end of the cover, or up over half cover.
/// </summary>
public enum PopDirection
{
	Left,
	Right,
	Up
}
