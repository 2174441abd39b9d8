/*
 * At startup, fetches the PickUpMarker on the same GameObject and registers the three assigned
 * transforms as pick-up markers. This works because that component's Awake builds its list before
 * any Start runs.
 */
using UnityEngine;

public class AddMarker : MonoBehaviour {
	
	public Transform _PickUpObject;
	public Transform _PickUpObject1;
	public Transform _PickUpObject2;
	public Transform _ObjectivePanel;
	PickUpMarker _marker  = null;
	MessagePanel _panel = null;

	
	void Start () 
	{	
		_marker = (PickUpMarker)GetComponent("PickUpMarker");
		Debug.Log("Call Marker..");
		_marker.AddMarker(_PickUpObject, MarkerType.PICK_UP);
		_marker.AddMarker(_PickUpObject1, MarkerType.PICK_UP);
		_marker.AddMarker(_PickUpObject2, MarkerType.PICK_UP);
	}
	
	void Update () 
	{
	
	}
}
