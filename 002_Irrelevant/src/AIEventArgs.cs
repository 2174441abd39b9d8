/*
 * Plain data carrier for a character's name, pose, health and tag.
 */
using UnityEngine;

public class AIEventArgs {
	public string name;
	public Vector3 position;
	public Quaternion rotation;
	public float health;
	public string tag;
} // AIEventArgs 
