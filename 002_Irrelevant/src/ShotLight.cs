using UnityEngine;

/// <summary>
/// Muzzle light: while enabled (the weapon is shooting) the Light on this object flickers every
/// m_flickerTime seconds; disabling puts it out.
/// </summary>
public class ShotLight : MonoBehaviour
{
	public float m_flickerTime = 0.02f;
	private float m_timer;

	void OnEnable()
	{
		m_timer = m_flickerTime;
		GetComponent<Light>().enabled = true;
	}

	void OnDisable()
	{
		GetComponent<Light>().enabled = false;
	}

	void LateUpdate()
	{
		m_timer -= Time.deltaTime;
		if (m_timer <= 0)
		{
			m_timer = m_flickerTime;
			GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
		}
	}
}
