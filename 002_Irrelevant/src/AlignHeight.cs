/// <summary>
/// Screen edge a touch button's y is measured from.
/// </summary>
public enum AlignHeight { Top, Bottom };
