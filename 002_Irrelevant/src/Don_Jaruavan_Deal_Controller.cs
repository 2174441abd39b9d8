using UnityEngine;


/// <summary>
/// Optionally ends the current sequence as soon as this object starts.
/// </summary>
public class Don_Jaruavan_Deal_Controller : MonoBehaviour {	
	public GameSequence currentSequence;
	public bool endSequence=false;

	// Use this for initialization
	void Start () {		
		EndSequence();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void EndSequence() {
		// Does nothing unless endSequence is set and a sequence is assigned.
		if ( endSequence && currentSequence != null ) currentSequence.TriggerSequenceEnd( true );
	}
}
