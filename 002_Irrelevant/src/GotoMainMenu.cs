/*
 * On click, sends OnGotoMainMenu to the level manager, and tolerates a missing receiver.
 */
using UnityEngine;

public class GotoMainMenu : MonoBehaviour {
    void OnClicked()
    {
        GameManager.levelManager.SendMessage("OnGotoMainMenu", SendMessageOptions.DontRequireReceiver);
    }
}
