using UnityEngine;

public class SylvesterBalcontController : MonoBehaviour {
	public GameObject dummySylvester;
	public GameObject aiSylvester;
	public Transform spawnPoint;
	public Transform aiPoint;
	public GameObject sylvesterTrigger;

	private Vector3 direction;//in trigger direction script
	private bool isSylvesterActive = false;
	private float speed = 0.05f;//in trigger direction script
	
	// Use this for initialization
	void Start () 
	{
		dummySylvester.gameObject.SetActiveRecursively(true);
		aiSylvester.gameObject.SetActiveRecursively(false);
		// The dummy walks in a straight line from the spawn point toward the AI point.
		direction = aiPoint.position - spawnPoint.position;
		direction.Normalize();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate () 
	{
		if(!isSylvesterActive)
		{
			// The switch happens once the dummy comes within 0.2 units of the inactive AI model,
			// so at 0.05 per step that model must lie on this line.
			if(Vector3.Distance(dummySylvester.transform.position,aiSylvester.transform.position) > 0.2f)
			{
				//move the dummy model move
				dummySylvester.transform.position += direction * speed;
			}
			else
			{
				//take ai control
				dummySylvester.gameObject.SetActiveRecursively(false);
				// The dummy is hidden and AI control takes over only once.
				aiSylvester.gameObject.SetActiveRecursively(true);
				isSylvesterActive = true;
			}
		}
		else
		{	
		}
		
	}
}
