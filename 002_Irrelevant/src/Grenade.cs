using UnityEngine;

/// <summary>
/// On a thrown projectile: when it first hits something, the camera of the player who threw it
/// shakes as hard as the blast is near (CollisionEffects on the same object does the damage).
/// </summary>
public class Grenade : MonoBehaviour
{
	public Camera playerCamera;
	private bool m_exploded = false;

	void OnCollisionEnter(Collision a_collision)
	{
		if (!m_exploded)
		{
			m_exploded = true;
			playerCamera.SendMessage("StartShake", Vector3.Distance(playerCamera.transform.position, transform.position), SendMessageOptions.DontRequireReceiver);
		}
	}
}
