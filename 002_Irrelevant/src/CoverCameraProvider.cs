/*
 * Runs an over-the-shoulder camera for a player in cover. On each late update, stick input turns
 * the yaw x and pitch y. The cover provider's aim, crouch, popped-out and end-of-cover states then
 * choose a direction, pivot height and distance. Two raycasts pull the camera up and in when
 * geometry blocks the way, and the camera eases toward the result. Initialize must run first,
 * because it caches the cover provider and the shared player state and seeds the angles. The
 * detached target transform is the pivot: its rotation, rebuilt from y and x at the end of each
 * frame, gives the forward and right axes for the next frame's direction. StartShake and ShakeOnce
 * set up a vertical oscillation that is added to the pivot height.
 */
using UnityEngine;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Providers;

/// <summary>
/// Camera provider for cover
/// </summary>
public class CoverCameraProvider : CameraProvider 
{
	public Transform target;
	public Transform player;
    /// <summary>
    /// Stick scale in degrees per second; GetInput uses aimSpeed instead while aiming, and maxSpeed
    /// caps each axis before the result is scaled by deltaTime.
    /// </summary>
    public Vector2 speed = new Vector2(135f,135f);
	public Vector2 aimSpeed= new Vector2(70f,70f);
	public Vector2 maxSpeed = new Vector2(100f,100f);
    public Vector2 minCoverTurnLimitLeft;
    public Vector2 maxCoverTurnLimitLeft;
	public Vector2 minCoverTurnLimitRight;
    public Vector2 maxCoverTurnLimitRight;
	public Vector2 minCoverTurnLimitUp;
	public Vector2 maxCoverTurnLimitUp;
	public float yMinLimit = -90;
	public float yMaxLimit = 90;
		
	//FOV
	public float normalFOV=60;
	/// <summary>
	/// zoomFOV is used while aiming or popped out of cover. Since lerpSpeed and fovLerpSpeed are
	/// multiplied by deltaTime each frame, they give an exponential approach rather than a fixed
	/// duration.
	/// </summary>
	public float zoomFOV=30;
	public float lerpSpeed=8;
	public float fovLerpSpeed=1;
	
	/// <summary>
	/// x is yaw and y is pitch in degrees. y is never clamped here.
	/// </summary>
	float x=0;
	public float y=0;
	float distance=10;
	
	Transform camTransform;
	
	Quaternion rotation = Quaternion.identity;
	
	Vector3 position;
	
	//Player lookat
	public Vector2 targetOffset = new Vector2(0.5f,0.5f);
	
	float deltaTime = 0;
	Quaternion originalPlayerRotation;
	
	public bool orbit=false;
	
	public LayerMask hitLayer;
	
	//Camera positions
	Vector3 cPos;
	
	/// <summary>
	/// Only the x and z components of these offsets are read: x scales target.forward and z scales
	/// target.right, and the sum is normalized, so their length has no effect.
	/// </summary>
	public Vector3 normalDirection;
    public Vector3 aimDirection;
    public Vector3 crouchDirection;
    public Vector3 aimCrouchDirection;
	public Vector3 coverNormalDirection;
	public Vector3 coverEndLeftDirection;
	public Vector3 coverEndRightDirection;
	public float positionLerp=1;
	
	//Targetting
	PlayerState _state;
	
	//Tresholds
	public float normalHeight,coverNormalHeight,crouchHeight,normalAimHeight,crouchAimHeight,minHeight,maxHeight;
	public float normalDistance,coverNormalDistance,crouchDistance,normalAimDistance,crouchAimDistance,minDistance,maxDistance;
	
	float targetDistance;
	Vector3 camDir;	
	float targetHeight;
	
	//Shake
	public float maxShake = 2.0f;
	/// <summary>
	/// cShake is the current vertical offset and cShakePos is the bound that reverses it.
	/// cShakeTimes counts reversals up to shakeTimes.
	/// </summary>
	float shakeSpeed = 2.0f;
	int shakeTimes = 8;
	public float minShakeSpeed=1;
	public float maxShakeSpeed=5;	
	
	public float minShake=0.01f;
	float cMaxShake;
	
	public int minShakeTimes=4;
	public int maxShakeTimes=14;
	
	public float maxShakeDistance=4;
	
