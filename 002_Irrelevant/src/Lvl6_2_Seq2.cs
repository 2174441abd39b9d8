/*
 * Runs an in-game camera fly-through. On start it turns the GUI back on and hands the game camera
 * to a path-following provider that looks at the player. It also queues three tutorial messages
 * and brings sound effects back. When the camera reaches the end of the path, the level manager is
 * told to play driving and the sequence reports success.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This class is for the in-game cut-scene story sequence in Level 6.
/// </summary>
public class Lvl6_2_Seq2 : GameplaySequence 
{
	public TutorialMassageManager	tutMgr;
	public iTweenPath				startCamPath;
	public float					m_timeTillEnd		= 8.0f;
	public override void SequenceStart(SequenceData a_seqData)
	{	
		base.SequenceStart(a_seqData);
		Debug.Log("In-Game Cut-scene starts");
		GameManager.guiManager.Enabled		= true;
		// Each start adds a new provider component to the camera. Its path-complete callback is
		// what ends this sequence.
		iTweenPathCameraProvider camPro		= CameraController.gameCamera.gameObject.AddComponent<iTweenPathCameraProvider>();
		camPro.m_path						= startCamPath;
		camPro.m_easeType					= iTween.EaseType.linear;
		camPro.m_lookTarget					= (GameManager.levelManager as GameLevel).playerRef.transform;
		// The path lasts m_timeTillEnd seconds, which is 8 unless changed in the Inspector.
		camPro.m_pathTime					= m_timeTillEnd;
		camPro.m_onPathComplete				= new onCameraPathComplete( onCameraPathComplete );
		ProviderController.providerControl.RequestChangeCameraProvider(camPro);
		tutMgr.AddMessage(0);
		tutMgr.AddMessage(1);
		tutMgr.AddMessage(2);
		// Fading in and unmuting reverses the sound-effect mute applied while the comic panel
		// played.
		GameManager.levelManager.soundManager.SFX_Fade(FadeType.FadeIn, false);
		GameManager.levelManager.soundManager.SFX_UnmuteAll();
	}
	
	public override void SequenceEnd()
	{	
		Debug.Log("In-Game Cut-scene Ends");	
	}
	
	public override void SequencePause()
	{}
	public override void SequenceResume()
	{}
	
	public override void SequenceStartFromScratch (Object a_gameData)
	{}
	public override void TriggerSequenceEnd (bool result)
	{}
	
	IEnumerator WaitForTime()
	{
		yield return new WaitForSeconds(m_timeTillEnd);
		m_gmpyManager.SequenceResult(true);
	}
	
	void onCameraPathComplete()
	{
		// With DontRequireReceiver, no error is raised if nothing on the level manager's object
		// handles PlayDriving.
		GameManager.levelManager.SendMessage("PlayDriving",SendMessageOptions.DontRequireReceiver);
		m_gmpyManager.SequenceResult(true);
	}
}
