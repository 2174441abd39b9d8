/*
 * Final laser-section gameplay step. It sets holstering to true, hides the target HUD, allows
 * movement, blocks Fire1 and relocates the player, then reports success to the gameplay manager
 * during its own start. After that it applies the fresh-start door and object changes and sends
 * PlayLasers to the level manager. When the step ends, sound effects are faded out, and the save
 * data carries the player position.
 */
using UnityEngine;

public class Lvl6_6_Seq14 : TPSGameplaySequence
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
        // Success is reported before the steps below, so the manager has the result while this
        // start is still running.
        TriggerSequenceEnd(true);
        if (!m_isContinuedSequence)
        {
            if (vaultDoor != null)
            {
                Destroy(vaultDoor);
            }
            // The object is activated only on a fresh start, with no null check, so it must be
            // assigned in the inspector.
            vardhanJabbar.SetActiveRecursively(true);
        }

        GameManager.levelManager.SendMessage("PlayLasers", SendMessageOptions.DontRequireReceiver);

    }

    public override void SequenceEnd()
    {
        // The fade goes through the level's sound manager and is this step's only cleanup at its
        // end.
        GameManager.levelManager.soundManager.SFX_Fade(FadeType.FadeOut, false);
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
        // The player position is read through the level manager cast to GameLevel, so saving needs
        // that type.
        data.AddData("playerpos", (GameManager.levelManager as GameLevel).playerRef.transform.position);
        return data;
    }

    public override bool setLoadData(LevelData a_loadData)
    {
        return base.setLoadData(a_loadData);
    }
}
