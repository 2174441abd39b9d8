// Stand-in for the Unity engine (UnityEngine): the base of renderers, holding enabled and the
// material (nothing is drawn).
namespace UnityEngine
{
    /// <summary>material, as in Unity, gives this renderer its own copy of the shared material on
    /// first use (a blank material when it has none); sharedMaterial is the material as assigned.</summary>
    public class Renderer : Component
    {
        Material m_material;
        bool m_ownsMaterial;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_material; }
            set { m_material = value; m_ownsMaterial = false; }
        }

        public Material material
        {
            get
            {
                if (!m_ownsMaterial)
                {
                    Material copy = m_material == null ? new Material() : new Material(m_material);
                    if (m_material != null) copy.name = m_material.name + " (Instance)";
                    m_material = copy;
                    m_ownsMaterial = true;
                }
                return m_material;
            }
            set { m_material = value; m_ownsMaterial = true; }
        }

        /// <summary>A clone shares the material until it asks for its own.</summary>
        internal override void AfterClone() { m_ownsMaterial = false; }
    }
}
