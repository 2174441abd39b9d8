/*
 * Example health holder: every collision subtracts 10 health and, if a hit animation is named,
 * plays it once on layer 3 ahead of other animations. OnGUI shows the current value. Health is
 * never clamped and can drop below zero.
 */
using UnityEngine;

public class HealthControllerExample : MonoBehaviour
{
	public float health = 100.0f;
	public string hitAnimation = string.Empty;
	
	void Start()
	{
		if(hitAnimation != string.Empty)
		{
			animation[hitAnimation].wrapMode = WrapMode.Once;
			animation[hitAnimation].layer = 3;
			animation.Stop(hitAnimation);
		}
	}
	
	protected void OnCollisionEnter (Collision collision)
	{
		ApplyDamage(10);
	}
	
	public void ApplyDamage(float damage)
	{
		health -= damage;

		if(hitAnimation != string.Empty)
			animation.CrossFadeQueued(hitAnimation, 0.1f, QueueMode.PlayNow);
	}
	
	void OnGUI()
	{
		GUILayout.Label("Player Health: " + health);
	}
}
