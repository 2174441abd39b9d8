/*
 * Runs a gameplay stretch that ends either through a barrel-impact provider or, when hasBossFight
 * is set, through OnBossDead. SequenceStart points the arrow at a_target and sets up input.
 * Without a boss fight, firing is off, movement is on, a PlayerBarrelImpactProvider is added to
 * the player and the weapon is holstered. With a boss fight, the weapon is drawn and the target
 * HUD is shown. Player trigger 0 enables jump and swaps the current camera provider's direction
 * and distance, restoring both on exit. Trigger 1 activates the barrel controller, blocks pause
 * and opens two doors after a delay.
 */
using UnityEngine;
using System.Collections;

public class Lvl6_1_Seq16 : TPSGameplaySequence {

    private PlayerState _state;

    /// <summary>
    /// Seconds RotateDoors waits after trigger 1 before the doors start turning.
    /// </summary>
    public float m_timeBeforeDoorOpens = 1.5f;
    /// <summary>
    /// Passed to the impact provider only when m_endForLiteVersion is true.
    /// </summary>
    public float m_timebeforeEnd = 2f;
	/// <summary>
	/// Seconds waitBeforeLevelEnd waits before reporting success.
	/// </summary>
	public float m_levelEndWaitTime = 3f;

    public Transform a_target;
    PlayerBarrelImpactProvider impactProvider;
    InputManager m_inputManager;
    public Transform m_pivotDoorL, m_pivotDoorR;
    bool m_doorsRotated;
    public GameObject m_barrelController;
    public Vector3 lookDirection;
    public float camDistance;
    private BaseCameraProvider camProvider;
    /// <summary>
    /// prevDirection and prevDistance hold the camera values saved when trigger 0 is entered, so
    /// that the exit handler can put them back.
    /// </summary>
    Vector3 prevDirection;
    float prevDistance;
    public bool m_endForLiteVersion;
    public GameObject[] m_objectsToDeleteOnStart;
    public GameObject[] m_objectsForLayerChange;
    public bool hasBossFight;

    #region ISequence Members
    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);
        (GameManager.levelManager as LevelManager_6_1).navArrow.setTarget(a_target);

        m_inputManager = GameManager.inputManager;
        _state = TPSController._state;
        
        GameManager.guiManager.Enabled = true;
        m_inputManager.Enabled = true;
        m_inputManager.setButtonState(GameButton.Pause, true);

        if (!hasBossFight) {
            m_inputManager.setButtonState(GameButton.Fire1, false);
            m_inputManager.setAxisState(GameJoystick.Movement, true);
            // The impact provider is added only on this path, the one without a boss fight.
            impactProvider = m_gmpyManager.m_playerRef.AddComponent<PlayerBarrelImpactProvider>();
            if (m_endForLiteVersion) {
                impactProvider.setEndParams(this, m_endForLiteVersion, m_timebeforeEnd);
            }
            _state.m_weaponManager.ToggleHolstering(true);
            _state.m_playerTargetHud.isActive = false;
        } else {
            _state.m_weaponManager.ToggleHolstering(false);
            _state.m_playerTargetHud.isActive = true;
        }

        // SendMessage with DontRequireReceiver calls PlayShooting on any component of the level
        // manager's GameObject that defines it. If none does, nothing happens.
        GameManager.levelManager.SendMessage("PlayShooting", SendMessageOptions.DontRequireReceiver);

        StartCoroutine(DestroyEarlyColliders());
        StartCoroutine(ChangeToNonStaticObstacle());

    }

    public override void SequenceEnd() {
        m_inputManager.setButtonState(GameButton.Jump, false);
        (GameManager.levelManager as LevelManager_6_1).navArrow.removeTarget();
        // Destroy removes only the provider component, not the player object.
        Destroy(impactProvider);
    }

    public override void SequencePause() {
    }

    public override void SequenceResume() {
    }

    public override void SequenceStartFromScratch(Object a_gameData) {
    }

    public override void TriggerSequenceEnd(bool result) {
        // The result reaches the gameplay manager only while the impact provider reports
        // ImpactFree. Otherwise the call has no effect.
        if (impactProvider.ImpactFree) {
            m_gmpyManager.SequenceResult(result);
        }
    }

    public override void OnSequenceTriggerEnter(int a_triggerId, Collider a_collider) {
        if (a_collider.tag == "Player") {

            if (a_triggerId == 0) {
                m_inputManager.setButtonState(GameButton.Jump, true);

                // The cast requires the current provider to be a BaseCameraProvider. Any other
                // type throws InvalidCastException.
                camProvider = (BaseCameraProvider)ProviderController.providerControl.m_camera.CurrentProvider;

                prevDirection = camProvider.normalDirection;
                prevDistance = camProvider.normalDistance;

                camProvider.normalDirection = lookDirection;
                camProvider.normalDistance = camDistance;
                

            } else if (a_triggerId == 1) {
                //barrel controller
                m_barrelController.SetActiveRecursively(true);
                // From this trigger on, both the pause button and m_canPauseOnApplicationResume
                // are switched off.
                m_canPauseOnApplicationResume = false;
                m_inputManager.setButtonState(GameButton.Pause, false);
                StartCoroutine(RotateDoors());
            }
        }
    }

    public override void OnSequenceTriggerExit(int a_triggerId, Collider a_collider) {
        if (a_collider.tag == "Player") {

            if (a_triggerId == 0) {

                // Exit uses the camProvider reference stored on entry, so it depends on trigger 0
                // having been entered first.
                m_inputManager.setButtonState(GameButton.Jump, false);
                camProvider.normalDirection = prevDirection;
                camProvider.normalDistance = prevDistance;
            }
        }
    }

	private void OnBossDead () {
		// With the default wait of 3 seconds, success is reported three seconds after this call.
		StartCoroutine (waitBeforeLevelEnd ());
	}

	private IEnumerator waitBeforeLevelEnd () {

		yield return new WaitForSeconds (m_levelEndWaitTime);
		
		m_gmpyManager.SequenceResult (true);

	}

    private IEnumerator RotateDoors() {
        
        yield return new WaitForSeconds(m_timeBeforeDoorOpens);

        // The doors turn to y angles of -80 and 80 over two seconds, so they swing in opposite
        // directions.
        iTween.RotateTo(m_pivotDoorL.gameObject, new Vector3(0,-80,0), 2);
        iTween.RotateTo(m_pivotDoorR.gameObject, new Vector3(0,80,0), 2);

        m_doorsRotated = true;
        
    }

    private void LevelEndOnImpact() {

        Debug.Log("Ending level");
        // ExitLevel is sent by name to the level manager, and the background music is then faded
        // out through its sound manager.
        GameManager.levelManager.SendMessage("ExitLevel", SendMessageOptions.DontRequireReceiver);

        (GameManager.levelManager as GameLevel).soundManager.BG_Fade(FadeType.FadeOut);
    }
	
	private IEnumerator DestroyEarlyColliders() {

        int length = m_objectsToDeleteOnStart.Length;

        if (length > 0) {
            for (int i = 0; i < length; i++) {
                Destroy(m_objectsToDeleteOnStart[i]);
            }
        }

        yield return 0;

    }
	
	private IEnumerator ChangeToNonStaticObstacle() {

        if (m_objectsForLayerChange.Length > 0) {
            foreach (GameObject parentObj in m_objectsForLayerChange) {
                
                Transform[] children = parentObj.GetComponentsInChildren<Transform>();
                foreach (Transform child in children) {
                    child.gameObject.layer = 0;
                }
            }
        }

        yield return 0;
    }
    #endregion
}
