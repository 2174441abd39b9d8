/*
 * Plays a spike sound and sends OnSpikeBusted when the car enters. When it leaves, time slows to a
 * tenth, and Update restores normal speed shortly after.
 */
using UnityEngine;

public class SpikeBusted : MonoBehaviour
{
    InputManager m_inputManager;
    float delaytime;
    bool onTrigger;
    public AudioSource m_spikeAudio;


    // Update is called once per frame
    void Update()
    {
        if (onTrigger && Time.time > delaytime)
        {

            Time.timeScale = 1.0f;

            // fixedDeltaTime is kept at timeScale times 0.02/0.6: about 0.033 here and 0.0033
            // while slowed.
            Time.fixedDeltaTime = Time.timeScale * 0.02f / 0.6f;
            onTrigger = false;
        }
    }

    void OnTriggerEnter(Collider a_collider)
    {
        if (a_collider.gameObject.tag == "car")
        {
            m_spikeAudio.Play();
            GameManager.levelManager.SendMessage("OnSpikeBusted", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnTriggerExit(Collider a_collider)
    {
        if (a_collider.gameObject.tag == "car")
        {
           

            Time.timeScale = 0.1f;
            Time.fixedDeltaTime = 0.02f / 0.6f * Time.timeScale;
            // Time.time is scaled, so 0.1 game seconds at scale 0.1 last about one real second.
            delaytime = Time.time + 0.1f;
            onTrigger = true;

        }
    }
}
