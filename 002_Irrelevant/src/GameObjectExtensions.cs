using UnityEngine;

/// <summary>
/// iTween helpers the cover providers call on the cover user's GameObject.
/// </summary>
public static class GameObjectExtensions
{
	public static bool iTweenActive(this GameObject a_gameObject)
	{
		return iTween.Count(a_gameObject) > 0;
	}

	public static bool MultipleiTweensActive(this GameObject a_gameObject)
	{
		return iTween.Count(a_gameObject) > 1;
	}

	public static void CleariTweens(this GameObject a_gameObject)
	{
		iTween.Stop(a_gameObject);
	}
}
