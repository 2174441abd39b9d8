/*
 * Runs an over-the-shoulder camera. Each late update adds camera-stick input to yaw x and pitch y,
 * and publishes yaw as targetYRotation so the player provider turns the body. It then places the
 * camera beside a pivot above the player, raising the pivot and pulling the camera in when
 * geometry blocks the view, and narrows the field of view while aiming. Shakes work by offsetting
 * the pivot height. Orbit mode, which stops the body turning, ends once the player moves, aims or
 * fires. Without a target or player, the component destroys itself on init.
 */
using UnityEngine;

public class BeamWalkCameraProvider : CameraProvider 
{
    private BeamWalkProvider m_basePlayer;

	public Transform target;
	public Transform player;
	/// <summary>
	/// Degrees per second per unit of stick input; aimSpeed replaces it while aiming and maxSpeed
	/// caps the result.
	/// </summary>
	public Vector2 speed = new Vector2(135.0f, 135.0f);
	public Vector2 aimSpeed = new Vector2(70.0f, 70.0f);
	public Vector2 maxSpeed = new Vector2(100.0f, 100.0f);
	public float yMinLimit = -90;
	public float yMaxLimit = 90;
	public float xLimit = 30.0f;
	public float normalFOV = 60;
	public float zoomFOV = 30;
	public float lerpSpeed = 8;

    private float x = 0.0f;

	public float y = 0;
	private float distance = 2.0f;

	private Transform camTransform;
	private Quaternion rotation ;
	private Vector3  position ;

	public Vector2 targetOffset = new Vector2 (0.5f, 0.5f);
    private float deltaTime;
    private Quaternion originalPlayerRotation;

	public bool orbit = false;

    public LayerMask hitLayer;
    private Vector3 cPos;

    /// <summary>
    /// x weights target.forward and z weights target.right; y is ignored and the sum is normalized.
    /// </summary>
    public Vector3 normalDirection;
    public Vector3 aimDirection;
    public Vector3 crouchDirection;
    public Vector3 aimCrouchDirection;

    private PlayerState _state;

    public float normalHeight, crouchHeight;
    public float normalAimHeight, crouchAimHeight;
    /// <summary>
    /// maxHeight is the pivot height approached when an obstacle sits close behind.
    /// </summary>
    public float minHeight, maxHeight;

    public float normalDistance, crouchDistance;
    public float normalAimDistance, crouchAimDistance;
    public float minDistance, maxDistance;
    private float targetDistance;

    private Vector3 camDir;
    private float targetHeight;

    public float maxShake = 2;
    public float minShakeSpeed;
    public float maxShakeSpeed;
    private float shakeSpeed = 2;
    public float minShake;
    private float cMaxShake;
    public int minShakeTimes;
    public int maxShakeTimes;
    /// <summary>
    /// Number of direction reversals after which a shake ends.
    /// </summary>
    private int shakeTimes = 8;
    public float maxShakeDistance;
    private bool shake;
    /// <summary>
    /// Offset magnitude that triggers the next reversal.
    /// </summary>
    private float cShakePos;
    private float cShake;
    private float cShakeSpeed;
    private int cShakeTimes;


    public Transform radar;
    public Transform radarCamera;

    private DepthOfField34 _depthOfFieldEffect;

    public float snapBreakDistance = 20;

    public Transform m_InitTransform;

	public override void Initialize(CameraController a_camera, PlayerController a_player)
    {
        base.Initialize(a_camera, a_player);

        m_basePlayer = (BeamWalkProvider)m_player.CurrentProvider;

		_state = TPSController._state;

        Debug.Log("Base Camera Init");
		
	    InitCamera ();
	}

    public override void DeInitialize()
    {
        base.DeInitialize();
    }


    void GoToOrbitMode(bool state)
    {
        orbit = state;
    }
   
 
	/// <summary>
	/// Any movement input, aim or fire drops out of orbit mode.
	/// </summary>
	public override void OnCameraUpdate()
    {
        if (m_initialized)
        {
            Vector2 input = m_inputManager.getAxis(GameJoystick.Movement);
            if (orbit)
            {
                if (input.x != 0 || input.y != 0 || _state.aim || _state.fire)
                {
                    GoToOrbitMode(false);
                }
            }
        }
	}

