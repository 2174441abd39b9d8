/// <summary>
/// Screen edge a touch button's x is measured from.
/// </summary>
public enum AlignWidth { Left, Right };
