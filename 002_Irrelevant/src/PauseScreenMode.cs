/// <summary>
/// The pause screen shown during play, or at the end of a level (no resume).
/// </summary>
public enum PauseScreenMode { Pause, End };
