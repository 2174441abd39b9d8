/*
 * Pushes every rigidbody within radius away from this object's position, once at Start and again
 * on each mouse click, and activates the replacement object at Start.
 */
using UnityEngine;

public class ClickExplosionForce : MonoBehaviour {
	public GameObject replacement;
	public float radius = 5.0F;
	public float power = 20.0F;
	void Start()
	{
		Explosion();
		replacement.SetActiveRecursively(true);	}
	void OnMouseDown()
	{
		Explosion();
	}
	void Explosion()
	{
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
		Debug.Log("Colliders : "+colliders.Length);
		foreach (Collider hit in colliders)
		{
    		if (hit.rigidbody)
		    {
				Debug.Log("Adding explosion");
				// The final 3 lifts the force's application point, adding upward push to each
				// rigidbody.
				hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0F);
			}
		}
	}
}
