/// <summary>
/// How a one-shot sound is handled: BG is mixed into the background track, SFX follows SFX_VOLUME.
/// </summary>
public enum SoundType { BG, SFX };
