/*
 * Fires projectiles at the player on request and adds a LookAt to each spawned copy. With
 * shootContinuously set, a Fire call also arms Update, which counts down a random delay and fires
 * the same shot type again. Each such Fire draws a new delay, so shots keep coming until EndFiring
 * removes this component.
 */
using UnityEngine;

public class ThugCar_ShootingIdle : MonoBehaviour 
{
    public Transform PlayerCar;
    public GameObject projectile;
    public Transform spawnPoint;
	
	public bool shootContinuously = false;
	public Vector2 shootDelayRange;
	private float shootDelay;
	private ThugRPGType rpgType;
	private bool shootingStarted = false;

    public void Fire(ThugRPGType a_shotType)
    {
		if (a_shotType == ThugRPGType.Linear)
		{
			GameObject shoot = (GameObject)Instantiate(projectile, spawnPoint.position, spawnPoint.transform.rotation);
			// The projectile gets a new LookAt here, so the prefab does not need one.
			LookAt shootBehaviour = shoot.AddComponent<LookAt>();
			shootBehaviour.m_target = PlayerCar;
			shootBehaviour.m_lookAtType = LookAtType.Once;
		}
		else if (a_shotType == ThugRPGType.Follow)
		{
			GameObject shoot = (GameObject)Instantiate(projectile, spawnPoint.position, spawnPoint.transform.rotation);
			LookAt shootBehaviour = shoot.AddComponent<LookAt>();
			shootBehaviour.m_target = PlayerCar;
			shootBehaviour.m_lookAtType = LookAtType.Repeat;
		}

		if (shootContinuously)
		{
			rpgType = a_shotType;
			shootingStarted = true;

			// Each Fire draws a new wait between shootDelayRange.x and shootDelayRange.y, which
			// restarts the countdown in Update.
			shootDelay = Random.Range(shootDelayRange.x, shootDelayRange.y);
		}
    }

	public void EndFiring()
	{
		// Destroying only this component stops further shots; projectiles already fired remain.
		Destroy(this);
	}

	void Update()
	{
		if (!shootingStarted) return;

		shootDelay -= Time.deltaTime;
		if (shootDelay <= 0)
		{
			Fire(rpgType);

		}
	}
}
