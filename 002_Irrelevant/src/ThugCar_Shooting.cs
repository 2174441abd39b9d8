/*
 * Makes an enemy car fire projectiles at the player at random intervals. Update adds up frame time
 * and, once it passes randomDelay, fires a linear shot and draws the next wait between delay.x and
 * delay.y. Fire spawns the projectile at spawnPoint and sets its LookAt target to PlayerCar.
 * isInFront is true only for the first m_startDelay seconds.
 */
using System.Collections;
using UnityEngine;

public class ThugCar_Shooting : MonoBehaviour 
{
    public Transform PlayerCar;
    public GameObject projectile;
    public Transform spawnPoint;
	public AIFollowThug aiFollowThug;
    public float m_startDelay = 4.0f;
	public bool isInFront = false;

	public Vector2 delay;
	/// <summary>
	/// Starts at 0, so the first shot comes on the first frame that has positive time.
	/// </summary>
	private float randomDelay;
	private float currentDelay = 0;
	
    private float projectileForce = 1000.0f;
    private float projectileLifetime = -1;
    public GUIDamage guiDamage;
    public LayerMask collidableLayers = -1;

	void Start()
	{
		isInFront = true;
		StartCoroutine(StartDelay());
	}

	IEnumerator StartDelay()
	{
		yield return new WaitForSeconds(m_startDelay);
		isInFront = false;
	}

    void Update()
    {
		currentDelay += Time.deltaTime;
		if (currentDelay > randomDelay)
		{
			currentDelay = 0;
			Fire(ThugRPGType.Linear);
			randomDelay = Random.Range(delay.x, delay.y);
		}
    }

    public void Fire(ThugRPGType a_shotType)
    {
        if (a_shotType == ThugRPGType.Linear)
        {
            GameObject shoot = (GameObject)Instantiate(projectile, spawnPoint.position, spawnPoint.transform.rotation);

			// The projectile prefab must already carry a LookAt component; the two shot types
			// differ only in the mode given to it.
			LookAt shootBehaviour = shoot.GetComponent<LookAt>();
			shootBehaviour.m_target = PlayerCar;
			shootBehaviour.m_lookAtType = LookAtType.Once;
        }
        else if (a_shotType == ThugRPGType.Follow)
        {
            GameObject shoot = (GameObject)Instantiate(projectile, spawnPoint.position, spawnPoint.transform.rotation);

			LookAt shootBehaviour = shoot.GetComponent<LookAt>();
			shootBehaviour.m_target = PlayerCar;
			shootBehaviour.m_lookAtType = LookAtType.Repeat;
        }
    }
}
