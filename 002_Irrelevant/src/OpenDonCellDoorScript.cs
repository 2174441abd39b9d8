using UnityEngine;

/// <summary>
/// Slides the gate along local Z until it has moved one unit, then deactivates this object.
/// </summary>
public class OpenDonCellDoorScript : MonoBehaviour {

	public GameObject gate;
	private float localY;
	public float speed = 1;
	
	// Use this for initialization
	void Start () {
		// Local Z is the start point, despite the field name.
		localY = gate.transform.localPosition.z;
	}
	
	// Update is called once per frame
	void Update () {
		if(Mathf.Abs(gate.transform.localPosition.z - localY) < 1)
		{
			// speed is units per frame, not per second, so the opening time depends on frame rate.
			gate.transform.Translate(0,0,speed);
		}
		else
		{
			gameObject.SetActiveRecursively(false);
		}
	}
}
