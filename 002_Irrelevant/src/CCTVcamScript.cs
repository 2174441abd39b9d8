/*
 * Sweeps a camera's yaw back and forth around its starting heading, and switches its target point,
 * collider and cone on and off as a group. Start leaves the camera off, so nothing sweeps until
 * SetCanON is called. CCTVcolliderScript can freeze the sweep by clearing camInMotion, and a
 * bullet hit on a moving camera shuts it down.
 */
using UnityEngine;

public class CCTVcamScript : MonoBehaviour {

	public float angleSpan;
	private float startAngle;
	
	public float angleSpeed = 5.0f;
	

	public bool camInMotion = true;
	
	public GameObject TargetPoint;
	
	public GameObject sparks;
	public GameObject camCollider;
	public GameObject camCone;
	
	private bool isClockWise = true;
	private float baseAngle;
	private float yAngle;
	private float localAngle;

	public int camUniqueID = -1;
	
	/// <summary>
	/// startAngle always ends at 180: a heading of 90 gives baseAngle 90, and 90 + 90 = 180.
	/// </summary>
	void Start () {
		startAngle = this.transform.eulerAngles.y;
		startAngle = GetPositiveAngle(startAngle);
		baseAngle = 180.0f - startAngle;
		startAngle += baseAngle;
		
		SetCamOFF();
	}
		
	void Update () {

		// Frames with a zero time step, such as when timeScale is 0, are skipped, so a paused game
		// does not keep sweeping.
		if(Time.deltaTime<=0) return;

		float xAngle = this.transform.eulerAngles.x;
		this.yAngle = this.transform.eulerAngles.y;
		float zAngle = this.transform.eulerAngles.z;

		if(this.camInMotion){
			if(isClockWise){
				// The step is in degrees per frame, not scaled by time. localAngle can pass the
				// span by up to one step: span 32 with speed 5 stops at 35. The frame that flips
				// direction does not move.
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

	}
	
	float GetPositiveAngle (float angle ) {
		
		float upAngle = angle;
		
		if(angle < 0){
			upAngle = 360 - angle;
		}
		
		return upAngle;
	}
	
	void OnBulletHit(BulletDamage bullet){
		// Cameras already stopped, whether by SetCamOFF or by the collider clearing camInMotion,
		// ignore hits.
		if(!camInMotion)
			return;

		camUniqueID = -1;
		
		this.sparks.SetActiveRecursively(true);
		this.audio.Play();
		this.SetCamOFF();
	}
	
	public void SetCanON(){
		this.camInMotion = true;
		this.TargetPoint.SetActiveRecursively(true);
		this.camCollider.SetActiveRecursively(true);
		this.camCone.SetActiveRecursively(true);
	}

	public void SetCamOFF(){
		this.camInMotion = false;
		this.TargetPoint.SetActiveRecursively(false);
		this.camCollider.SetActiveRecursively(false);
		this.camCone.SetActiveRecursively(false);
	}

	public void DisplayData(){

		Debug.Log("Cam Data: "+this.gameObject.name+" ID: "+camUniqueID);
	}

}
