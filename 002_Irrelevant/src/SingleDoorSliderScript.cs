/*
 * Slides door sideways by doorSlideDistance in its local space. OpenDoor and CloseDoor only set
 * the direction and the start point. FixedUpdate then steps the door by doorSlideSpeed until it is
 * that far from the start point. Both calls are ignored while the door is moving, and each works
 * only from the opposite open state.
 */
using UnityEngine;
using System.Collections;

public class SingleDoorSliderScript : MonoBehaviour
{
	private Transform doorTransform;
	public GameObject door;
	public float doorSlideDistance = 1.2f;
	public float doorSlideSpeed = 0.03f;
	public float gateCloseDelay = 2f;
	private bool canSlide;
	private bool isOpen;
	private bool isMoving;
	public bool moveLeft = true;
	private bool movingLeft;
	private bool startGateClose;
	private Vector3 initPos;
	private Vector3 finalPos;
	
	// Use this for initialization
	void Start ()
	{
		doorTransform = door.transform;
		// Keeps the configured direction, because moveLeft itself is flipped on every close.
		movingLeft = moveLeft;
	}
	
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		if (canSlide == false)
		{
			return;
		}
		if (startGateClose)
		{
		}
		
		Vector3 currentPos = doorTransform.localPosition;
		// initPos is reset on each open or close, so every move covers doorSlideDistance; 1.2 at
		// 0.03 per step takes 40 physics steps.
		float distance = Vector3.Distance(currentPos, initPos);
		
		if (distance < doorSlideDistance)
		{
			isMoving = true;
			
			if (moveLeft == true)
			{
				// Translate is in the door's local space, so negative x is the door's own left.
				door.transform.Translate(new Vector3(-doorSlideSpeed, 0, 0));
			}
			else
			{
				door.transform.Translate(new Vector3(doorSlideSpeed, 0, 0));
			}
		}
		else
		{
			
			isMoving = false;
		}
	}
	
	private void DoOpenCalculations(){
		
		// movingLeft holds the configured direction, so every open starts the same way.
		moveLeft = movingLeft;
		initPos = door.transform.localPosition;
		audio.Play();
		canSlide = true;
	}
	private void DoCloseCalculations(){
		// Reversing direction and restarting from the current spot slides the door back by the
		// same distance.
		moveLeft = !moveLeft;
		initPos = door.transform.localPosition;
	}
	
	public void OpenDoor ()
	{
		// Both operands are plain bools, so the non-short-circuit | gives the same result as ||.
		if (isOpen | isMoving)
		{
			return;
		}
		
		isOpen = true;
		DoOpenCalculations();
	}
	
	public void CloseDoor ()
	{
		Debug.Log("Close -- 1");
		if (!isOpen | isMoving)
		{
			return;
		}
		Debug.Log("Close -- 2");
		startGateClose = true;
		
		startGateClose = false;
		isOpen = false;
		DoCloseCalculations();
	}
	
	IEnumerator StartCloseGate()
	{
		Debug.Log("Gate will close soon");
		yield return new WaitForSeconds(gateCloseDelay);
		Debug.Log("Closing Gate");
		startGateClose = false;
		isOpen = false;
		DoCloseCalculations();
	}
}
