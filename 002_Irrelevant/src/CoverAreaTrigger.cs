/*
 * Sends OnBridge to the level manager whenever a collider tagged "car" enters, each time.
 */
using UnityEngine;

public class CoverAreaTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider a_collider)
    {
        if (a_collider.gameObject.tag == "car")
        {
         GameManager.levelManager.SendMessage("OnBridge", SendMessageOptions.DontRequireReceiver);

        }
    }
}
