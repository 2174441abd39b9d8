/// <summary>
/// Single plays the first actor only; Multiple plays every actor and the camera; NoCamMultiple every actor without the camera.
/// </summary>
public enum CutsceneType { Single, Multiple, NoCamMultiple };
