/*
 * When an object with the same tag as m_collider enters the trigger, the mine spins and rises each
 * physics step until it reaches maxRaiseHeight. It then shows its explosion and is destroyed 0.3
 * seconds later.
 */
using UnityEngine;

public class LandMineControllerScript : MonoBehaviour {

	private bool isExploding=false;
	
	public GameObject explosion;
	public float maxRaiseHeight = 2;
	public float raiseSpeed = 0.01f;
	public GameObject m_collider;
	public float rotateSpeed = 10;
	
	// Use this for initialization
	void Start () {
		this.explosion.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		if(isExploding){
			StartExplosionSequence();
		}

	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag== m_collider.gameObject.tag){
			isExploding = true;
		}
	}
	
	
	void StartExplosionSequence(){
		
		this.transform.Rotate(Vector3.up * rotateSpeed);
		
		Vector3 currentPos = this.transform.position;
		
		// maxRaiseHeight is a world y value, not an offset. Starting from y 0 with raiseSpeed
		// 0.01, the rise takes 200 steps, four seconds at the default 0.02 fixed step.
		if(currentPos.y < maxRaiseHeight){
			currentPos.y += this.raiseSpeed;
			this.transform.position = currentPos;
		}else{
			this.TriggerExplosion();
		}
		
	}
	
	void TriggerExplosion(){
		
		this.explosion.SetActiveRecursively(true);
		GameObject.Destroy(this.gameObject, 0.30f);
		
	}
	
	
}
