/*
 * Spins and steers the four wheel meshes each frame from the car's physics wheels, and reports
 * whether any wheel touches the ground. For a grounded wheel, slip ratios are turned into skidmark
 * and smoke strengths: marks go to Skidmarks, and smoke particles are emitted from the emitter.
 * Each wheel's state lives in a WheelVisualData entry made in Start, which Update needs to exist.
 * While a skidmark chain continues, the skid and smoke step runs at most about once per fixed
 * timestep, so the same time span is not counted twice. grounded, isSkidding and skidIntensity are
 * public outputs, rewritten every frame.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Serializable, so a field of this type on a component shows its four values in the Inspector.
/// </summary>
[System.Serializable]
public class CarFrictionCurve
{
	public float grip = 800;
	public float gripRange = 5;
	public float drift = 150;
	public float driftSlope = 0;
}

/// <summary>
/// Per-wheel state carried between frames, so that marks chain into strips and smoke builds up over
/// time.
/// </summary>
public class WheelVisualData
{
    // skidding
    public float colliderOffset;
    public float skidmarkOffset;

    /// <summary>
    /// Handle of the previous skidmark, fed back into AddSkidMark to extend a strip; -1 starts a
    /// new one.
    /// </summary>
    public int lastSkidmark = -1;
    public float skidmarkTime = 0; // for highFPS lowPhysXFixedUpdate issue
    public float skidSmokeTime = Time.time; // for highFPS lowPhysXFixedUpdate issue
    /// <summary>
    /// The smoke timer in seconds, 0 to smokeMaxTime, not the emitted intensity.
    /// </summary>
    public float skidSmokeTimer; // for lowFPS highPhysXFixedUpdate issue
    /// <summary>
    /// Smoke position from the previous update; new particles are spread between it and the current
    /// one.
    /// </summary>
    public Vector3 skidSmokePos = Vector3.zero;
    public Vector3 wheelVelocity = Vector3.zero;
    /// <summary>
    /// wheelVelocity expressed in the pivot's local axes: z is rolling speed, x is sideways speed.
    /// </summary>
    public Vector3 groundSpeed = Vector3.zero;
    public bool skidding = false;
}

public class CarVisuals : MonoBehaviour
{
    // mesh objects
    public Transform PivotFL;
    public Transform PivotFR; // wheel pivots to moved according to suspnesion
    public Transform PivotRL;
    public Transform PivotRR;

    public Transform MeshFL; // wheel meshes - only transformed
    public Transform MeshFR;
    public Transform MeshRL;
    public Transform MeshRR;


	public Collider[] ignoredColliders;

    private CarControl m_Car;

    //skidding
    public float skidmarksOffset = 0;
    public float forwardSkidmarksBegin = 1.5f;
    public float forwardSkidmarksRange = 1f;
    public float sidewaysSkidmarksBegin = 1.5f;
    public float sidewaysSkidmarksRange = 1.0f;
    public float skidmarksWidth = 0.275f;
    public Skidmarks m_skidmarks;
    
    public float forwardSmokeBegin = 5;
    public float forwardSmokeRange = 3;
    public float sidewaysSmokeBegin = 4;
    public float sidewaysSmokeRange = 3;
    
    public float smokeStartTime = 2; // minimum slide required for wheelspin smoke
    public float smokePeakTime = 8; // from where grip loss/turn intensity is fully applied
    public float smokeMaxTime = 10; // maximum time which can add up together from subsequent slides
    
    public ParticleEmitter m_skidSmoke;
    private WheelVisualData[] m_wheelData;

    // skidding sound
    public SoundManager m_soundManager;
    
    public bool isSkidding   = false;
    public float skidIntensity;

    //car grounded
    public LayerMask carTerrainLayer;
    public bool grounded = false;

    public bool IsSkidmarkOptimized = false;
	
	public float wheelGroundedBias = 0.02f;
    public int steeringWheelMax = 520;

    void Start ()
	{
		m_Car = GetComponent<CarControl>();
        
        m_wheelData = new WheelVisualData[4];
        for (int i = 0; i < 4; i++)
        {
            m_wheelData[i] = new WheelVisualData();
        }
        
        // Keeps only the x part of the pivot-to-collider offset in car space, so the marks line up
        // with the visible tyre.
        m_wheelData[(int)WheelIndices.FL].colliderOffset = transform.InverseTransformDirection(PivotFL.position - m_Car.WheelFL.transform.position).x;
        m_wheelData[(int)WheelIndices.FR].colliderOffset = transform.InverseTransformDirection(PivotFR.position - m_Car.WheelFR.transform.position).x;
        m_wheelData[(int)WheelIndices.RL].colliderOffset = transform.InverseTransformDirection(PivotRL.position - m_Car.WheelRL.transform.position).x;
        m_wheelData[(int)WheelIndices.RR].colliderOffset = transform.InverseTransformDirection(PivotRR.position - m_Car.WheelRR.transform.position).x;

        // Left wheels subtract skidmarksOffset and right wheels add it. With colliderOffset 0.1
        // and skidmarksOffset 0.05, FL gets 0.05 and FR gets 0.15.
        m_wheelData[(int)WheelIndices.FL].skidmarkOffset = m_wheelData[(int)WheelIndices.FL].colliderOffset - skidmarksOffset;
        m_wheelData[(int)WheelIndices.FR].skidmarkOffset = m_wheelData[(int)WheelIndices.FR].colliderOffset + skidmarksOffset;
        m_wheelData[(int)WheelIndices.RL].skidmarkOffset = m_wheelData[(int)WheelIndices.RL].colliderOffset - skidmarksOffset;
        m_wheelData[(int)WheelIndices.RR].skidmarkOffset = m_wheelData[(int)WheelIndices.RR].colliderOffset + skidmarksOffset;
        
        // skidding
        isSkidding = false;
	}
	
	void Update ()
	{
        // The first call assigns instead of OR-ing, so last frame's value is cleared. After that,
        // any grounded wheel makes the car grounded.
        grounded = DoWheelVisuals(m_Car.WheelFL, MeshFL, PivotFL, m_wheelData[(int)WheelIndices.FL]);
        grounded |= DoWheelVisuals(m_Car.WheelFR, MeshFR, PivotFR, m_wheelData[(int)WheelIndices.FR]);
        grounded |= DoWheelVisuals(m_Car.WheelRL, MeshRL, PivotRL, m_wheelData[(int)WheelIndices.RL]);
        grounded |= DoWheelVisuals(m_Car.WheelRR, MeshRR, PivotRR, m_wheelData[(int)WheelIndices.RR]);
        isSkidding = m_wheelData[0].skidding || m_wheelData[1].skidding || m_wheelData[2].skidding || m_wheelData[3].skidding;

        float l_steerAngleLeft = m_Car.getSteerL();
        float l_steerAngleRight = m_Car.getSteerR();

        // Only the front wheels get a steer angle. These calls set the pivots' yaw and roll, while
        // DoWheelVisuals spins the meshes about their x axis.
        DoWheelPosition(m_Car.WheelFL, PivotFL, l_steerAngleLeft, m_wheelData[(int)WheelIndices.FL]);
        DoWheelPosition(m_Car.WheelFR, PivotFR, l_steerAngleRight, m_wheelData[(int)WheelIndices.FR]);
        DoWheelPosition(m_Car.WheelRL, PivotRL, 0f, m_wheelData[(int)WheelIndices.RL]);
        DoWheelPosition(m_Car.WheelRR, PivotRR, 0f, m_wheelData[(int)WheelIndices.RR]);
	}
	
	/// <summary>
	/// Returns whether the collider touches the ground. A grounded wheel with skidmark processing
	/// on gets slip-based spin, skidmarks and smoke. Otherwise the mesh spins from collider rpm and
	/// the skid and smoke state winds down.
	/// </summary>
	private bool DoWheelVisuals(CarWheel Wheel, Transform Graphic, Transform Pivot, WheelVisualData wheelData)
	{
		WheelCollider l_Collider = Wheel.getWheelCollider();
		WheelHit l_GroundHit;

        float l_skidmarkIntensity = 0;
        float l_skidsmokeIntensity = 0;

        bool grounded = l_Collider.GetGroundHit(out l_GroundHit);
        // grounding and ground speed
        if (grounded && !IsSkidmarkOptimized)
		{
            // Subtracting the ground body's point velocity gives the wheel's speed relative to
            // moving ground, such as a platform.
            wheelData.wheelVelocity = rigidbody.GetPointVelocity(l_GroundHit.point);
            if (l_GroundHit.collider.attachedRigidbody)
            {
                wheelData.wheelVelocity -= l_GroundHit.collider.attachedRigidbody.GetPointVelocity(l_GroundHit.point);
            }
            wheelData.groundSpeed = Pivot.transform.InverseTransformDirection(wheelData.wheelVelocity);
            
			float l_wheelSpeed;
            // forward rotation
            float peakFrictionSlip = Wheel.getForwardPeakSlip();
            float maxFrictionSlip = Wheel.getForwardMaxSlip();
            float wheelInput = Wheel.motorInput;
            float brakeInput = Wheel.brakeInput;

            // Positive means driving or coasting, negative means the brake outweighs the motor.
            float wheelCommandInput = Mathf.Abs(wheelInput) - Mathf.Max(brakeInput);
            if (wheelCommandInput >= 0) // motor or coasting
            {
                // Motor input beyond peak slip becomes extra rolling speed. Input 1 with peak 0.6
                // adds 0.4 to the ground speed.
                float excessMotor = wheelCommandInput - peakFrictionSlip;
                if (excessMotor > 0) // friction insufficient, wheel is spinning
                {
                    l_wheelSpeed = Mathf.Abs(wheelData.groundSpeed.z) + excessMotor;
                    if (wheelInput < 0)
                    {
                        l_wheelSpeed = -l_wheelSpeed;
                    }
                }
                else // friction sufficient, no wheelspin
                {
                    l_wheelSpeed = wheelData.groundSpeed.z;
                }
            }
            else // brake
            {
                // InverseLerp clamps to 0..1, with its range reversed so stronger braking lowers
                // grip. With peak 0.5, max 1.5 and command -1, grip is 0.5, so the wheel turns at
                // half the ground speed. At max slip or beyond it, the wheel stops.
                float grip = Mathf.InverseLerp(maxFrictionSlip, peakFrictionSlip, -wheelCommandInput);
                l_wheelSpeed = wheelData.groundSpeed.z * grip;
            }
            
            if(m_Car.serviceMode)
                l_wheelSpeed = RpmToMs(l_Collider.rpm, l_Collider.radius * Wheel.transform.lossyScale.y);
                
			// Surface speed over radius gives rad/s. At 10 m/s and radius 0.35 that is 28.6 rad/s,
			// about 32.7 degrees at a 0.02 s frame.
			Graphic.transform.Rotate (l_wheelSpeed / (l_Collider.radius * Wheel.transform.lossyScale.y) * Time.deltaTime * Mathf.Rad2Deg, 0, 0);

            // While a strip is active, frame time builds up until a fixed timestep has passed. The
            // built-up time becomes deltaTime below. A zero value, on the first frame or after a
            // break, falls back to the frame's own delta.
            if (wheelData.skidmarkTime < Time.fixedDeltaTime && wheelData.lastSkidmark != -1)
            {
                wheelData.skidmarkTime += Time.deltaTime;
            }
            else
            {
                float deltaTime = wheelData.skidmarkTime;
                if (deltaTime == 0)
                    deltaTime = Time.deltaTime;

                wheelData.skidmarkTime = 0;
                
                // Maps the slip ratio linearly onto 0..1. With begin 1.5 and range 1, a slip of
                // 2.0 gives 0.5.
                float l_skidmarkIntensityForward = Mathf.InverseLerp(forwardSkidmarksBegin, forwardSkidmarksBegin + forwardSkidmarksRange, Mathf.Abs(Wheel.getForwardSlipRatio()));
                float l_skidmarkIntensitySideways = Mathf.InverseLerp(sidewaysSkidmarksBegin, sidewaysSkidmarksBegin + sidewaysSkidmarksRange, Mathf.Abs(Wheel.getSidewaysSlipRatio()));
                l_skidmarkIntensity = Mathf.Max(l_skidmarkIntensityForward, l_skidmarkIntensitySideways);

                // projecting grip loss with minimum speed for not skidding at low speed
                float forwardSkidmarksBeginFixed = Mathf.Min(forwardSkidmarksBegin, 2f);
                // When braking with enough slip, forward intensity comes instead from ground speed
                // plus the clamped begin value. With begin 1.5 and groundSpeed.z 0.5: |0.5+1.5| =
                // 2, which gives 0.5.
                if (wheelCommandInput < 0 && Mathf.Abs(Wheel.getForwardSlipRatio()) >= forwardSkidmarksBeginFixed)
                {
                    l_skidmarkIntensityForward = Mathf.InverseLerp(
                        forwardSkidmarksBegin, forwardSkidmarksBegin + forwardSkidmarksRange,
                        Mathf.Abs(wheelData.groundSpeed.z + forwardSkidmarksBeginFixed));

                    l_skidmarkIntensity = Mathf.Max(l_skidmarkIntensityForward, l_skidmarkIntensitySideways);
                }
                
                // Surfaces whose collider has a sharedMaterial get neither marks nor smoke (see
                // the same test below).
                if (l_skidmarkIntensity > 0 && !l_GroundHit.collider.sharedMaterial)
                {
                    // Places the mark one timestep ahead along the wheel's velocity, then shifts
                    // it sideways by the wheel's skidmark offset.
                    Vector3 skidPos = l_GroundHit.point + (wheelData.wheelVelocity * deltaTime) + (transform.right * wheelData.skidmarkOffset);
                    // Scales opacity by suspension load. Force 5000 against spring 10000 halves
                    // it, and the result is clamped to 0..1.
                    wheelData.lastSkidmark = m_skidmarks.AddSkidMark(skidPos, l_GroundHit.normal, l_skidmarkIntensity * Mathf.Clamp01(l_GroundHit.force / l_Collider.suspensionSpring.spring), skidmarksWidth, wheelData.lastSkidmark);
                    // skidIntensity is shared by all wheels, so after Update it holds the result
                    // of the last wheel that skidded. isSkidding is set in Update from every wheel.
                    wheelData.skidding = true;
                    skidIntensity = l_skidmarkIntensity * Mathf.Clamp01(l_GroundHit.force / l_Collider.suspensionSpring.spring);
                }
                
                else
                {
                    wheelData.skidding = false;
                    wheelData.lastSkidmark = -1;
                }

                float l_skidsmokeIntensityForward = Mathf.InverseLerp(forwardSmokeBegin, forwardSmokeBegin + forwardSmokeRange, Mathf.Abs(Wheel.getForwardSlipRatio()));
                // Sideways smoke is further scaled by the wheel's drift factor.
                float l_skidsmokeIntensitySideways = Mathf.InverseLerp(sidewaysSmokeBegin, sidewaysSmokeBegin + sidewaysSmokeRange, Mathf.Abs(Wheel.getSidewaysSlipRatio())) * Wheel.getDriftFactor();
                l_skidsmokeIntensity = Mathf.Max(l_skidsmokeIntensityForward, l_skidsmokeIntensitySideways);

                float skidSmokeTimer = wheelData.skidSmokeTimer;
                // A sideways slide raises the timer at once to at least its intensity times
                // smokePeakTime, so drifting smokes without waiting.
                if (l_skidsmokeIntensitySideways > 0)
                {
                    if (skidSmokeTimer < l_skidsmokeIntensitySideways * smokePeakTime)
                    {
                        skidSmokeTimer = l_skidsmokeIntensitySideways * smokePeakTime;
                    }
                }
                
                float forwardSmokeBeginFixed = Mathf.Min(forwardSmokeBegin, 2);
                if (wheelCommandInput < 0 && Mathf.Abs(Wheel.getForwardSlipRatio()) >= forwardSmokeBeginFixed)
                {
                    l_skidsmokeIntensityForward = Mathf.InverseLerp(forwardSmokeBegin, forwardSmokeBegin + forwardSmokeRange, Mathf.Abs(wheelData.groundSpeed.z + forwardSmokeBeginFixed));
                    l_skidsmokeIntensity = Mathf.Max(l_skidsmokeIntensityForward, l_skidsmokeIntensitySideways);

                    // Hard braking raises the timer to at least smokeStartTime, where smoke just
                    // begins.
                    if (skidSmokeTimer < smokeStartTime)
                    {
                        skidSmokeTimer = smokeStartTime;
                    }
                }

                if (l_skidsmokeIntensity > 0)
                {
                    skidSmokeTimer += deltaTime;
                }
                else
                {
                    skidSmokeTimer -= deltaTime;
                }

                // Keeps the timer in 0..smokeMaxTime, so build-up from repeated slides is capped.
                if (skidSmokeTimer >= smokeMaxTime)
                {
                    skidSmokeTimer = smokeMaxTime;
                }
                else if (skidSmokeTimer < 0)
                {
                    skidSmokeTimer = 0;
                }

                // Fades smoke in by timer. With start 2 and peak 8, a timer of 5 gives half
                // strength, and a timer below 2 gives none.
                l_skidsmokeIntensity = l_skidsmokeIntensity * Mathf.InverseLerp(smokeStartTime, smokePeakTime, skidSmokeTimer);
                
                Vector3 skidSmokePos = l_GroundHit.point + transform.up * l_Collider.radius * Wheel.transform.lossyScale.y * 0.5f + transform.right * wheelData.skidmarkOffset;
                
                if (l_skidsmokeIntensity > 0 && !l_GroundHit.collider.sharedMaterial)
                {
                    // Picks an emission rate per update. Particles are emitted once for each
                    // whole-number boundary that time*rate crosses since the last update.
                    float minEmission = Random.Range(m_skidSmoke.minEmission, m_skidSmoke.maxEmission);

                    float lastSmokeDeltaTime = wheelData.skidSmokeTime * minEmission;
                    float cSmokeDeltaTime = Time.time * minEmission;
                    // For example, at rate 20 with the last time 1.00 and now 1.12: ceil(22.4) -
                    // ceil(20) = 3 particles.
                    int emitParticles = Mathf.CeilToInt(cSmokeDeltaTime) - Mathf.CeilToInt(lastSmokeDeltaTime);

                    int step = Mathf.CeilToInt(lastSmokeDeltaTime);

                    Vector3 emitVelocity = l_Collider.transform.TransformDirection(m_skidSmoke.localVelocity) + m_skidSmoke.worldVelocity;
                    // Adds 1/8 of the gap between ground speed and wheel speed along the pivot's
                    // forward axis, so spinning or locked wheels throw smoke.
                    emitVelocity += Pivot.forward * (wheelData.groundSpeed.z - l_wheelSpeed) * 0.125f;
                    emitVelocity += wheelData.wheelVelocity* m_skidSmoke.emitterVelocityScale;

                    for (int i = 0; i < emitParticles; i++)
                    {
                        // Each particle's fraction within the interval places it between the old
                        // and new smoke positions. In the example above that is 0, 0.42 and 0.83.
                        float smokeDeltaTime = Mathf.InverseLerp(lastSmokeDeltaTime, cSmokeDeltaTime, step + i);

                        Vector3 rndSmokePos = new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f));
                        Vector3 rndVelocity = new Vector3(Random.Range(-m_skidSmoke.rndVelocity.x, m_skidSmoke.rndVelocity.x), Random.Range(-m_skidSmoke.rndVelocity.y, m_skidSmoke.rndVelocity.y), Random.Range(-m_skidSmoke.rndVelocity.z, m_skidSmoke.rndVelocity.z));
                        float emitSize = Random.Range(m_skidSmoke.minSize, m_skidSmoke.maxSize);
                        float emitEnergy = Random.Range(m_skidSmoke.minEnergy, m_skidSmoke.maxEnergy);
                        float emitRotation = m_skidSmoke.rndRotation ? Random.value * 360f : 0f;
                        float emitAngularVelocity = m_skidSmoke.angularVelocity + Random.Range(-m_skidSmoke.rndAngularVelocity, m_skidSmoke.rndAngularVelocity);

                        m_skidSmoke.Emit(Vector3.Lerp(wheelData.skidSmokePos, skidSmokePos, smokeDeltaTime) + rndSmokePos,
                                                     emitVelocity + rndVelocity, emitSize,
                                                     emitEnergy * l_skidsmokeIntensity, new Color(1f, 1f, 1f, 1f),
                                                     emitRotation, emitAngularVelocity);
                    }
                }

                // Saved even when no smoke is emitted, so the next interval starts from this time
                // and position.
                wheelData.skidSmokeTime = Time.time;
                wheelData.skidSmokePos = skidSmokePos;
                wheelData.skidSmokeTimer = skidSmokeTimer;
            }
        }
        else
        {
            // rpm * 360 / 60 = rpm * 6 degrees per second.
            Graphic.transform.Rotate (l_Collider.rpm * 6f * Time.deltaTime, 0, 0);
            wheelData.lastSkidmark = -1;
            wheelData.skidding = false;
            if(!IsSkidmarkOptimized)
            {
                wheelData.skidSmokeTime = Time.time;
                // Keeps the smoke origin under the airborne wheel, at suspension distance plus
                // half the radius below it. On landing, particles are then spread from a nearby
                // point.
                wheelData.skidSmokePos = Wheel.transform.position
                    - Wheel.transform.up * ((l_Collider.suspensionDistance + l_Collider.radius*0.5f) * Wheel.transform.lossyScale.y)
                    + transform.right * wheelData.skidmarkOffset;
                wheelData.skidSmokeTimer -= Time.deltaTime;
            }
        }
        return grounded;
    }
	
	/// <summary>
	/// Sets yaw to the physics wheel's yaw plus steerAngle and copies its roll. It leaves x
	/// untouched so the spin already applied is kept.
	/// </summary>
	private void DoWheelPosition(CarWheel Wheel, Transform WheelMesh, float steerAngle, WheelVisualData wheelData)
	{
        Vector3 euler = WheelMesh.localEulerAngles;
        euler.y = Wheel.transform.localEulerAngles.y + steerAngle;
        euler.z = Wheel.transform.localEulerAngles.z;
        WheelMesh.localEulerAngles = euler;
    }

    private float RpmToMs(float Rpm, float Radius)
    {
        // Surface speed = 2*pi*r*rpm/60 = pi*r*rpm/30 m/s.
        return Mathf.PI * Radius * Rpm / 30.0f;
    }

    private float MsToRpm(float Ms, float Radius)
    {
        // Inverse of RpmToMs.
        return 30.0f * Ms / (Mathf.PI * Radius);
    }
}
