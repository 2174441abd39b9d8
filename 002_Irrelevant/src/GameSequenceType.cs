/// <summary>
/// Kind of a sequence entry.
/// </summary>
public enum GameSequenceType { };
