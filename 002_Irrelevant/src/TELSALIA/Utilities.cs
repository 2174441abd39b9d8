using UnityEngine;

namespace TELSALIA
{
	/// <summary>
	/// Checks that log what went wrong and let the game go on.
	/// </summary>
	public static class Utilities
	{
		/// <summary>Logs a message of the normal kind.</summary>
		public static void Assert(string a_message)
		{
			Debug.Log(a_message);
		}

		/// <summary>Logs a warning.</summary>
		public static void AssertWarning(string a_message)
		{
			Debug.LogWarning(a_message);
		}

		/// <summary>Logs an error.</summary>
		public static void AssertError(string a_message)
		{
			Debug.LogError(a_message);
		}

		/// <summary>Logs an error when the object is missing.</summary>
		public static void NullAssert(object a_object, string a_message)
		{
			if (a_object == null || (a_object is Object && (Object)a_object == null))
				Debug.LogError(a_message);
		}

		/// <summary>Logs an error and pauses the editor when the object is missing.</summary>
		public static void NullAssertBreak(object a_object, string a_message)
		{
			if (a_object == null || (a_object is Object && (Object)a_object == null))
			{
				Debug.LogError(a_message);
				Debug.Break();
			}
		}
	}
}
