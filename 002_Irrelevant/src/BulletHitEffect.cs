using UnityEngine;

/// <summary>
/// Per-surface settings; any null or empty field just skips that part of the hit.
/// </summary>
[System.Serializable]
public class BulletHitEffect  
{
	
	public string surfaceTag;
    public GameObject hitParticle;  // the particle to emit upon hit
    public Material[] hitMarkMaterial; // wall decal hit marks
	public AudioClip[] hitSound;  // sound played when bullet hits something such as wood, sand etc.
}
