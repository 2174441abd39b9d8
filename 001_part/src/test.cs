/*
 * Each frame with a live target, copies the target's quaternion y component into the player's
 * rotation, keeping the player's x, z and w.
 */
using System;
using UnityScript.Lang;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class test : MonoBehaviour
{
	public Transform player;
	public Transform LookAtTarget;
	public float dump;

	public test()
	{
		dump = 1f;
	}

	public virtual void Update()
	{
		// Unity's bool conversion also skips a destroyed target, not only null.
		if ((bool)LookAtTarget)
		{
			float targetY = LookAtTarget.transform.rotation.y;
			Quaternion rotation = player.transform.rotation;
			rotation.y = targetY;
			player.transform.rotation = rotation;
		}
	}

	public virtual void Main()
	{
	}
}
