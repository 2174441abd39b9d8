using UnityEngine;

/// <summary>
/// Ends its sequence immediately on Start when configured to.
/// </summary>
public class MoveInToJeepController : MonoBehaviour {
	
	public GameSequence currentSequence = null;
	public bool endSequence = false;
	
	// Use this for initialization
	void Start () {
		EndSequence();
	}

	// Update is called once per frame
	void Update () {
	
	}
	private void EndSequence()
	{
		// Needs both endSequence and an assigned currentSequence.
		if (endSequence && currentSequence != null)
		{
			currentSequence.TriggerSequenceEnd(true);
			Debug.Log("Sequence 6 END");
		}
	}
}
