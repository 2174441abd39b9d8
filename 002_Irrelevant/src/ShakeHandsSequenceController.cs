/*
 * Activates animObject and plays its "Take 001" clip at start. After a 0.2-second delay, Update
 * switches to the cutscene player and camera providers, using cameraObject at FOV 35. When the
 * clip stops, FixedUpdate enables thugToEnable, sets the base camera's start transform to
 * cameraPosAfterCutscene, reverts to the default providers, hides animObject and ends
 * currentSequence if endSequence is set.
 */
using UnityEngine;

public class ShakeHandsSequenceController : MonoBehaviour {
	
	public GameObject animObject;
	public GameObject thugToEnable;
	public GameSequence currentSequence = null;
	public bool endSequence = false;
	public PlayerCutsceneProvider m_cutscenePlayerProvider = null;
	public CutsceneCameraProvider m_cutsceneCameraProvider = null;
	public GameObject cameraObject = null;
	private bool started = false;
	public BaseCameraProvider baseCam;
	public Transform cameraPosAfterCutscene;
	private float delay = 0.2f;

	
	// Use this for initialization
	void Start () {
		if(animObject != null){
			animObject.SetActiveRecursively(true);
			animObject.animation.Play("Take 001");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(started){
			return;
		}
		
		delay -= Time.deltaTime;
		
		if(delay < 0){
			m_cutsceneCameraProvider.csObject = cameraObject;
			m_cutsceneCameraProvider.FOV = 35;
			ProviderController.providerControl.RequestChangeProvider(m_cutscenePlayerProvider , m_cutsceneCameraProvider);
			// started keeps the provider change from being requested again on later frames.
			started = true;
		}	
	}
	void FixedUpdate(){
		
		if(animObject != null && !animObject.animation.isPlaying){
			thugToEnable.gameObject.SetActiveRecursively(true);
			baseCam.m_InitTransform = cameraPosAfterCutscene;
			
			ProviderController.providerControl.RequestRevertToDefaultProvider();
			animObject.SetActiveRecursively(false);		
			// Nulling animObject makes the check above fail from then on, so the cleanup and
			// sequence end run only once.
			animObject = null;
			EndSequence();
		}
			
	}
	
	private void EndSequence()
	{
		if (endSequence && currentSequence != null)
		{
			currentSequence.TriggerSequenceEnd(true);
		}
	}
}
