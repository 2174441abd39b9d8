/// <summary>
/// A quicktime state waits for a key, shows a comic panel, or ends the sequence.
/// </summary>
public enum QuicktimeStateType { Input, ComicPanel, End };
