// Stand-in for the Unity engine (UnityEngine), written for this project: real maths, no engine.
namespace UnityEngine
{
    // A bit mask of the 32 layers.
    public struct LayerMask
    {
        // Layer names by number: Unity's built-in names; the others are unnamed until set.
        internal static readonly string[] LayerNames = new string[32]
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "",
            "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "",
        };

        private int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            for (int i = 0; i < LayerNames.Length; i++)
            {
                if (LayerNames[i] == layerName)
                {
                    return i;
                }
            }
            return -1;
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }
    }
}