	private bool m_inputMoved = false;
	private float camIdleTimer = 0f;
    private float snapMoveX = 0;
    private float snapMoveY = 0;
 
    public override void OnCameraLateUpdate()
    {
        if (m_initialized)
        {
            deltaTime = Time.deltaTime;


            // Input updates the angles, RotatePlayer publishes yaw, and CameraMovement then builds
            // this frame's offset from them.
            GetInput();
            RotatePlayer();
            CameraMovement();
            DepthOfFieldControl();
        }
    }

    private void DepthOfFieldControl()
    {
        if (_depthOfFieldEffect == null)
            return;

        if (m_basePlayer == null)
            return;

        // This only switches the effect off when not aiming; nothing here turns it on.
        if (!_state.aim)
        {
            if (_depthOfFieldEffect.enabled)
                _depthOfFieldEffect.enabled = false;
        }
    }

    private void RotatePlayer()
    {
        if (!orbit)
        {
            // Outside orbit mode the body follows the camera yaw; in orbit mode it keeps its
            // heading.
            _state.targetYRotation = x;
        }
    }

    private void ResetCam()
    {
        x = player.eulerAngles.y;
    }

    /// <summary>
    /// Shake state is reset first. If target or player is missing, the component removes itself
    /// before anything else.
    /// </summary>
    void InitCamera()
    {
        cShakeTimes = 0;
        cShake = 0;
        cShakeSpeed = shakeSpeed;

        if (target == null || player == null)
        {
            Destroy(this);
            return;
        }


        // Unparenting keeps the target from being moved by its former parent; CameraMovement
        // positions it every frame.
        target.parent = null;

        transform.position = target.position + -target.forward * distance;
        transform.LookAt(target);
        camTransform = transform;
        Vector3 angles = camTransform.eulerAngles;
        x = angles.y;
        y = angles.x;
        originalPlayerRotation = player.rotation;
        targetDistance = normalDistance;
        cPos = player.position + new Vector3(0, normalHeight, 0);
	}


    private void UpdateTarget()
    {
        
       float dot = 1 - ((y+85) / 170);

       _state.aimTarget.position = camera.ScreenToWorldPoint(new Vector3(Screen.width * targetOffset.x, Screen.height * (0.4f + (dot*0.16f)), 10));
    }


