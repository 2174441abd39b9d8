using UnityEngine;
using System.Collections;

/// <summary>
/// Added to a car that drives into an oil slick: the car's wheels take the slick friction curves
/// for m_slickTime seconds, then get their own back, and this component removes itself.
/// </summary>
public class OilSlickCarBehavior : MonoBehaviour
{
	public float m_slickTime = 3.0f;

	public void StartOilSlick(CarFrictionCurve a_forwardFriction, CarFrictionCurve a_sidewaysFriction)
	{
		StartCoroutine(Slick(a_forwardFriction, a_sidewaysFriction));
	}

	IEnumerator Slick(CarFrictionCurve a_forwardFriction, CarFrictionCurve a_sidewaysFriction)
	{
		CarWheel[] l_wheels = GetComponentsInChildren<CarWheel>();
		CarFrictionCurve[] l_forward = new CarFrictionCurve[l_wheels.Length];
		CarFrictionCurve[] l_sideways = new CarFrictionCurve[l_wheels.Length];
		for(int i = 0; i < l_wheels.Length; i++)
		{
			l_forward[i] = l_wheels[i].ForwardWheelFriction;
			l_sideways[i] = l_wheels[i].SidewaysWheelFriction;
			l_wheels[i].ForwardWheelFriction = a_forwardFriction;
			l_wheels[i].SidewaysWheelFriction = a_sidewaysFriction;
		}
		yield return new WaitForSeconds(m_slickTime);
		for(int i = 0; i < l_wheels.Length; i++)
		{
			l_wheels[i].ForwardWheelFriction = l_forward[i];
			l_wheels[i].SidewaysWheelFriction = l_sideways[i];
		}
		Destroy(this);
	}
}
