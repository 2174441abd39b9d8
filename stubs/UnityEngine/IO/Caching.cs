// Stand-in for the Unity engine (UnityEngine): the download cache. WWW keeps no cache, so there is nothing to clean.
namespace UnityEngine
{
    public static class Caching
    {
        /// <summary>Deletes the cached downloads; always succeeds (true).</summary>
        public static bool CleanCache() { return true; }
    }
}
