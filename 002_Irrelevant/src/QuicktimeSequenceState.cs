/// <summary>
/// A quicktime sequence is in a state or running a transition.
/// </summary>
public enum QuicktimeSequenceState { State, Transition };
