using UnityEngine;

/// <summary>
/// Passes ObjectiveName to the GUIMission every frame, restarting its timed display each frame.
/// </summary>
public class ObjectiveList : MonoBehaviour
{
	public string ObjectiveName ;
	public string ObjectiveNumber;
	public GUIMission txtMission;
	
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update ()
	{
		txtMission.showMessage(ObjectiveName);	
	}
}
