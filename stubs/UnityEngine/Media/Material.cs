// Stand-in for the Unity engine (UnityEngine): a material, holding its shader properties in a
// table (no shader runs).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Properties live in one table keyed by name ("_Color", "_MainTex"; a texture's offset
    /// under "name.offset"). An unset color reads white, an unset float 0, an unset matrix identity.</summary>
    public class Material : Object
    {
        Dictionary<string, object> m_properties = new Dictionary<string, object>();

        internal Material() { }

        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            m_properties = new Dictionary<string, object>(source.m_properties);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public void SetColor(string propertyName, Color color) { m_properties[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { m_properties[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetMatrix(string propertyName, Matrix4x4 matrix) { m_properties[propertyName] = matrix; }
        public Matrix4x4 GetMatrix(string propertyName) { return Get(propertyName, Matrix4x4.identity); }
        public void SetTexture(string propertyName, Texture texture) { m_properties[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_properties[propertyName + ".offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + ".offset", new Vector2(0f, 0f)); }
        /// <summary>
        /// True only for properties set on this material or copied from its source, unlike Unity,
        /// which asks the material's shader.
        /// </summary>
        public bool HasProperty(string propertyName) { return m_properties.ContainsKey(propertyName); }

        T Get<T>(string key, T fallback)
        {
            object value;
            return m_properties.TryGetValue(key, out value) && value is T ? (T)value : fallback;
        }

        internal override void AfterClone() { m_properties = new Dictionary<string, object>(m_properties); }
    }
}
