using UnityEngine;

public class SylvesterRunsOutController : MonoBehaviour {
	
	public GameSequence currentSequence = null;
	public bool endSequence = false;
		
	// Use this for initialization
	void Start () {
		Debug.Log("Sylvester runs out");
		EndSequence();
	}

	// Update is called once per frame
	void Update () {
	
	}
	private void EndSequence()
	{
		if (endSequence && currentSequence != null)
		{
			Debug.Log("END Sequence");
			currentSequence.TriggerSequenceEnd(true);
		}
	}
}
