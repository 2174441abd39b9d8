// Stand-in for the vehicle physics kit's CarWheel, written for this project: a WheelCollider
// wrapper with forward and sideways friction curves that reports its slips (m/s, from the
// collider's ground hit) as ratios of the curve's grip range.
using UnityEngine;

public class CarWheel : MonoBehaviour
{
    public CarFrictionCurve ForwardWheelFriction = new CarFrictionCurve();
    public CarFrictionCurve SidewaysWheelFriction = new CarFrictionCurve();

    /// <summary>Inputs the CarControl gives this wheel each physics step (-1..1 and 0..1).</summary>
    public float motorInput;
    public float brakeInput;

    public WheelCollider getWheelCollider() { return (WheelCollider)collider; }

    /// <summary>Slip where the forward grip peaks, and where it has fallen to the drift value.</summary>
    public float getForwardPeakSlip() { return ForwardWheelFriction.gripRange; }
    public float getForwardMaxSlip() { return ForwardWheelFriction.gripRange * 2f; }

    public float getForwardSlipRatio() { return Hit().forwardSlip / ForwardWheelFriction.gripRange; }
    public float getSidewaysSlipRatio() { return Hit().sidewaysSlip / SidewaysWheelFriction.gripRange; }

    /// <summary>0 while the tyre grips sideways, rising to 1 when it slides at twice its grip range.</summary>
    public float getDriftFactor()
    {
        return Mathf.InverseLerp(SidewaysWheelFriction.gripRange, SidewaysWheelFriction.gripRange * 2f, Mathf.Abs(Hit().sidewaysSlip));
    }

    WheelHit Hit()
    {
        WheelHit l_hit;
        getWheelCollider().GetGroundHit(out l_hit);
        return l_hit;
    }
}
