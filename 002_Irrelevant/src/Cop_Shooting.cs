/*
 * Fires projectiles at the player's car once m_isActive is set, which EscapeCop does when its
 * follow phase ends. Each frame Update reads the car from aiFollowCop's first target and turns
 * spawnPoint toward it. At most once every 0.2 seconds it plays the shooting clip, spawns the
 * projectile and sends it a FireBullet velocity. A raycast from spawnPoint then only logs whether
 * the car is in line.
 */
using UnityEngine;

public class Cop_Shooting : MonoBehaviour {
	
		public Transform PlayerCar;
		public GameObject projectile;
		public Transform spawnPoint;
		public AIFollowCop aiFollowCop;

		private float projectileForce	= 5000;
		private float projectileLifetime = -1;
		private float delay;

		public Animation thugAnimation;
		public LayerMask collidableLayers = -1;
		public float m_BulletSpeed = 40;
	
        public bool m_isActive = false; 
	
		void Start () 
		{
			// Forced off whatever the inspector says, so firing waits for another script to switch
			// it on.
			m_isActive = false;
			
			// Layer 1 lets the shooting clip blend over base-layer animation, and WrapMode.Once
			// stops it after one pass.
			thugAnimation["Thug_DriveBazookaShoot_02"].layer	= 1;
			thugAnimation["Thug_DriveBazookaShoot_02"].wrapMode 	= WrapMode.Once;
		}
		
		void Update () 
		{
				// Overwrites the inspector value every frame, so the target follows whatever the
				// AI currently chases.
				PlayerCar=aiFollowCop.target[0].transform.parent;	
				Vector3 pVelocity=PlayerCar.rigidbody.velocity*Time.deltaTime;
				Vector3 pPos=pVelocity+PlayerCar.position;
				Vector3 forward=pPos-spawnPoint.position;
										
				float randomRange=Random.Range(-1f,1f);
				float randomSpread=randomRange*0.5f;
				randomSpread=randomSpread*Mathf.Deg2Rad;
				
				// After LookAt, both spawnPoint.forward and spawnPoint.rotation point at the car,
				// and the projectile is spawned with that rotation.
				spawnPoint.transform.LookAt(PlayerCar);

               Vector3 lookDir = spawnPoint.transform.forward;
               float tempx = lookDir.x*Mathf.Cos(randomSpread)- lookDir.y* Mathf.Sin(randomSpread);
               float tempy= lookDir.y*Mathf.Cos(randomSpread) + lookDir.x* Mathf.Sin(randomSpread); // rotating in 2D
               lookDir.x=tempx;
               lookDir.y=tempy; // 2d rotation

               float tempZ= lookDir.z*Mathf.Cos(randomSpread)- lookDir.x* Mathf.Sin(randomSpread);
               tempx= lookDir.z*Mathf.Sin(randomSpread) + lookDir.x* Mathf.Cos(randomSpread);// rotating in 2D
               lookDir.z = tempZ;
               lookDir.x = tempx; // 3D conversion


				
				if(projectile!=null && Time.time>delay && m_isActive==true)
				{
					forward=spawnPoint.forward;
					// Cooldown: delay starts at 0, so the first active frame fires, and then a
					// shot fires at most every 0.2 s, about five per second.
					delay = Time.time + 0.2f;
					thugAnimation.Play("Thug_DriveBazookaShoot_02");
					GameObject projectileInstance=(GameObject)Instantiate(projectile, spawnPoint.position, spawnPoint.transform.rotation);
					// forward is a unit vector, so the projectile gets a speed of m_BulletSpeed,
					// which defaults to 40. DontRequireReceiver avoids an error if the prefab has
					// no FireBullet.
					projectileInstance.SendMessage("FireBullet", forward *m_BulletSpeed ,SendMessageOptions.DontRequireReceiver);
				}	
			
			RaycastHit outHit = new RaycastHit();
			// On frames that fire, the ray follows spawnPoint.forward. It is 30 units long, checks
			// only collidableLayers (-1, every layer, by default) and does nothing but log.
			if(Physics.Raycast(spawnPoint.position,forward,out outHit, 30, collidableLayers))
			{
				if(outHit.collider.gameObject==PlayerCar.gameObject)
				{
					Debug.Log("RPG hit the PlayerCar");
				}
				else
				{
					Debug.Log("RPG did not hit the playerCar");
				}
			}
			
			
		}
}
