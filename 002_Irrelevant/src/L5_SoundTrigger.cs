/*
 * When a Player-tagged collider enters, sends Message to bgmManager's GameObject, then destroys
 * its own GameObject.
 */
using UnityEngine;

public class L5_SoundTrigger : MonoBehaviour
{
    public MonoBehaviour bgmManager;
    public string Message;

    void OnTriggerEnter(Collider a_collider)
    {
        if (a_collider.tag == "Player")
        {
            bgmManager.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }

    }
}    
