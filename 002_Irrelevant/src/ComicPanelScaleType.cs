/// <summary>
/// Which axes of a comic panel are scaled to the screen.
/// </summary>
public enum ComicPanelScaleType { Both, X_Only, Y_Only };
