using UnityEngine;

public class StartDialogs : MonoBehaviour {
	
	private bool Triggered=false;
	public TutorialMassageManager tutMan;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter( Collider a_collider  )
	{
		Destroy(this);
	}
	
	// Update is called once per frame
	void Update () {
		if(Triggered == true){
		}else{
			Triggered = false;
		}
	}
}
