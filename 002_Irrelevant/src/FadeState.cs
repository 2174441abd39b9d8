/// <summary>
/// Where FadeManager stands: no cover, covering, uncovering, or fully covered.
/// </summary>
public enum FadeState { NoFade, FadingIn, FadingOut, Faded };
