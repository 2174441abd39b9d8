/// <summary>
/// Screen places of the message panel.
/// </summary>
public enum MsgLocation { TOP_LEFT, TOP_RIGHT, BOTTOM_CENTER };
