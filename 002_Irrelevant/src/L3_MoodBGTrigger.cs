/*
 * Forwards a Player-tagged collider's entry and exit to the BGMManager_L3 object by configurable
 * message names; the trigger is kept, so every crossing sends again.
 */
using UnityEngine;

public class L3_MoodBGTrigger : MonoBehaviour
{
    public BGMManager_L3 bgmManager;
    public string enterMessage;
    public string exitMessage;

    void OnTriggerEnter(Collider a_collider)
    {
        if (a_collider.tag == "Player")
        {
            bgmManager.SendMessage(enterMessage, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnTriggerExit(Collider a_collider)
    {
        if (a_collider.tag == "Player")
        {
            bgmManager.SendMessage(exitMessage, SendMessageOptions.DontRequireReceiver);
        }
    }
}
