/*
 * Fires projectiles at the player car on a randomised timer. Start caches the player transform and
 * takes the first interval from delay. Update adds frame time to currentDelay; once it passes
 * randomDelay, it resets the count, fires a Linear shot and picks the next interval between 2 and
 * delay seconds. Fire spawns the projectile prefab at spawnPoint and points its LookAt component
 * at the player: once for Linear shots, repeatedly for Follow shots.
 */
using UnityEngine;

public class RPGRocket : MonoBehaviour
{
   // Player to attack
    Transform PlayerCar;
  
    /// <summary>
    /// Length of the current interval between shots; starts at delay and is re-rolled after each
    /// shot.
    /// </summary>
    float randomDelay;
    /// <summary>
    /// Seconds elapsed since the last shot.
    /// </summary>
    float currentDelay;
    // Projectile to spawn
    public GameObject projectile;
    public Transform spawnPoint;
    // Force to shoot projectile with
    private float projectileForce = 1000f;
    // Time to live on projectile
    private float projectileLifetime = -1.0f;
    // Layers attack will collide with
    public LayerMask collidableLayers = ~0;
    
    /// <summary>
    /// Upper bound of the random interval and length of the first one. With 5, the first shot comes
    /// just after 5 s and later shots come 2 to 5 s apart.
    /// </summary>
    public float delay = 5f;
  

    void Start()
    {
        // Get the player
        PlayerCar = (GameManager.levelManager as GameLevel).playerRef.transform;
        // Reduce solverIterationCount to optimise the rigidbody
        if (rigidbody != null)
        {
            // A single solver iteration lowers the physics cost of this body; this step is skipped
            // when there is no rigidbody.
            rigidbody.solverIterationCount = 1;
        } 
        randomDelay = delay;
        currentDelay = 0;
    }
    void UpdateOld()
    {
        currentDelay += Time.deltaTime;
        
        if (currentDelay > randomDelay)
        {
            currentDelay = 0;
           
            randomDelay = Random.Range(1f, delay);
           

            Vector3 v1 = PlayerCar.rigidbody.velocity * Time.time;
            Vector3 v2 = v1 + PlayerCar.forward * 5.5f;
            Vector3 finalPoint = v2 - spawnPoint.position;

            float randomAngle = Random.Range(-0.2f, 0.2f);
            float angle = randomAngle * 0.1f;
            angle *= Mathf.Deg2Rad;

            spawnPoint.transform.LookAt(PlayerCar);

            Vector3 dForce = spawnPoint.transform.forward;

            float dox = dForce.x * Mathf.Cos(angle) - dForce.y * Mathf.Sin(angle);

            float doy = dForce.y * Mathf.Cos(angle) + dForce.x * Mathf.Sin(angle);
            dForce.x = dox;
            dForce.y = doy; 

            float doz = dForce.z * Mathf.Cos(angle) - dForce.x * Mathf.Sin(angle);
            dox = dForce.z * Mathf.Sin(angle) + dForce.x * Mathf.Cos(angle);
            dForce.z = doz;
            dForce.x = dox;

            if ((projectile != null) && (Time.time > delay))
            {
               
                delay = Time.time + 2;
                GameObject pObject;
                float distance = Vector3.Distance(transform.position, PlayerCar.position);
                if (distance < 200)
                {
                    pObject = (GameObject)Instantiate(projectile, spawnPoint.position, spawnPoint.transform.rotation);
               
                    if (projectileForce > 0)
                    {
                        pObject.rigidbody.AddForce((dForce) * projectileForce);
                    }
                    if (projectileLifetime > 0)
                    {
                        Destroy(pObject, projectileLifetime);
                    }
                }
            }

            Vector3 targetDir = PlayerCar.transform.position - transform.position;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetDir), 1 * Time.deltaTime);

        }
    }


    void Update()
    {
        currentDelay += Time.deltaTime;

        if (currentDelay > randomDelay)
        {
            // Reset to zero rather than reduced by the interval, so any overshoot past randomDelay
            // is dropped.
            currentDelay = 0;
            Fire(ThugRPGType.Linear);                                
            randomDelay = Random.Range(2f, delay);
        }
    }

    public void Fire(ThugRPGType a_shotType)
    {
        // Only Linear and Follow spawn anything; any other shot type leaves Fire without effect.
        if (a_shotType == ThugRPGType.Linear)
        {
            GameObject pObject;
            pObject = (GameObject)Instantiate(projectile, spawnPoint.position, spawnPoint.transform.rotation);
            // The prefab must have a LookAt component; GetComponent returns null otherwise and the
            // next line throws.
            LookAt lookAt = pObject.GetComponent<LookAt>();
            lookAt.m_target = PlayerCar;
            lookAt.m_lookAtType = LookAtType.Once;

        }
        else if (a_shotType == ThugRPGType.Follow)
        {
            GameObject pObject;
            pObject = (GameObject)Instantiate(projectile, spawnPoint.position, spawnPoint.transform.rotation);
            LookAt lookAt = pObject.GetComponent<LookAt>();
            lookAt.m_target = PlayerCar;
            lookAt.m_lookAtType = LookAtType.Repeat;
        }
    }
}
