/*
 * Laser-section gameplay step like the one before it, except that holstering is set to true. It
 * enables movement, blocks Fire1, hides the target HUD and relocates the player. On a fresh start
 * it destroys the vault door and activates the other assigned object, and it sends PlayLasers to
 * the level manager on every start. Saving stores the player position under "playerpos".
 */
using UnityEngine;

public class Lvl6_6_Seq11 : TPSGameplaySequence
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
        // Fire1 is turned off while the movement axis stays on, so walking is possible and firing
        // is not.
        GameManager.inputManager.setButtonState(GameButton.Fire1, false);
        GameManager.guiManager.Enabled = true;
        TPSController._state.m_playerTargetHud.isActive = false;
        relocatePlayer();
        // A continued start leaves the door and the other object as they are, and only the code
        // above and the PlayLasers send below run.
        if (!m_isContinuedSequence)
        {
            if (vaultDoor != null)
            {
                Destroy(vaultDoor);
            }
            // SetActiveRecursively(true) activates the object together with all of its children.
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
        data.AddData("playerpos", (GameManager.levelManager as GameLevel).playerRef.transform.position);
        return data;
    }

    public override bool setLoadData(LevelData a_loadData)
    {
        // Loading defers entirely to the base class, and this class does not read the saved
        // playerpos back.
        return base.setLoadData(a_loadData);
    }
}
