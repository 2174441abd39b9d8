using UnityEngine;

/// <summary>
/// Unholsters the weapon and optionally ends the current sequence when this object starts.
/// </summary>
public class DonJumpsOutController : MonoBehaviour {
	public GameSequence currentSequence;
	public bool endSequence=false;
	
	// Use this for initialization
	void Start () {
		Debug.Log("Don Jumps Out");
		// Weapon state is changed before the sequence may end.
		TPSController._state.m_weaponManager.ToggleHolstering(false);
		EndSequence();
	}	
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void EndSequence()
	{
		// Ends the sequence only when the flag is set and a sequence is assigned.
		if ( endSequence && currentSequence != null ){
			Debug.Log("END Sequence");
			currentSequence.TriggerSequenceEnd( true );
		}
	}
}
