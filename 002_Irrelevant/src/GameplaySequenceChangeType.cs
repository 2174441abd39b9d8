/// <summary>
/// Why GameplayManager changed sequence, as told to its listener.
/// </summary>
public enum GameplaySequenceChangeType { Start, End, Push, Pop, ForceEnd };
