/*
 * Reacts to the player entering a camera's view volume: it raises every alarm, stops the camera's
 * sweep and then pulses the view cone's transparency in red.
 */
using UnityEngine;

public class CCTVcolliderScript : MonoBehaviour {
	
	public Renderer camFocus;
	
	private Color color;
	
	private bool playerHit = false;
	
	bool alphaUp = true;
	float alpha = 20.0f;
	
	public CCTVcamScript camObject;

	public Transform camTransformDummy;

	private CamMoveOnCaughtbyGuardScript camComponent;
	private bool spanToCam = false;
	
	// Use this for initialization
	void Start () {

		// The helper component is added at runtime, and its reference is used on the first alarm
		// to pan the view toward camTransformDummy.
		gameObject.AddComponent<CamMoveOnCaughtbyGuardScript>();
		camComponent = gameObject.GetComponent<CamMoveOnCaughtbyGuardScript>();

		if(camFocus != null){
			color.r = 0.196078455f;
			color.g = 0.274509817f;
			color.b = 0.117647067f;
			color.a = 0.117647067f;
			
			camFocus.material.SetColor("_Color", color);
		}		
		
		playerHit = false;
	}

	void FixedUpdate () {
		if(playerHit){
			
			// Alpha counts on a 0-255 scale in steps of 2 per fixed step and turns at the first
			// value past a bound, so it runs from 18 to 52, about 0.07 to 0.2 opacity.
			if(alphaUp){
					alpha+=2f;
					if(alpha>50f){
							alphaUp = false;
					}		
			}else{
					alpha-=2f;
					if(alpha<20f){
							alphaUp = true;
					}		
			}
			
			if(camFocus != null){
				color.a = alpha/255;
				camFocus.material.SetColor("_Color", color);
			}

		}
	}

	void OnTriggerEnter(Collider other){
		
		if(other.gameObject.tag == "Player"){
			GameObject[] keys = GameObject.FindGameObjectsWithTag("AlarmSystem");
			
			if(keys.Length >0){
				for (int i = 0; i < keys.Length; i++)
				{
					if(keys[i]!=null){
						keys[i].SendMessage("RaiseAlarm",this.gameObject.transform.position, SendMessageOptions.DontRequireReceiver);
						// spanToCam makes the camera pan happen once, and only when at least one
						// non-null alarm object exists.
						if(!spanToCam){
								camComponent.SpanCameraToGuard(camTransformDummy, camObject.transform);
								spanToCam = true;
						}
					}
				}
				
			}
			
			// The red colour is only stored here; FixedUpdate writes it to the material on the
			// next physics step.
			if(!playerHit){
				color.r = 1f;
				color.g = 0.117647067f;
				color.b = 0f;
				color.a = alpha/255;
				playerHit = true;
			}
			
			if(camObject!=null)
					{
					// Only the sweep stops; unlike SetCamOFF, the cone and collider stay active.
					camObject.camInMotion = false;
					}
			
		}
	}
	
}
