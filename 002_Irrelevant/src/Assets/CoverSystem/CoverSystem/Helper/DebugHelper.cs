using UnityEngine;

namespace Assets.CoverSystem.CoverSystem.Helper
{
    public static class DebugHelper
    {
        /// <summary>
        /// Logs the error only the first time; the caller's flag remembers that it was logged.
        /// </summary>
        public static void LogErrorOnce(string message, ref bool logged)
        {
            if (!logged)
            {
                Debug.LogError(message);
                logged = true;
            }
        }
    }
}
