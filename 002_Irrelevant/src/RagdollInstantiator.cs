/*
 * On a Die message, spawns deadReplacement at the current pose, copies the matching child poses
 * and the current velocity into it, and deactivates the original object.
 */
using UnityEngine;

public class RagdollInstantiator : MonoBehaviour 
{
	public GameObject deadReplacement;
	public string cameraTargetPath;
	
	void Die() 
	{
		GameObject ragdollObjs = null;
		if (deadReplacement)
		{
			ragdollObjs = (GameObject) Instantiate(deadReplacement, transform.position, transform.rotation);
			
			Vector3 vel = Vector3.zero;
			if (rigidbody)
			{
				vel = rigidbody.velocity;
			}
			else
			{
				// Without a Rigidbody, a CharacterController is required to supply the velocity.
				CharacterController c = GetComponent<CharacterController>();
				vel = c.velocity;
			}
			
			CopyTransformsRecurse(transform, ragdollObjs.transform, vel);
			gameObject.SetActiveRecursively(false);
		}
	}
	
	void CopyTransformsRecurse(Transform src, Transform dst, Vector3 velocity) 
	{
		if (dst.rigidbody != null)
		{
			dst.rigidbody.velocity = velocity;
			dst.rigidbody.useGravity = true;
		}
		dst.position = src.position;
		dst.rotation = src.rotation;
		
		foreach (Transform child in dst)
		{
			// Transform.Find with a plain name searches direct children only, so bones are matched
			// level by level; unmatched ones keep the prefab pose.
			Transform curSrc = src.Find(child.name);
			if (curSrc)
			{
				CopyTransformsRecurse(curSrc, child, velocity);
			}
		}
	}
}
