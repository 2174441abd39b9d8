/// <summary>
/// Which foot's AudioSource plays the next footstep; the providers alternate them.
/// </summary>
public enum Footstep { Left, Right }
