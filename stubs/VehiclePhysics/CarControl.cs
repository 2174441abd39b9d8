// Stand-in for the vehicle physics kit's CarControl, written for this project: the car's driving
// controller. Each physics step it turns the steer, motor and brake inputs into front wheel steer
// angles and per-wheel inputs, holds the grounded car on its wheels, pushes it along its forward
// axis (traction limited by the forward friction curves), brakes it, lets the sideways friction
// curves pull the sideways speed to nothing (a car sliding past the grip range keeps only the
// drift force, so it skids) and yaws it by the steer angle over the wheelbase.
using UnityEngine;

public class CarControl : MonoBehaviour
{
    public CarWheel WheelFL;
    public CarWheel WheelFR;
    public CarWheel WheelRL;
    public CarWheel WheelRR;

    /// <summary>Inputs: steer -1..1 (right positive), motor -1..1 (negative reverses), brakes 0..1.</summary>
    public float steerInput;
    public float motorInput;
    public float brakeInput;
    public float handbrakeInput;

    public float steerMax = 35f;
    /// <summary>Newtons at full motor and full brake input.</summary>
    public float motorForce = 6000f;
    public float brakeForce = 9000f;
    /// <summary>Metres per second.</summary>
    public float maxSpeed = 40f;
    public bool serviceMode = false;

    /// <summary>Signed speed along the car's forward axis, m/s.</summary>
    public float m_Speed;

    float m_steerAngle;

    public float getSteerL() { return m_steerAngle; }
    public float getSteerR() { return m_steerAngle; }
    public float getMotor() { return motorInput; }

    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        m_steerAngle = Mathf.Clamp(steerInput, -1f, 1f) * steerMax;
        float l_forwardGrip = 0f, l_sideGrip = 0f, l_sideDrift = 0f, l_sideRange = 0f;
        int l_grounded = 0;
        foreach (CarWheel l_wheel in new CarWheel[] { WheelFL, WheelFR, WheelRL, WheelRR })
        {
            WheelCollider l_collider = l_wheel.getWheelCollider();
            bool l_front = l_wheel == WheelFL || l_wheel == WheelFR;
            l_collider.steerAngle = l_front ? m_steerAngle : 0f;
            l_wheel.motorInput = motorInput;
            l_wheel.brakeInput = l_front ? brakeInput : Mathf.Max(brakeInput, handbrakeInput);
            l_collider.motorTorque = motorInput * motorForce * 0.25f * l_collider.radius;
            l_collider.brakeTorque = l_wheel.brakeInput * brakeForce * 0.25f * l_collider.radius;
            WheelHit l_hit;
            if (!l_collider.GetGroundHit(out l_hit))
                continue;
            l_grounded++;
            l_forwardGrip += l_wheel.ForwardWheelFriction.grip;
            l_sideGrip += l_wheel.SidewaysWheelFriction.grip;
            l_sideDrift += l_wheel.SidewaysWheelFriction.drift;
            l_sideRange += l_wheel.SidewaysWheelFriction.gripRange * 0.25f;
        }

        Rigidbody l_body = rigidbody;
        Vector3 l_local = transform.InverseTransformDirection(l_body.velocity);
        m_Speed = l_local.z;
        if (l_grounded == 0)
            return;

        // the suspension carries the car: no sinking through the ground
        l_body.AddForce(-Physics.gravity, ForceMode.Acceleration);
        if (l_local.y < 0f)
            l_local.y = 0f;

        float l_mass = l_body.mass;
        float l_drive = Mathf.Clamp(motorInput * motorForce, -l_forwardGrip, l_forwardGrip) / l_mass;
        if (Mathf.Abs(l_local.z) >= maxSpeed && l_drive * l_local.z > 0f)
            l_drive = 0f;
        l_local.z += l_drive * dt;
        float l_brake = Mathf.Min(Mathf.Max(brakeInput, handbrakeInput) * brakeForce, l_forwardGrip) / l_mass;
        l_local.z = Mathf.MoveTowards(l_local.z, 0f, l_brake * dt);

        float l_sideForce = Mathf.Abs(l_local.x) > l_sideRange ? l_sideDrift : l_sideGrip;
        l_local.x = Mathf.MoveTowards(l_local.x, 0f, l_sideForce / l_mass * dt);
        l_body.velocity = transform.TransformDirection(l_local);

        float l_wheelBase = Vector3.Distance(WheelFL.transform.position, WheelRL.transform.position);
        Vector3 l_angular = l_body.angularVelocity;
        l_angular.y = l_local.z * (float)System.Math.Tan(m_steerAngle * Mathf.Deg2Rad) / l_wheelBase;
        l_body.angularVelocity = l_angular;
    }
}
