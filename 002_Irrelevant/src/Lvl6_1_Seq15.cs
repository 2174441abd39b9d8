/*
 * Runs a gameplay stretch in which triggers entered by the player start a slow-motion camera
 * flythrough, activate an enemy wave and set a gate swinging open. SequenceStart points the
 * navigation arrow at a_target and turns on the GUI, pause, fire and movement. It also starts two
 * coroutines that clear listed objects and reset layers. Trigger ids 0, 1 and 2 react only to
 * colliders tagged Player. Id 2 sets m_startOpeningDoor, after which Update turns m_gateLeftPivot
 * a step each frame until m_currentRotation reaches m_GateRotationAngle. SequenceEnd sets the gate
 * to its final angle whether or not the swing finished.
 */
using UnityEngine;
using System.Collections;

public class Lvl6_1_Seq15 : TPSGameplaySequence {

	/// <summary>
	/// Degrees per second the gate turns, because Rotate takes degrees and Update scales by
	/// deltaTime. With the defaults of 1 and 70, the full swing takes 70 seconds.
	/// </summary>
	public float m_RotationSpeed = 1f;
    public float m_GateRotationAngle = 70f;
    public Transform a_target;
    public Transform m_gateLeftPivot;

    public ParticleEmitter m_dustParticle;
    public float m_pathTime = 5f;
    /// <summary>
    /// Degrees already turned. It starts at 0 and is only compared against m_GateRotationAngle.
    /// </summary>
    private float m_currentRotation;
    public TutorialMassageManager tutMan;
    public Transform m_coverViewTarget;
    public Transform m_coverViewPath;
    public iTween.EaseType m_easeType;
    public GameObject m_enemyWave;
    /// <summary>
    /// Set by trigger 2. Until then Update leaves the gate alone.
    /// </summary>
    bool m_startOpeningDoor;
    /// <summary>
    /// Set once the target angle is reached, so Update stops doing work from then on.
    /// </summary>
    bool m_doorsOpened;
    public GameObject m_flyThroughCover;
    public GameObject m_enableEnemies;
    public GameObject m_doorOpening;
    public GameObject[] m_objectsToDeleteOnStart;
    public GameObject[] m_objectsForLayerChange;
	
	// Update is called once per frame
	void Update () {

        // Update acts only while the sequence is active, trigger 2 has fired and the gate is not
        // yet open.
        if (!m_isActive || !m_startOpeningDoor || m_doorsOpened)
            return;

            if (m_currentRotation < m_GateRotationAngle)
            {
                // Scaling by deltaTime keeps the swing independent of frame rate. The last step
                // can pass the angle by up to one increment, for example 1/60 of a degree at 60
                // fps and speed 1.
                float increment = m_RotationSpeed * Time.deltaTime;
                m_currentRotation += increment;
                m_gateLeftPivot.Rotate(Vector3.up, -increment);
                
            }
            else
            {
                // The dust emission switched on by trigger 2 stops here, on the first frame the
                // angle is reached.
                m_dustParticle.emit = false;
                m_doorsOpened = true;
            }
	}

    #region ISequence Members

    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);

        (GameManager.levelManager as LevelManager_6_1).navArrow.setTarget(a_target);

        GameManager.guiManager.Enabled = true;
        InputManager iManager = GameManager.inputManager;
        iManager.Enabled = true;
        iManager.setButtonState(GameButton.Pause, true);
        iManager.setButtonState(GameButton.Fire1, true);
        iManager.setAxisState(GameJoystick.Movement, true);
        TPSController._state.m_playerTargetHud.isActive = true;

        // Each coroutine does all its work before its first yield, so the objects are gone and the
        // layers are changed within this call.
        StartCoroutine(DestroyEarlyColliders());
        StartCoroutine(ChangeToNonStaticObstacle());

    }

    public override void SequenceEnd() {

        (GameManager.levelManager as LevelManager_6_1).navArrow.removeTarget();
        // Turns the gate by whatever the Update loop has not yet turned, in the same sense as its
        // steps, so it ends fully opened.
        m_gateLeftPivot.Rotate(Vector3.up, m_currentRotation - m_GateRotationAngle);
        // After this, any later Update finds the gate already at its limit and adds no further
        // turn.
        m_currentRotation = m_GateRotationAngle;
    }

    public override void SequencePause() {
    }

    public override void SequenceResume() {
    }

    public override void SequenceStartFromScratch(Object a_gameData) {
    }

    public override void TriggerSequenceEnd(bool result) {
        m_gmpyManager.SequenceResult(result);
    }

    public override void OnSequenceTriggerEnter(int a_triggerId, Collider a_collider) {

        // Trigger ids map to stages: 0 is the flythrough, 1 the enemies, 2 the gate. Any other id
        // is ignored.
        if (a_triggerId == 0)
        {

            if (a_collider.tag == "Player")
            {
                ShowFlythroughCover();  
                 
            }


        }
        else if (a_triggerId == 1)
        {

            if (a_collider.tag == "Player")
            {
                EnableThugs();  
                 
            }


        }
        else if (a_triggerId == 2)
        {

            if (a_collider.tag == "Player")
            {
                m_startOpeningDoor = true;
                m_dustParticle.emit = true;

                // The null check lets this field be left empty. When it is set, the object is
                // destroyed on the first player entry.
                if (m_doorOpening != null)
                    Destroy(m_doorOpening);
                 
            }


        }

    }

    private void ShowFlythroughCover()
    {
            // Each call adds a new LerpToTargetInSlowMotion component to the game camera. It is
            // given its path, look target, duration and ease before the provider controller is
            // asked to switch to it.
            LerpToTargetInSlowMotion cameraProvider = CameraController.gameCamera.gameObject.AddComponent<LerpToTargetInSlowMotion>();

            cameraProvider.m_cameraTarget = m_coverViewPath;
            cameraProvider.m_lookTarget = m_coverViewTarget;
            cameraProvider.m_pathTime = m_pathTime;
            cameraProvider.m_easeType = m_easeType;

            ProviderController.providerControl.RequestChangeCameraProvider(cameraProvider);

            tutMan.AddMessage(15);

            if (m_flyThroughCover != null)
            Destroy(m_flyThroughCover);
    
    }

    private void EnableThugs()
    {
        // SetActiveRecursively activates the wave object and all of its children.
        m_enemyWave.SetActiveRecursively(true);
        if (m_enableEnemies != null)
            Destroy(m_enableEnemies);
    }

    private IEnumerator DestroyEarlyColliders() {

        // Unity defers Destroy to the end of the current frame. With an empty array the loop is
        // skipped and nothing happens.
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
                
                // GetComponentsInChildren<Transform> includes the parent's own Transform, so the
                // parent also moves to layer 0, Unity's Default layer.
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
