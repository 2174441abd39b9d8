/*
 * Laser-section gameplay step with holstering set to true. It keeps the target HUD hidden, allows
 * movement, blocks Fire1 and relocates the player before touching the scene. On a fresh start the
 * vault door is destroyed if it still exists and the other assigned object is activated, and
 * PlayLasers is sent to the level manager on every start. Save data adds the player's world
 * position to the base data.
 */
using UnityEngine;

public class Lvl6_6_Seq12 : TPSGameplaySequence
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
        // relocatePlayer runs before the scene objects change, on both fresh and continued starts.
        relocatePlayer();
        if (!m_isContinuedSequence)
        {
            if (vaultDoor != null)
            {
                Destroy(vaultDoor);
            }
            // This object has no null check, unlike the door above, so it must be assigned in the
            // inspector.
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
        // The position is stored as a Vector3 under the key "playerpos", alongside whatever the
        // base save data holds.
        data.AddData("playerpos", (GameManager.levelManager as GameLevel).playerRef.transform.position);
        return data;
    }

    public override bool setLoadData(LevelData a_loadData)
    {
        return base.setLoadData(a_loadData);
    }
}
