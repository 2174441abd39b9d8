/*
 * Spawns a thug car when a collider tagged "car" leaves this trigger. The prefab is placed at
 * ThugCarLocation, parented under ThugCarSpawned, and given carControl and the target transforms.
 * Update sets the time scale back to 1 once Time.time passes delaytime while onTrigger is set.
 */
using UnityEngine;
using System.Collections;

public class RespawnThug : MonoBehaviour {
	
	public GameObject m_thugCar;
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
	
	public Transform camPosition;
	public bool showCameraEffect;
	
	void Update(){
		if(onTrigger && Time.time > delaytime){
			Time.timeScale = 1;
			onTrigger = false;
		}
	}
	
	void OnTriggerExit(Collider collider) {
		
		if(collider.gameObject.tag == "car")
		{
			
			// Spawned cars are parented here, so any child means one already exists and no second
			// car is made.
			if(ThugCarSpawned.transform.childCount >= 1){
				showCameraEffect = false;
				return;
			}
			
			onTrigger = true;
			
			showCameraEffect = false;
			
			ThugCar = Instantiate(m_thugCar, ThugCarLocation.position,ThugCarLocation.rotation) as GameObject;
			ThugCar.transform.parent = ThugCarSpawned.transform;
			ThugCar.GetComponent<AIFollowThug>().m_carControl = carControl;
			// Copies by index, so the prefab's AIFollowThug target array must be at least as long
			// as target.
			for(int i=0;i<target.Length;i++)
			{
				ThugCar.GetComponent<AIFollowThug>().target[i] = target[i];
			}
			
			if(showCameraEffect){
			FollowTargetCameraProvider a_camProvider = CameraController.gameCamera.gameObject.AddComponent<FollowTargetCameraProvider>();
			
			a_camProvider.m_playerTransform = ThugCar.transform;
			a_camProvider.m_time = 2.0f;
			a_camProvider.m_camPosition = camPosition;
			
			ProviderController.providerControl.RequestChangeCameraProvider(a_camProvider);
			}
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
