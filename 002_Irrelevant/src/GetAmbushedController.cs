using UnityEngine;

/// <summary>
/// Ends its sequence as soon as it starts, when endSequence is set and a sequence is assigned.
/// </summary>
public class GetAmbushedController : MonoBehaviour {
	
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
		// Both conditions must hold; with either unset the sequence is left running.
		if (endSequence && currentSequence != null)
		{
			currentSequence.TriggerSequenceEnd(true);
		}
	}
}
