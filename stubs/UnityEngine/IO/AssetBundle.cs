// Stand-in for the Unity engine (UnityEngine): a downloaded asset bundle. It holds the bytes but
// cannot decode them, so the assets it gives out are blank placeholders of the type the game needs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly string[] s_audioWords = { ".wav", ".mp3", ".ogg", ".aif", ".m4a", ".caf", "sound", "music", "audio", "loop", "cue", "bgm", "sfx", "track" };

        internal readonly byte[] m_bytes;
        readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();
        Object m_mainAsset;
        bool m_unloaded;

        internal AssetBundle(string url, byte[] bytes)
        {
            m_bytes = bytes;
            name = Path.GetFileNameWithoutExtension(url ?? "");
        }

        /// <summary>The bundle's main asset: a placeholder prefab (GameObject, not in the scene) named
        /// after the bundle, as the game's scene bundles hold the level geometry it instantiates.</summary>
        public Object mainAsset
        {
            get
            {
                if (m_unloaded) return null;
                if (m_mainAsset == null) m_mainAsset = Prefab(name);
                return m_mainAsset;
            }
        }

        /// <summary>The asset called name (the same object for the same name). The game casts what
        /// it loads from its music bundles (Level.BGAssetBundleName) to AudioClip and instantiates
        /// what it loads from its comic-panel bundles (CPAssetBundleName) as a GameObject, so: an
        /// AudioClip when the name or the bundle's name looks like audio (an audio extension, a word
        /// such as sound/music/loop/bgm, or a bundle name starting with "BG"), otherwise a
        /// placeholder prefab GameObject.</summary>
        public Object Load(string name)
        {
            if (m_unloaded)
            {
                Debug.LogError("AssetBundle '" + this.name + "' was unloaded; can't load '" + name + "'.");
                return null;
            }
            if (string.IsNullOrEmpty(name)) return null;
            Object asset;
            if (m_loaded.TryGetValue(name, out asset)) return asset;
            if (LooksLikeAudio(name) || LooksLikeAudio(this.name) || this.name.StartsWith("BG", StringComparison.OrdinalIgnoreCase))
                asset = new AudioClip { name = name };
            else asset = Prefab(name);
            m_loaded[name] = asset;
            return asset;
        }

        /// <summary>Frees the bundle; with true, the assets loaded from it are destroyed too (their
        /// references then compare equal to null), as in Unity.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in m_loaded.Values) DestroyImmediate(asset);
                if (m_mainAsset != null) DestroyImmediate(m_mainAsset);
            }
            m_loaded.Clear();
            m_mainAsset = null;
            m_unloaded = true;
        }

        static bool LooksLikeAudio(string name)
        {
            string lower = name.ToLowerInvariant();
            foreach (string word in s_audioWords) if (lower.Contains(word)) return true;
            return false;
        }

        static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name, false);
            go.m_isPrefab = true;
            // A prefab of art holds its animation: a blank default clip.
            go.AddComponent<Animation>().clip = new AnimationClip { name = name };
            return go;
        }
    }
}
