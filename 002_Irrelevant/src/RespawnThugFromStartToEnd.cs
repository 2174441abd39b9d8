using UnityEngine;
using System.Collections;

/// <summary>
/// Instead of spawning a new car, this moves the existing m_ThugCarDestroy to the spawn point.
/// Eight seconds later it destroys this trigger.
/// </summary>
public class RespawnThugFromStartToEnd : MonoBehaviour {
	
	public GameObject m_thugCar;
	public GameObject m_ThugCarDestroy;
	//Where is the thug Location is spawned
	public Transform ThugCarLocation;
	//Where is the thug target
	public Transform[] target;
	//we check which thugcar is spawned
	public GameObject ThugCarSpawned;
	public Thug_CarControl carControl;
	
	//this is each thug car are spawned
	private GameObject ThugCar;
	
	float delaytime;
	bool onTrigger;
	
	void Update(){
		if(onTrigger && Time.time > delaytime){
			Time.timeScale = 1;
			onTrigger = false;
		}
	}
	
	void OnTriggerExit(Collider collider) {
		
		if(collider.gameObject.tag == "car")
		{
			
			// Any child under ThugCarSpawned stops the reset entirely.
			if(ThugCarSpawned.transform.childCount >= 1){
				return;
			}
			
			// delaytime stays 0, so Update sets timeScale to 1 on the next frame.
			onTrigger = true;
			m_ThugCarDestroy.transform.position = ThugCarLocation.position;
			m_ThugCarDestroy.transform.rotation = ThugCarLocation.rotation;

			// The trigger removes itself after 8 seconds, so the reset can happen at most once in
			// that window.
			StartCoroutine(DestroyThugCarTrigger(collider));
		}
    }
	
	//Destroy Respawn Trigger
	IEnumerator DestroyThugCarTrigger(Collider collider) {
		
		if(collider.gameObject.tag == "car")
		{
		yield return new WaitForSeconds(8);
		Destroy(this.gameObject);		
		}
	}
	
	
}
