using UnityEngine;

/// <summary>
/// Serializable so Unity can show and save each sequence entry inline in the inspector of whatever
/// holds a list of them.
/// </summary>
[System.Serializable]
public class Sequence
{
	// could be used later on to identify sequences
	public int m_SequenceId;
	
	// which SPECIFIC sequence script should be loaded from DATA
	public GameSequence m_Sequence;

	// what KIND of sequence should be loaded from DATA?
	public GameSequenceType m_Type;

	public GameObject m_SequenceObj;
	
	/// <summary>
	/// Hidden from the inspector and starts null; it is only filled in at runtime.
	/// </summary>
	[HideInInspector]
	public LevelData m_savedData = null;
}
