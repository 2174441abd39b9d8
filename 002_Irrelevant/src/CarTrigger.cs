/*
 * Watches trigger contacts against the colliders listed in obs and tells this object and its
 * parents through OnNavigateEvent: false while a listed collider stays inside, true when it
 * leaves.
 */
using UnityEngine;

public class CarTrigger : MonoBehaviour {

	public Collider[] obs;
	public LayerMask lm_grab_layer;
	public int i_grab_layer;
	public GameObject main;
	private bool navigate;
	// Use this for initialization
	void Awake ()
	{
		navigate = true;
		i_grab_layer = lm_grab_layer.value;
	}
	
	void Update () {
		
	}
	void OnTriggerStay(Collider collision){
		// Matches by GameObject, so a duplicate entry in obs sends the message twice.
		foreach (Collider ob in obs){
			if (collision.gameObject == ob.gameObject){
				Debug.Log("inside car trigger dot cs");
				SendMessageUpwards("OnNavigateEvent", false);
			}
		}
		
	}
	
	void OnTriggerExit(Collider collision){
		foreach (Collider ob in obs){
			if (collision.gameObject == ob.gameObject){
				SendMessageUpwards("OnNavigateEvent", true);
			}
		}
	}
	
	void OnNavigateEvent(bool a_navigate){
		navigate = a_navigate;
	}
	
	public bool GetNavigate(){
		return navigate;
	}
}
