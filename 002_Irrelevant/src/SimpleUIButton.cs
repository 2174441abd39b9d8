/*
 * A clickable 3D button that plays an optional sound and click animation, then sends
 * m_messageToSend to m_attachedController. Clicks come from OnMouseDown or from an OnClicked
 * message, such as the one TouchInputProvider sends. Update moves the click clip forward by real
 * time, so it also plays while Time.timeScale is zero. When the clip ends, the message is sent and
 * the idle pose returns. After sending, the button ignores clicks until Reset or isActive turns it
 * back on.
 */
using UnityEngine;
using System.Collections;

public class SimpleUIButton : MonoBehaviour {

	private bool m_isActive = false;

	public bool m_playAnim = true;
	private bool m_playClickAnim = false;
	private float m_lastRealTime;

	private AnimationState m_clickAnim;
	private AnimationState m_idleAnim;

	public AudioSource m_clickSound;

	public MonoBehaviour  m_attachedController;
	public string m_messageToSend;

	public bool isActive 
	{
		set { m_isActive = value;}
	}

	void Awake()
	{
		if(m_playAnim)
		{
			// Without an "Idle" clip the button logs and works without animation; with one, the
			// "Click" clip is needed too.
			m_idleAnim = animation["Idle"];
			if(m_idleAnim == null)
			{
				Debug.Log("err : " + gameObject);
				m_playAnim = false;
			}
		}
		if(m_playAnim)
		{
			// Speed 0 holds the idle clip as a still pose at its first frame.
			m_idleAnim.wrapMode = WrapMode.Loop;
			m_idleAnim.time = 0;
			m_idleAnim.speed = 0;
			m_idleAnim.weight = 1;
			m_idleAnim.enabled = true;

			m_clickAnim = animation["Click"];
			m_clickAnim.wrapMode = WrapMode.Once;
			m_clickAnim.time = 0;
			// Speed stays 0 because Update moves this clip's time forward by hand.
			m_clickAnim.speed = 0;
			m_clickAnim.weight = 1;
			m_clickAnim.enabled = false;
		}
		m_isActive = true;
	}

	void OnClicked()
	{
		if(!m_isActive)
			return;

		PlaySound();

		if(m_playAnim)
		{
			// The message waits until Update finishes the click clip.
			m_playClickAnim = true;
			m_lastRealTime = Time.realtimeSinceStartup;
			m_idleAnim.enabled = false;
		}
		else
		{
			SendMessageToController();
		}
	}

	void SendMessageToController()
	{
		if(m_attachedController  != null )
		{	
			// The button goes inactive only when there is a controller to notify.
			m_isActive = false;
			// Passes true as the argument. DontRequireReceiver means a missing method raises no
			// error.
			m_attachedController.SendMessage(m_messageToSend, true, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Plays the click clip at normal speed and rewinds it after its length. WaitForSeconds here
	/// uses scaled time.
	/// </summary>
	IEnumerator ShowAndRewind ()
	{
		m_clickAnim.time = 0;
		m_clickAnim.speed = 1;
		m_clickAnim.weight = 1;
		m_clickAnim.enabled = true;

		// wait for the anim to end
		yield return new WaitForSeconds(animation["Click"].length);

		// rewind
		m_clickAnim.time = 0;
		m_clickAnim.speed = 0;
		m_clickAnim.weight = 1;
		m_clickAnim.enabled = true;
	}

	void Update()
	{
		if(!m_isActive || !m_playClickAnim)
			return;

		m_clickAnim.weight = 1;
		m_clickAnim.enabled = true;
		// Adds the real time since the last frame: 0.016 s passed moves the clip 0.016 s, whatever
		// the time scale.
		m_clickAnim.time += (Time.realtimeSinceStartup - m_lastRealTime);
		if(m_clickAnim.time >= m_clickAnim.length)
		{
			m_playClickAnim = false;
			m_clickAnim.time = 0;
			m_clickAnim.speed = 0;

			SendMessageToController();	
	
			m_clickAnim.weight = 0;
			m_clickAnim.enabled = false;
			m_idleAnim = animation["Idle"];
			m_idleAnim.time = 0;
			m_idleAnim.speed = 0;
			m_idleAnim.weight = 1;
			m_idleAnim.enabled = true;
		}

		// Setting the last real time on every active frame keeps the next step a single frame's
		// delta.
		m_lastRealTime = Time.realtimeSinceStartup;

	}

	// plays a sound. the sound return volume is taken form the sfx manager
    void PlaySound ()
    {
        if(m_clickSound != null)
        {
            m_clickSound.volume = HypeSoundManager.SFX_VOLUME;
            m_clickSound.Play();
        }
    }

	public void Reset()
	{
		m_isActive = true;
	} 

	void OnMouseDown()
	{
		Debug.Log("Mouse clicked");
		OnClicked();
	}
}
