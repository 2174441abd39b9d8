/*
 * A page button that reports clicks to its UIPage. Initialize gives it an id and its parent page.
 * The page's HandleButtonClickStart decides whether a click counts, and it accepts one per page
 * until the page is shown or brought back again. An accepted click plays the sound. With
 * animation, Update runs the Click clip by real time before HandleButtonClick is called; without
 * it, the page gets the click at once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Pairs a button with its id so a page can set both from the inspector.
/// </summary>
[System.Serializable]
public class UIPageButtonHolder
{
	public int m_buttonId;
	public UIPageButton m_button;
}

public class UIPageButton : MonoBehaviour 
{
	UIPage m_parentPage;
	int m_Id;

	/// <summary>
	/// Starts inactive. The page's enable and disable steps switch it on show and off when flipping
	/// away.
	/// </summary>
	private bool m_isActive = false;

	public bool m_playAnim = true;
	private bool m_playClickAnim = false;
	private float m_lastRealTime;

	private AnimationState m_clickAnim;
	private AnimationState m_idleAnim;

	public AudioSource m_clickSound;
	
	private bool m_clicked = false;

	public bool isActive 
	{
		set { m_isActive = value;}
	}


	/// <summary>
	/// Must run before any click, because OnClicked uses m_parentPage. UIPage.Initialize calls it
	/// for each holder.
	/// </summary>
	public void Initialize(int a_id, UIPage a_parent)
	{
		m_Id = a_id;
		m_parentPage = a_parent;

		if(m_playAnim)
		{
			m_idleAnim = animation["Idle"];
			if(m_idleAnim == null)
			{
				Debug.Log("err : " + gameObject);
				m_playAnim = false;
				// The click clip is left unset, and m_playAnim is now false, so it is never read.
				return;
			}
			m_idleAnim.wrapMode = WrapMode.Loop;
			m_idleAnim.time = 0;
			m_idleAnim.speed = 0;
			m_idleAnim.weight = 1;
			m_idleAnim.enabled = true;

			m_clickAnim = animation["Click"];
			m_clickAnim.wrapMode = WrapMode.Once;
			m_clickAnim.time = 0;
			m_clickAnim.speed = 0;
			m_clickAnim.weight = 1;
			m_clickAnim.enabled = false;
		}

	}

	void OnClicked()
	{
		if(!m_isActive)
			return;

		// False when the page has already taken a click, which blocks a second button on the same
		// page.
		m_clicked = m_parentPage.HandleButtonClickStart(m_Id);

		if(m_clicked)
		{
			PlaySound();

			if(m_playAnim)
			{
				m_playClickAnim = true;
				m_lastRealTime = Time.realtimeSinceStartup;
				m_idleAnim.enabled = false;
			}
			else
			{
				m_parentPage.HandleButtonClick(m_Id);
			}
		}

	}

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
		// Moves the clip forward by real elapsed time, so it plays while the game is paused.
		m_clickAnim.time += (Time.realtimeSinceStartup - m_lastRealTime);
		if(m_clickAnim.time >= m_clickAnim.length)
		{
			m_playClickAnim = false;
			m_clickAnim.time = 0;
			m_clickAnim.speed = 0;

			// The page's OnClicked gets the id only after the clip finishes.
			m_parentPage.HandleButtonClick(m_Id);

			m_clickAnim.weight = 0;
			m_clickAnim.enabled = false;
			m_idleAnim = animation["Idle"];
			m_idleAnim.time = 0;
			m_idleAnim.speed = 0;
			m_idleAnim.weight = 1;
			m_idleAnim.enabled = true;
		}

		m_lastRealTime = Time.realtimeSinceStartup;
	}

	void PlaySound ()
	{
		if(m_clickSound != null)
		{
			m_clickSound.volume = HypeSoundManager.SFX_VOLUME;
			m_clickSound.Play();
		}
	}

	void OnMouseDown()
	{
		Debug.Log("Mouse clicked");
		OnClicked();
	}
}
