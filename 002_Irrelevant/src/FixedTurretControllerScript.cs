/*
 * Sweeps a turret's yaw back and forth and, while sweeping, plays its shot sound every waitTime
 * seconds. It moves whenever gunInMotion is set. StartTurret is registered with Messenger under
 * the name held in message and sets gunInMotion again when that message is broadcast. Rotation
 * steps by angleSpeed degrees each frame, not by time.
 */
using UnityEngine;
using System.Collections;

public class FixedTurretControllerScript : MonoBehaviour {

	public float angleSpan;
	private float startAngle;
		
	public float angleSpeed = 5.0f;
	

	public bool gunInMotion = true;
	private bool isClockWise = true;
	
	private float baseAngle;
	private float yAngle;
	private float localAngle;
	
	public float range;	
	
	public GameObject gunObject;

	public float waitTime;
	private bool canShootUpdate = true;

	private AudioSource myAudio;

	public LayerMask visibleLayers = -1;

	public string message=string.Empty;
	
	// Use this for initialization
	void Start () {

		// As in the camera script, startAngle ends at 180 for any heading; for example, 30 gives
		// baseAngle 150.
		this.startAngle = this.transform.eulerAngles.y;
		this.startAngle = GetPositiveAngle(startAngle);
		this.baseAngle = 180.0f - startAngle;
		this.startAngle += baseAngle;

		Messenger<Vector3>.AddListener(this.message, new Callback<Vector3>(this.StartTurret) );
	}

	public void StartTurret(Vector3 pos){
		this.gunInMotion = true;
	}

	// Update is called once per frame
	void Update () {

		// When gunInMotion is false, neither rotation nor shooting runs, and no new Shoot
		// coroutine starts.
		if(!this.gunInMotion) return;
		
		Debug.Log("Start: "+startAngle+" + Base: "+baseAngle);

		float xAngle = this.transform.eulerAngles.x;
		this.yAngle = this.transform.eulerAngles.y;
		float zAngle = this.transform.eulerAngles.z;

		if(this.gunInMotion){
			if(isClockWise){
				if(localAngle < this.angleSpan){
					this.localAngle += this.angleSpeed;
					this.yAngle += this.angleSpeed;
				}else{
					isClockWise = false;
				}
			}else{
				if(localAngle > -(this.angleSpan)){
					this.localAngle -= this.angleSpeed;
					this.yAngle -= this.angleSpeed;
				}else{
					isClockWise = true;
				}
			}

		}

		this.transform.eulerAngles = new Vector3(xAngle, yAngle,zAngle);
		
		// canShootUpdate lets only one Shoot coroutine run at a time. It is set back only after
		// the wait and the sound, so shots are at least waitTime apart.
		if(canShootUpdate){
			canShootUpdate = false;
			StartCoroutine(Shoot());
		}
	}

	float GetPositiveAngle (float angle ) {
		
		float upAngle = angle;
		
		if(angle < 0){
			upAngle = 360 - angle;
		}
		
		return upAngle;

	}

	
	IEnumerator Shoot(){
		yield return new WaitForSeconds(waitTime);
		
		
		if(Physics.Raycast(gunObject.transform.position,gunObject.transform.forward, range)){
		}
		this.ExecuteShootProcedure();;
		canShootUpdate = true;
		
	}
	
	void ExecuteShootProcedure(){
		
		this.audio.Play();
		
	}
	
	
}
