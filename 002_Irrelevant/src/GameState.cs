/// <summary>
/// States of the gameplay.
/// </summary>
public enum GameState { };
