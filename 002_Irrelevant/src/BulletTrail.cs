/*
 * Draws a bullet trail along a ray received through OnBulletTrail. Over m_timeToLive seconds, the
 * start point slides toward the hit point, shrinking the line, and then the object is destroyed.
 * Nothing happens before a ray arrives. For example, with 0.5 s to live, at 0.25 s the line starts
 * at the ray's midpoint.
 */
using UnityEngine;
public class BulletTrail : MonoBehaviour
{
	public float m_timeToLive = 0; // in sec
	public LineRenderer m_line = null;
	float m_currentTime = 0;
	bool m_enabled = false;
	RayAndDistance rayAndDistance;
	
	void OnBulletTrail(RayAndDistance a_ray)
	{
		rayAndDistance = a_ray;
		m_line.SetPosition(0,rayAndDistance.ray.origin);
		m_line.SetPosition(1,rayAndDistance.ray.origin+rayAndDistance.ray.direction*rayAndDistance.distance);
		m_currentTime = 0;
		m_enabled = true;
	}

	void Update()
	{
		if(!m_enabled)return;
		m_currentTime += Time.deltaTime;
		if(m_currentTime < m_timeToLive)
		{
			float ratio = Mathf.InverseLerp (0, m_timeToLive, m_currentTime);
			m_line.SetPosition(0,rayAndDistance.ray.origin+rayAndDistance.ray.direction*rayAndDistance.distance*ratio);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
