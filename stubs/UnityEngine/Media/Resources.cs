// Stand-in for the Unity engine (UnityEngine): assets loaded by path from the game's Resources
// folder, which the tree lacks (missing art): they come from a registry or are blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Load returns the asset registered under the path (Register), or else a blank placeholder made
    /// once per path: a 64x64 clear Texture2D named after the path's last part. A texture because the
    /// game's live callers cast the result to Texture2D (the tutorial managers); its one AudioClip
    /// caller (PlaySoundAndDestroy's path overload, through HypeSoundManager.PlayAndDestroy) needs its
    /// clip given with Host.AddResource, as a scene's Resources folder would hold it.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> s_placeholders = new Dictionary<string, Object>();

        /// <summary>Makes Load(path) return asset (for loaders and tests).</summary>
        internal static void Register(string path, Object asset) { s_assets[path] = asset; }

        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            Object asset;
            if (s_assets.TryGetValue(path, out asset)) return asset;
            if (!s_placeholders.TryGetValue(path, out asset))
            {
                asset = new Texture2D(64, 64);
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                s_placeholders[path] = asset;
            }
            return asset;
        }

        /// <summary>Nothing to unload: a finished operation.</summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true }; }

        /// <summary>Forgets registered assets and placeholders.</summary>
        internal static void Reset()
        {
            s_assets.Clear();
            s_placeholders.Clear();
        }
    }
}
