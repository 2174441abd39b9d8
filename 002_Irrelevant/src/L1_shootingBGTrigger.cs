/*
 * When a Player-tagged collider enters, sends PlayShooting to the level manager, then destroys its
 * own GameObject.
 */
using UnityEngine;

public class L1_ShootingBGTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider a_collider)
    {
        if (a_collider.tag == "Player")
        {
			GameManager.levelManager.SendMessage("PlayShooting", SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }

    }
}
