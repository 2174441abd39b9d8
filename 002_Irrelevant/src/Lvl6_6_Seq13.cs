/*
 * Laser-section gameplay step that sets up player control like the steps around it (holstering
 * true, HUD hidden, movement on, Fire1 off) and relocates the player. It then reports success
 * straight away, before the door and object changes and the PlayLasers send, so the step finishes
 * within its own start. Save data adds the player position.
 */
using UnityEngine;

public class Lvl6_6_Seq13 : TPSGameplaySequence
{

    bool movieStarted = false;
    bool isEnd = false;


    float timeToWait = 200;
    float timeBeforeMovie = 10;

    public GameObject vaultDoor, vardhanJabbar;

    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);
        TPSController._state.m_weaponManager.ToggleHolstering(true);
        TPSController._state.m_playerTargetHud.isActive = false;
        GameManager.inputManager.Enabled = true;
        GameManager.inputManager.setAxisState(GameJoystick.Movement, true);
        GameManager.inputManager.setButtonState(GameButton.Fire1, false);
        GameManager.guiManager.Enabled = true;
        TPSController._state.m_playerTargetHud.isActive = false;
        relocatePlayer();
        // The gameplay manager receives success at this point. The door, object and PlayLasers
        // steps below still run after it has the result, within the same call.
        TriggerSequenceEnd(true);
        if (!m_isContinuedSequence)
        {
            if (vaultDoor != null)
            {
                // Destroy is only reached on a fresh start and only while the door reference still
                // compares as non-null.
                Destroy(vaultDoor);
            }
            vardhanJabbar.SetActiveRecursively(true);
        }

        GameManager.levelManager.SendMessage("PlayLasers", SendMessageOptions.DontRequireReceiver);

    }

    public override void SequenceEnd()
    {

    }

    public override void SequencePause()
    {

    }

    public override void SequenceResume()
    {


    }

    public override void SequenceStartFromScratch(UnityEngine.Object a_gameData)
    {

    }

    public override void TriggerSequenceEnd(bool result)
    {
        m_gmpyManager.SequenceResult(result);
    }

    public override SequenceData getSaveData()
    {
        SequenceData data = base.getSaveData();
        // The as-cast requires the level manager to be a GameLevel. Any other type gives null, and
        // this line then throws.
        data.AddData("playerpos", (GameManager.levelManager as GameLevel).playerRef.transform.position);
        return data;
    }

    public override bool setLoadData(LevelData a_loadData)
    {
        return base.setLoadData(a_loadData);
    }
}
