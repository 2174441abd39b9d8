/// <summary>
/// What PlaySoundAndDestroy does when its clip ends.
/// </summary>
public enum PlaySoundMode { DestroyOnEnd };
