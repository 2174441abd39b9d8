/// <summary>
/// Direction of a screen fade: FadeIn covers the screen with the fade colour, FadeOut reveals the scene.
/// </summary>
public enum FadeType { FadeIn, FadeOut, None };
