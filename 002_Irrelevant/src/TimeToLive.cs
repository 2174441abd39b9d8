using UnityEngine;

public class TimeToLive : MonoBehaviour {

	public float m_timeToLive = 4.0f;

	// Use this for initialization
	void Start () {
		// The object destroys itself m_timeToLive seconds after Start, in scaled time.
		Destroy(gameObject,m_timeToLive);
	}
}
