/*
 * Plays a short scene with a dummy character while the real player is hidden. The dummy idles for
 * idleTime, walks forward until it is talkDistance from its start, then idles for endTime. After
 * that, the real player is shown again and the current sequence is ended. Every frame the real
 * player is snapped to the dummy's pose, so it resumes where the dummy stopped.
 */
using UnityEngine;

public class MovePlayerInDirectionScript : MonoBehaviour
{
	
    public float eventTime;
    public float walkSpeed;
	public float idleTime;
    public float talkDistance;
    public float endTime;
	
    public GameObject dummyPlayer;
    public GameObject player;

    public Renderer playerRenderer;
	public Renderer playerWeapon;

    public AnimationClip idle;
    public AnimationClip walkPhone;
	
	public GameSequence currentSequence;

    private float currentTime;
    private bool isIdle;
    private bool isWalking;
    private bool willTerminate;

    private Vector3 startPoint;

    void Start ()
    {
        DeactivatePlayer();

        currentTime = 0;

        idle.wrapMode = WrapMode.Loop;
        walkPhone.wrapMode = WrapMode.Loop;
        isIdle = true;
        dummyPlayer.animation.Play(idle.name);
        startPoint = dummyPlayer.transform.position;
    }

    void Update ()
    {
        // Skips paused frames, because the per-frame walk step below is not scaled by time and
        // would still move the dummy.
        if (Time.deltaTime <= 0)
            return;
			

        // Reapplied every frame, so the weapon stays hidden; ActivatePlayer re-enables only the
        // body renderer.
        playerWeapon.enabled = false;

        // idle
        if (isIdle)
        {
            currentTime += Time.deltaTime;
            if (currentTime >= idleTime)
            {
                // start walking
                currentTime = 0;
                isIdle = false;
                isWalking = true;
                dummyPlayer.animation.CrossFade(walkPhone.name, 0.01f);
            }
        }

        // walk
        if (isWalking)
        {
            // Measured before this frame's step, so the walk ends one step past talkDistance:
            // talkDistance 3 with walkSpeed 0.05 stops after about 61 frames, near 3.05.
            float distanceTravelled = Vector3.Distance(startPoint, dummyPlayer.transform.position);

            dummyPlayer.transform.Translate(0, 0, walkSpeed);

            if (distanceTravelled >= talkDistance)
            {
                currentTime = 0;
                isWalking = false;
                willTerminate = true;
                
                dummyPlayer.animation.CrossFade(idle.name, 0.01f);
            }
        }

        // terminate
        if (willTerminate)
        {
            currentTime += Time.deltaTime;
            if (currentTime >= endTime)
            {
                EndController();
            }
        }

        UpdatePlayer();
    }

    void UpdatePlayer()
    {
        player.transform.position = new Vector3(dummyPlayer.transform.position.x, dummyPlayer.transform.position.y + 0.01f, dummyPlayer.transform.position.z);
        player.transform.rotation = dummyPlayer.transform.rotation;
    }

    void DeactivatePlayer()
    {
        UpdatePlayer();

        playerRenderer.enabled = false;
        playerWeapon.enabled = false;
    }

    void ActivatePlayer()
    {
        UpdatePlayer();

        playerRenderer.enabled = true;
    }

    void EndController()
    {
        ActivatePlayer();
		// Deactivating this object stops later Update calls, so the sequence end is triggered only
		// once.
		gameObject.SetActiveRecursively (false);
		currentSequence.TriggerSequenceEnd (true);
    }
}
