using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attach this script to the parent object of each cover object you add.
/// </summary>
[AddComponentMenu("Cover System/Cover Object")]
public class CoverObject : MonoBehaviour
{
    /// <summary>
    /// Exposed read-only through ForcedCoverPopDirection, yet still editable in the Inspector.
    /// </summary>
    public int forcedCoverPopDirection;

    /// <summary>
    /// A list containing the current cover users.
    /// </summary>
    private List<CoverUser> currentCoverUsers;

    /// <summary>
    /// A referfence to the the animation component (if it exists). 
    /// </summary>
    private Animation coverAnimation;

    private Material coverOutlineMaterial;

    /// <summary>
    /// Defines whether cover users are allowed to move in this cover.
    /// </summary>
    public bool AllowMovement = true;

    /// <summary>
    /// Whether the cover is enabled or not.
    /// </summary>
    public bool coverEnabled = true;

    public bool CoverEnabled
    {
        get
        {
            return coverEnabled;
        }
        set
        {
            coverEnabled = value;
        }
    }

    public int ForcedCoverPopDirection
    {
        get
        {
            return forcedCoverPopDirection;
        }
    }

    /// <summary>
    /// The animation and material are read from the parent, so this component sits on a child of
    /// the cover mesh.
    /// </summary>
    private void Awake()
    {
        currentCoverUsers = new List<CoverUser>();

        if (transform.parent != null)
        {
            coverAnimation = transform.parent.GetComponent<Animation>();

            if (transform.parent.renderer != null)
            {
                coverOutlineMaterial = transform.parent.renderer.material;
            }
        }
    }

    /// <summary>
    /// Rewinds every state to the start and stops, so the cover rests in its first pose while
    /// occupied.
    /// </summary>
    public void CoverEntered()
    {
        if (coverAnimation != null)
        {
            foreach (AnimationState tmp in coverAnimation)
            {
                tmp.time = 0;
            }

            coverAnimation.Stop();
        }
    }

    /// <summary>
    /// Rewinds and then plays the default clip from the start.
    /// </summary>
    public void CoverExited()
    {
        if (coverAnimation != null)
        {
            foreach (AnimationState tmp in coverAnimation)
            {
                tmp.time = 0;
            }

            coverAnimation.Play();
        }
    }
}
