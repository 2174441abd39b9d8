/*
 * Keeps a truck hidden until OnTruckTrigger shows its meshes and sends it turning and driving
 * toward Target, stopping within 6 units. The trigger also slows time to a tenth for a short
 * spell, which Update restores.
 */
using UnityEngine;
using System.Collections;

public class QTETruck : MonoBehaviour {
	public float speed = 6.0f;
	public float rotationSpeed = 2.0f;
	
	public GameObject Target;
	bool start;
	public GameObject m_truckRenderer;
	
	float delaytime;
	bool onTrigger;
	
	private MeshRenderer[] m_meshRenderer;
	
	void Start () {
		m_meshRenderer = m_truckRenderer.GetComponentsInChildren<MeshRenderer>();
        foreach(MeshRenderer mesh in m_meshRenderer)    
        {
            mesh.enabled = false;
        }	
	}
	
	void Update(){
		
		if(start)
		{
		Vector3 targetPose = Target.transform.position - transform.position;
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(targetPose),rotationSpeed * Time.deltaTime);
		transform.Translate(0,0,Time.deltaTime * speed);
		
		if(Vector3.Distance(transform.position,Target.transform.position) < 6){
			Debug.Log("Truck");
			start = false;
		}
		}
		
		// Restores normal speed and the 0.02 s physics step.
		if(onTrigger && Time.time > delaytime){
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			onTrigger = false;
		}
	}
	
	public void OnTruckTrigger(bool status){
		
		foreach(MeshRenderer mesh in m_meshRenderer)    
        {
            mesh.enabled = true;
        }
		start = status;
		
		StartCoroutine(SlowMove());
	}
	IEnumerator SlowMove()
	{
		yield return new WaitForSeconds(0f);
		Time.timeScale = 0.1f;
		// 0.02 × 3 × 0.1 gives 0.006 s physics steps. Since Time.time runs on scaled time, the 0.9
		// s below lasts about 9 real seconds.
		Time.fixedDeltaTime = 0.02f * 3 * Time.timeScale;
		delaytime = Time.time + 0.9f;
		onTrigger = true;
	}
}
