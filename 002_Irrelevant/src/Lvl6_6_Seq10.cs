/*
 * Gameplay step for a laser section. It leaves the weapon with holstering set to false and the
 * target HUD off, allows movement while blocking Fire1, and moves the player with relocatePlayer.
 * On a fresh start it removes the vault door and activates the other assigned object. PlayLasers
 * is sent to the level manager on every start, and the player's position is added to the base save
 * data.
 */
using UnityEngine;

public class Lvl6_6_Seq10 : TPSGameplaySequence
{

    bool movieStarted = false;
    bool isEnd = false;


    float timeToWait = 200;
    float timeBeforeMovie = 10;

    public GameObject vaultDoor, vardhanJabbar ;

    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);
        TPSController._state.m_weaponManager.ToggleHolstering(false);
        TPSController._state.m_playerTargetHud.isActive = false;
        GameManager.inputManager.Enabled = true;
        // Movement is allowed and Fire1 is blocked, so the player can walk through the section but
        // cannot shoot.
        GameManager.inputManager.setAxisState(GameJoystick.Movement, true);
        GameManager.inputManager.setButtonState(GameButton.Fire1, false);
        GameManager.guiManager.Enabled = true;
        TPSController._state.m_playerTargetHud.isActive = false;
        relocatePlayer();
        // The door and object changes run only when m_isContinuedSequence is false, and the null
        // check skips Destroy when the door is already gone.
        if (!m_isContinuedSequence)
        {
            if (vaultDoor != null)
            {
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
        // The as-cast needs the level manager to be a GameLevel. Any other type yields null, and
        // the playerRef access then throws.
        data.AddData("playerpos", (GameManager.levelManager as GameLevel).playerRef.transform.position);
        return data;
    }

    public override bool setLoadData(LevelData a_loadData)
    {
        return base.setLoadData(a_loadData);
    }
}