	bool shake=false;
	float cShakePos;
	float cShake;
	float cShakeSpeed;
	int cShakeTimes;
	
	public Transform radar;
	public Transform radarCamera;

	/// <summary>
	/// Private references
	/// </summary>
	
	DepthOfField34 _depthOfFieldEffect;
	public Transform m_InitTransform;
	CoverPlayerProvider m_coverProvider;
	
	public override void Initialize (CameraController a_camera, PlayerController a_player)
	{
		base.Initialize(a_camera, a_player);
		
		// An explicit cast, so this throws if the player's current provider is not a
		// CoverPlayerProvider.
		m_coverProvider = (CoverPlayerProvider)m_player.CurrentProvider;
		
		_state = TPSController._state;
		InitCamera();
	}
	
	public override void DeInitialize ()
	{
		base.DeInitialize();
		
		m_coverProvider = null;
	}
	
	void GoToOrbitMode(bool state)
	{
		orbit=state;
	}
	
	public override void OnCameraUpdate ()
	{
		if (m_initialized)
		{
			Vector2 axis = m_inputManager.getAxis(GameJoystick.Movement);
			
			if (orbit)
			{
				if (axis.x!=0 || axis.y!=0 || _state.aim || _state.fire) 
				{
					GoToOrbitMode(false);
				}
			}
		}	
	}
	
	public override void OnCameraLateUpdate ()
	{	
		if (m_initialized)
		{
			deltaTime = Time.deltaTime;
			
			// Input updates x and y before CameraMovement writes them into target.rotation at the
			// end of the frame.
			GetInput();
			RotatePlayer();
			
			CameraMovement();
			DepthOfFieldControl();
		}
	}
	
	void InitCamera()
	{
		cShakeTimes=0;
		cShake=0;
		cShakeSpeed=shakeSpeed;
		
		_depthOfFieldEffect = gameObject.GetComponent<DepthOfField34>();
		
		if (target==null || player==null) 
		{
			// The component removes itself if either transform is missing, and the method stops
			// before any state that depends on them is set up.
			Destroy(this);
			return;
		}
		
		// Unparented so the pivot only moves where CameraMovement puts it.
		target.parent=null;
		
		camTransform = transform;
		Vector3 angles=camTransform.eulerAngles;
		
		x=angles.y;
		y=angles.x;
		
		originalPlayerRotation=player.rotation;
		
		targetDistance=normalDistance;
		
		cPos=player.position+new Vector3(0,normalHeight,0);
		Debug.Log("Init tran"+m_InitTransform);
		if (m_InitTransform!=null)
		{
			camTransform.position=m_InitTransform.position;
			camTransform.rotation=m_InitTransform.rotation;
			
			x=m_InitTransform.eulerAngles.y;
			y=m_InitTransform.eulerAngles.x;
			
			// Cleared so the starting pose applies only to the first activation.
			m_InitTransform = null;
		}
		
	}	
	
	void UpdateTarget(){
		// Maps pitch from -85..85 onto 1..0. For example, y = 0 gives 0.5, so the aiming point
		// sits at 0.3 + 0.12 = 0.42 of screen height.
		float aimSpeed=1- (y+85)/170;
		
		//NormalView
		if (!_state.crouch){
			//Aiming to object
			if (_state.aim){
				//Aim to crosshair
				 _state.aimTarget.position=camera.ScreenToWorldPoint(new Vector3(Screen.width*0.5f, Screen.height*(0.3f+aimSpeed*0.24f) , 10));
			}else{
                _state.aimTarget.position=camera.ScreenToWorldPoint(new Vector3(Screen.width*targetOffset.x, Screen.height*(0.4f+aimSpeed*0.16f) , 10));
			}			
		//Crouching views	
		}else{
			//Aiming to object
			if (_state.aim){
				//Aim to crosshair
				_state.aimTarget.position=camera.ScreenToWorldPoint(new Vector3(Screen.width*0.7f, Screen.height*(0.3f+aimSpeed*0.24f) , 10));
			}else{
                _state.aimTarget.position=camera.ScreenToWorldPoint(new Vector3(Screen.width*(0.7f), Screen.height*(0.4f+aimSpeed*0.16f) , 10));
			}
		}
	}
	
