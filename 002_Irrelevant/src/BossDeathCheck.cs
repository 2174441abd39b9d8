/*
 * Checks the boss's health every frame and, the first time it is zero or below, sends OnBossDead
 * to the end sequence.
 */
using UnityEngine;

public class BossDeathCheck : MonoBehaviour
{
    public BossAIController m_bossAI;
    public GameSequence m_endSequence;

    private bool isBossDead;

    // Use this for initialization
    void Start()
    {
        if (m_bossAI == null || m_endSequence == null)
        {
            // Removes only this component, not its GameObject.
            Destroy(this);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isBossDead == true)
        {
            return;
        }

        if (m_bossAI.currentHealth <= 0)
        {
            m_endSequence.SendMessage("OnBossDead", true, SendMessageOptions.DontRequireReceiver);
            // Latching here keeps the message from being sent again on later frames.
            isBossDead = true;
        }
    }
}
