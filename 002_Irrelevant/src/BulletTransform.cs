/*
 * Each frame the shooter reports firing, spawns a trail object at the object named Shot_Gun and
 * moves it 10 units forward.
 */
using UnityEngine;

public class BulletTransform : MonoBehaviour {
	public Transform bulletTrill;
	private Ai_Shoot_Reload AI_Shoot;

	// Use this for initialization
	void Start () {
		AI_Shoot = GetComponent<Ai_Shoot_Reload>();
	}
	
	// Update is called once per frame
	void Update () {

		if(AI_Shoot.isShooting)
		{
			Transform trill = Instantiate(bulletTrill, GameObject.Find("Shot_Gun").transform.position, Quaternion.identity) as Transform;
			trill.transform.Translate(Vector3.forward*10);
		}
	}
}
