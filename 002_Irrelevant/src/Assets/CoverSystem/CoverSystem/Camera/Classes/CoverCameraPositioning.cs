using System;
using UnityEngine;

namespace Assets.CoverSystem.CoverSystem.Camera.Classes
{
    /// <summary>
    /// Where the cover camera sits for one cover state: Distance back from the cover user, height as
    /// a multiplier of the user's height, and the offset of the point it looks at.
    /// </summary>
    [Serializable]
    public class CoverCameraPositioning
    {
        public float Distance;
        public float HeightMultiplier;
        public Vector3 LookOffset;
    }
}
