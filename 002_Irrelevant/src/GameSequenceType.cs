/// <summary>
/// Kind of a sequence entry, one per GameSequence script kind.
/// </summary>
public enum GameSequenceType { Gameplay, TPSGameplay, Cutscene, ComicPanel, Quicktime, Movie };