	void CameraMovement(){
		if (_state.aim){
			camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, zoomFOV, deltaTime * fovLerpSpeed);
			
			if (_state.crouch){
				camDir=(aimCrouchDirection.x*target.forward+aimCrouchDirection.z*target.right);

				targetHeight=crouchAimHeight;
				targetDistance=crouchAimDistance;
			}else{
				camDir=(aimDirection.x*target.forward+aimDirection.z*target.right);

				targetHeight=normalAimHeight;
				targetDistance=normalAimDistance;
			}
		}
		else{
			// Popping out of cover zooms even without aiming.
			if(m_coverProvider.poppedOutCover)
			{
				camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, zoomFOV, deltaTime * fovLerpSpeed);
			}
			else
			{
				camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, normalFOV, deltaTime * fovLerpSpeed);
			}
			
			if(!m_coverProvider.endOfCover)
			{
				camDir=(coverNormalDirection.x*target.forward+coverNormalDirection.z*target.right);
				targetHeight=coverNormalHeight;
				targetDistance=coverNormalDistance;
			}
			else
			{
				targetHeight=coverNormalHeight;
				targetDistance=coverNormalDistance;
				
				if (m_coverProvider.endCoverDirection == MovementDirection.Left)
				{
					camDir = (coverEndLeftDirection.x*this.target.forward + coverEndLeftDirection.z*this.target.right);
				}
				else
				{
					camDir = (coverEndRightDirection.x*this.target.forward + coverEndRightDirection.z*this.target.right);
				}
			}
				
		}
		
		//Normalize dirs
		camDir=camDir.normalized;
		
		// Shake runs before the pivot is placed, so it moves the pivot height and not only the
		// camera.
		HandleCameraShake();	
		
		//Do raycasting
		cPos=player.position+new Vector3(0,targetHeight,0);
		
		//Debug raycast
		Debug.DrawLine(cPos,cPos+camDir*(targetDistance+0.2f),Color.red);

		//Corner raycast
		RaycastHit hit;
		
		// A hit pulls the pivot up. The hit distance minus 0.1 is mapped onto 0..1 between
		// minDistance and targetDistance, and the height is lerped from maxHeight toward
		// targetHeight. For example, with a hit at 2.1, minDistance 1 and targetDistance 3: (2.0 -
		// 1) / 2 = 0.5, which gives the height halfway between the two.
		if(Physics.Raycast(cPos, camDir, out hit, targetDistance+0.2f, hitLayer))
		{
			float hitDistance=hit.distance-0.1f;
			
			//Normalize the distance to (0,1)
			hitDistance-=minDistance;
			hitDistance/=(targetDistance-minDistance);
            targetHeight = Mathf.Lerp(maxHeight, targetHeight, Mathf.Clamp(hitDistance, 0f, 1f));
            
            cPos=player.position+new Vector3(0,targetHeight,0);
		}

		//Distance raycast
		if(Physics.Raycast(cPos, camDir, out hit, targetDistance+0.2f, hitLayer))
		{
			// Cast again from the raised pivot, and the camera is kept 0.1 short of whatever it
			// hits.
			targetDistance=hit.distance-0.1f;
		}
		
		if (radar!=null)
		{
			radar.position=cPos;
			radarCamera.rotation=Quaternion.Euler(90,x,0);
		}
		
		//Look at look target
		Vector3 lookTarget = cPos;
		// The pivot is shifted sideways by the right-hand part of the offset, so the camera looks
		// straight ahead past the shoulder instead of turning toward the player.
		lookTarget += target.right * Vector3.Dot (camDir * targetDistance, target.right);
		
		//Move camera
		camTransform.position=Vector3.Lerp(camTransform.position, (cPos+camDir*(targetDistance)), deltaTime * lerpSpeed);
		
		//Look at look target
		camTransform.LookAt(lookTarget);		
		
		//Rotation
		target.position=cPos;
		// Written last, so the next frame's camDir uses this frame's angles.
		target.rotation=Quaternion.Euler(y,x,0);
		
	}
	
	void HandleCameraShake(){
		if (shake){
			// cShake ramps at cShakeSpeed. Once its magnitude passes cShakePos, the direction
			// flips, a reversal is counted and cShake snaps to plus or minus cMaxShake. The shake
			// ends after shakeTimes reversals.
			cShake+=cShakeSpeed*deltaTime;
			if (Mathf.Abs(cShake) > cShakePos){
				cShakeSpeed*=-1.0f;
				
				cShakeTimes++;
				if (cShakeTimes >= shakeTimes) {
					shake=false;
				}
				
				if (cShake > 0) {
					cShake=cMaxShake;
				}
				else
				{
					cShake=-cMaxShake;
				}
			}
			
			targetHeight+=cShake;
		}		
	}
	
	public void StartShake(float distance){
		// Intensity falls with distance, and anything beyond maxShakeDistance is ignored. For
		// example, with distance 1 and maxShakeDistance 4: 1 - 0.25 = 0.75, which gives speed
		// lerp(1,5) = 4, shakeTimes (int)11.5 = 11 and bound lerp(0.01,2) ≈ 1.50.
		float hitDistance=distance/maxShakeDistance;
		
		if (hitDistance>1) return;
		
		hitDistance=Mathf.Clamp(hitDistance,0,1);
		hitDistance=1-hitDistance;
		
		cShakeSpeed=Mathf.Lerp(minShakeSpeed,maxShakeSpeed,hitDistance);
		shakeTimes=(int)Mathf.Lerp(minShakeTimes,maxShakeTimes,hitDistance);
		
		cShakeTimes=0;
		
		cShakePos=Mathf.Lerp(minShake,maxShake,hitDistance);
		cMaxShake=cShakePos;
		
		shake=true;
	}
	
	public void ShakeOnce(float a_maxShake)
	{
		// Does nothing while a shake is already running. The 0.001 bound is passed almost at once,
		// so cShake snaps to plus or minus a_maxShake and four reversals end it.
		if (!shake)
		{
			cShakeSpeed = 1.0f;
			cShakeTimes = 0;
			shakeTimes = 4;
			cShakePos = 0.001f;
			cMaxShake = a_maxShake;
			
			shake = true;
		}
	}
	
	/// <summary>
	/// Get the input and rotate the player
	/// </summary>
	void GetInput()
	{

		Vector2 speed =_state.aim ? aimSpeed : this.speed;
		
		Vector2 axis = m_inputManager.getAxis(GameJoystick.Camera);
		// For example, full stick gives 135 °/s, which maxSpeed caps at 100 °/s. Pitch is
		// subtracted, so pushing up lowers y, and kept within yMinLimit and yMaxLimit.
		x += Mathf.Clamp(axis.x * speed.x, -maxSpeed.x, maxSpeed.x) * deltaTime;
		y = ClampAngle(y - Mathf.Clamp(axis.y * speed.y, -maxSpeed.y, maxSpeed.y) * deltaTime, yMinLimit, yMaxLimit);
	}
	
	/// <summary>
	/// Handles depth of field effects
	/// </summary>
	void DepthOfFieldControl()
	{
		if (_depthOfFieldEffect==null) return;
		
		if (_state.aim){
			if (!_depthOfFieldEffect.enabled){

			}
		//if not aiming, disable DOF
		}else{
			// DOF is only ever switched off here; while aiming, its state is left as it is.
			if (_depthOfFieldEffect.enabled){
				_depthOfFieldEffect.enabled=false;
			}
		}
	}
	
	/// <summary>
	/// find the angle between the player to the target, and set it to target
	/// </summary>
	void RotatePlayer()
	{
		// Passes the camera yaw to the shared state as the player's target facing, except in orbit
		// mode.
		if (!orbit) _state.targetYRotation=x;
	}
	
	/// <summary>
	/// Clamps the angle.
	/// </summary>
	/// <returns>
	/// The angle.
	/// </returns>
	/// <param name='angle'>
	/// Angle.
	/// </param>
	/// <param name='min'>
	/// Minimum.
	/// </param>
	/// <param name='max'>
	/// Max.
	/// </param>
	static float ClampAngle(float angle, float min, float max) {
		// Wraps only once. For example, 370 becomes 10 and is then clamped, while -800 becomes
		// -440 before clamping.
		if (angle < -360f) {
			angle += 360f;
		}
			
		if (angle > 360f) {
			angle -= 360f;
		}

		return Mathf.Clamp(angle, min, max);
	}
}
