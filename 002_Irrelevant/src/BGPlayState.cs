/// <summary>
/// Whether a BGM manager is playing a cue before its track or the track itself.
/// </summary>
public enum BGPlayState { Cueing, Playing };
