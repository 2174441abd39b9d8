/*
 * Spins this wheel about its local x axis at rightRot degrees per second, but only while the
 * linked Vehicle's start flag is set.
 */
using UnityEngine;

public class TruckRotateWheel : MonoBehaviour 
{
	
	// Script that rotates the Wheel of the truck 
	
	public Vehicle				m_vehicle;
	public float					rightRot = 500;
	public float					UpRot = 1;
	
    void Update ()
    {
	    if(m_vehicle.start)
	    {
        	transform.Rotate(Vector3.right * Time.deltaTime * rightRot);
	    }
    }
}
