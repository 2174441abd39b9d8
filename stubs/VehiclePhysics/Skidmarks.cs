// Stand-in for the vehicle physics kit's Skidmarks, written for this project: a pooled list of
// skid mark sections; each new section is chained to the previous one of its strip.
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
    public int maxMarks = 1024;
    /// <summary>Sections added so far (the pool wraps round at maxMarks).</summary>
    public int numMarks;

    /// <summary>Where each section lies (just above the ground).</summary>
    public Vector3[] positions;
    int[] m_lastIndex;

    void Awake()
    {
        positions = new Vector3[maxMarks];
        m_lastIndex = new int[maxMarks];
    }

    /// <summary>
    /// Adds a section at pos, laid on the ground normal; lastIndex (-1 starts a new strip) is the
    /// section it continues. Returns the new section's index, or -1 when the intensity is nil.
    /// </summary>
    public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex)
    {
        if (intensity <= 0f)
            return -1;
        int l_index = numMarks % maxMarks;
        positions[l_index] = pos + normal * 0.02f;
        m_lastIndex[l_index] = lastIndex;
        numMarks++;
        return l_index;
    }
}