    private void CameraMovement()
    {
        if (_state.aim)
        {
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, zoomFOV, deltaTime * lerpSpeed);
            camDir = aimDirection.x * target.forward + aimDirection.z * target.right;
            targetHeight = normalAimHeight;
            targetDistance = normalAimDistance;
        }
        else
        {
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, normalFOV, deltaTime * lerpSpeed);
            camDir = normalDirection.x * target.forward + normalDirection.z * target.right;
            targetHeight = normalHeight;
            targetDistance = normalDistance;
        }

        // Normalizing lets targetDistance alone set how far the camera sits.
        camDir = camDir.normalized;

        HandleCameraShake();


        cPos = player.position + new Vector3(0, targetHeight, 0);

        RaycastHit hit;
        Ray ray = new Ray(cPos, camDir);

        // When the path is blocked, the pivot rises toward maxHeight the closer the hit is.
        // Example: minDistance 0.5, targetDistance 2.5 and a hit at 1.1 give 0.25, so the pivot
        // moves 75% of the way to maxHeight.
        if (Physics.Raycast(ray, out hit, targetDistance + 0.2f, hitLayer))
        {
            float dif = hit.distance - 0.1f ;
            dif -= minDistance;
            dif /= (targetDistance - minDistance);

            targetHeight = Mathf.Lerp(maxHeight, targetHeight, Mathf.Clamp(dif,0,1));

            cPos = player.position + new Vector3(0, targetHeight, 0);
        }

        ray = new Ray(cPos, camDir);       
        // The second cast from the raised pivot stops the camera 0.1 short of any hit.
        if (Physics.Raycast(ray, out hit, targetDistance +0.2f, hitLayer))
        {
            targetDistance = hit.distance - 0.1f;
        }

        snapMoveX = 0;
        snapMoveY = 0;
       
            
        // Shifting the look point sideways by the offset's right component makes the camera look
        // along the target's forward axis with the player off-centre.
        Vector3 lookPoint = cPos;
        lookPoint += target.right * Vector3.Dot(camDir * (targetDistance), target.right);


        camTransform.position = Vector3.Lerp(camTransform.position ,cPos + camDir * targetDistance, lerpSpeed * deltaTime);
        camTransform.LookAt(lookPoint);

      

        Quaternion rot = Quaternion.LookRotation(lookPoint - camTransform.position);
        camTransform.rotation = Quaternion.Slerp(camTransform.rotation, rot, lerpSpeed * deltaTime);

        // The target becomes the pivot with the current yaw and pitch, and the next frame's offset
        // is built from its axes.
        target.position = cPos;
        target.rotation = Quaternion.Euler(y, x, 0);
    }

    /// <summary>
    /// cShake moves at cShakeSpeed. Each time it passes cShakePos it reverses, is set to plus or
    /// minus cMaxShake, and counts one reversal; after shakeTimes reversals the shake stops.
    /// </summary>
    private void HandleCameraShake()
    {
        if (shake)
        {
            cShake += cShakeSpeed * deltaTime;
            if (Mathf.Abs(cShake) > cShakePos)
            {
                cShakeSpeed *= -1;
                cShakeTimes++;

                if (cShakeTimes >= shakeTimes)
                    shake = false;

                if (cShake > 0)
                    cShake = cMaxShake;
                else
                    cShake = -cMaxShake;
            }
            targetHeight += cShake;
        }
    }

    /// <summary>
    /// Strength falls with distance, and beyond maxShakeDistance nothing shakes. Example: distance
    /// 5 of 20 gives t 0.75, weighting speed, count and threshold toward their maximums.
    /// </summary>
    public void StartShake(float distance)
    {
        if(m_initialized)
        {
            float t = distance / maxShakeDistance;
            if (t > 1)
                return;

            t = Mathf.Clamp(t, 0, 1);

            t = 1 - t;

            cShakeSpeed = Mathf.Lerp(minShakeSpeed, maxShakeSpeed , t);
            shakeTimes = (int)Mathf.Lerp(minShakeTimes, maxShakeTimes, t);

            cShakeTimes = 0;

            cShakePos = Mathf.Lerp(minShake, maxShake, t);

            cMaxShake = cShakePos;

            shake = true;
        }    
    }

    public void ShakeOnce(float a_maxShake)
    {
        if (m_initialized)
        {
            // A running shake is not replaced; the tiny 0.001 threshold makes the four reversals
            // pass within a few frames.
            if (!shake)
            {
                cShakeSpeed = 1;
                cShakeTimes = 0;
                shakeTimes = 4;
                cShakePos = 0.001f;

                cMaxShake = a_maxShake;

                shake = true;
            }
        }
    }

    private void GetInput()
    {
        Vector2 speed = (_state.aim ? aimSpeed : this.speed);

        Vector2 input = m_inputManager.getAxis(GameJoystick.Camera);

        // Example: speed 135 at full tilt is capped at 100, turning 100 degrees per second.
        x += Mathf.Clamp(input.x * speed.x, -maxSpeed.x, maxSpeed.x) * deltaTime;
        y -= Mathf.Clamp(input.y * speed.y, -maxSpeed.y, maxSpeed.y) * deltaTime;

        m_inputMoved = input.x != 0 || input.y != 0;
       
        if (m_inputMoved)
            camIdleTimer = 0;
        else
            camIdleTimer += deltaTime;

        // Accumulates stick movement while a target is snapped; CameraMovement zeroes both sums
        // every frame.
        if (_state.targetSnapped)
        {
            snapMoveX += input.x;
            snapMoveY += input.y;
        }


        y = ClampAngle(y, yMinLimit, yMaxLimit);
    }

    /// <summary>
    /// Unwraps by one turn only outside ±360, then clamps; for example, -370 becomes -10 before
    /// clamping.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
   {
        if (angle < -360f)
        {
            angle += 360f;
        }

        if (angle > 360f)
        {
            angle -= 360f;
        }

        return Mathf.Clamp(angle, min, max);
    }
}
