/*
 * When a Player-tagged collider enters, sends Message to Script's GameObject, then destroys this
 * trigger's GameObject.
 */
using UnityEngine;

public class L6_SendMessageOnTriggerEnter : MonoBehaviour
{
    public MonoBehaviour Script;
    public string Message;

    void OnTriggerEnter(Collider a_collider)
    {
        if (a_collider.tag == "Player")
        {
            Script.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
    }

}
