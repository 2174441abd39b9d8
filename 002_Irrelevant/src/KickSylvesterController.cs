using UnityEngine;

/// <summary>
/// Ends its sequence immediately on Start when configured to.
/// </summary>
public class KickSylvesterController : MonoBehaviour {
	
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
		// A null currentSequence or a false endSequence leaves the sequence running.
		if (endSequence && currentSequence != null)
		{
			currentSequence.TriggerSequenceEnd(true);
		}
	}
}
