using UnityEngine;

namespace TELSALIA
{
	/// <summary>
	/// Frame steps for animation weights and alphas, and the ragdoll pose copy.
	/// </summary>
	public static class AnimUtilities
	{
		/// <summary>Raises a value toward 1, going the whole way in a_time seconds; stops at exactly 1.</summary>
		public static float CrossFadeUp(float a_value, float a_time)
		{
			return CrossFadeUpClamp(a_value, a_time, 1.0f);
		}

		/// <summary>Lowers a value toward 0, going the whole way in a_time seconds; stops at exactly 0.</summary>
		public static float CrossFadeDown(float a_value, float a_time)
		{
			return CrossFadeDownClamp(a_value, a_time, 0.0f);
		}

		/// <summary>Raises a value toward a_max at 1 per a_time seconds; a value above a_max comes down to it.</summary>
		public static float CrossFadeUpClamp(float a_value, float a_time, float a_max)
		{
			if (a_value >= a_max)
				return a_max;
			return Mathf.Min(a_value + Time.deltaTime / a_time, a_max);
		}

		/// <summary>Lowers a value toward a_min at 1 per a_time seconds; a value below a_min goes up to it.</summary>
		public static float CrossFadeDownClamp(float a_value, float a_time, float a_min)
		{
			if (a_value <= a_min)
				return a_min;
			return Mathf.Max(a_value - Time.deltaTime / a_time, a_min);
		}

		/// <summary>Puts every bone of a_dst where the same-named bone of a_src is, giving rigid bodies a_velocity.</summary>
		public static void CopyTransformsRecurse(Transform a_src, Transform a_dst, Vector3 a_velocity)
		{
			a_dst.position = a_src.position;
			a_dst.rotation = a_src.rotation;
			if (a_dst.rigidbody != null)
				a_dst.rigidbody.velocity = a_velocity;
			foreach (Transform child in a_dst)
			{
				Transform src = a_src.Find(child.name);
				if (src != null)
					CopyTransformsRecurse(src, child, a_velocity);
			}
		}
	}
}
