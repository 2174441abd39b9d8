// Stand-in for the locomotion library's AlignmentTracker, written for this project.
using UnityEngine;

/// <summary>Tracks the character's velocity each frame and keeps a smoothed copy.</summary>
public class AlignmentTracker : MonoBehaviour
{
	public Vector3 velocitySmoothed;
	private Vector3 m_lastPosition;

	void OnEnable()
	{
		m_lastPosition = transform.position;
	}

	void LateUpdate()
	{
		if (Time.deltaTime <= 0) return;
		Vector3 velocity = (transform.position - m_lastPosition) / Time.deltaTime;
		velocitySmoothed = Vector3.Lerp(velocitySmoothed, velocity, Time.deltaTime * 10f);
		m_lastPosition = transform.position;
	}
}
