using UnityEngine;

/// <summary>
/// A health bar drawn by its material's alpha cutoff: full health shows the whole bar.
/// </summary>
public class DamageMeter : MonoBehaviour
{
	/// <summary>
	/// a_percent is the health left, 0 to 100; the cutoff is kept at 0.04 or more, as the other
	/// meters do.
	/// </summary>
	public void ApplyDamage(float a_percent)
	{
		renderer.material.SetFloat("_Cutoff", Mathf.Clamp(Mathf.InverseLerp(100, 0, a_percent), 0.04f, 1));
	}
}
