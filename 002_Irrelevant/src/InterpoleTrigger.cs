using UnityEngine;

/// <summary>
/// Filters trigger enter and exit events down to colliders tagged car and holds a Lvl6_2_Seq6
/// reference set in the inspector.
/// </summary>
public class InterpoleTrigger : MonoBehaviour {
	public Lvl6_2_Seq6 seq6;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter(Collider collisionObj)
	{		
		
			if(collisionObj.gameObject.tag == "car")
			{
				
			}
	}
	
	void OnTriggerExit(Collider collisionObj)
	{		
		
			if(collisionObj.gameObject.tag == "car")
			{
				
			}
	}
}
