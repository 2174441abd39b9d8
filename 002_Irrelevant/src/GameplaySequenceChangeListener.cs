/// <summary>
/// Told of every sequence change: the sequence id and why it changed.
/// </summary>
public delegate void GameplaySequenceChangeListener(int a_sequenceId, GameplaySequenceChangeType a_changeType);
