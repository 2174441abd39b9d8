/*
 * Bundles a ray, its raycast hit and a weapon ID into one object.
 */
using UnityEngine;

public class RayAndHit
{
	public Ray ray;
	
	public RaycastHit hit;
	
	public int weaponID;
	
	public RayAndHit(Ray ray, RaycastHit hit, int weaponID)
	{
		this.ray = ray;
		this.hit = hit;
		this.weaponID = weaponID;
	}
}
