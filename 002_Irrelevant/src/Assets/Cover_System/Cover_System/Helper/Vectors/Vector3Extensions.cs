using UnityEngine;

namespace Assets.Cover_System.Cover_System.Helper.Vectors
{
    /// <summary>
    /// Vector helpers of the cover package. The direction helpers return the unit direction from
    /// this point towards the other one.
    /// </summary>
    public static class Vector3Extensions
    {
        public static Vector3 DirectionFrom(this Vector3 origin, Vector3 target)
        {
            return (target - origin).normalized;
        }

        /// <summary>
        /// As DirectionFrom, measured in the horizontal plane only.
        /// </summary>
        public static Vector3 DirectionFromXZ(this Vector3 origin, Vector3 target)
        {
            return new Vector3(target.x - origin.x, 0, target.z - origin.z).normalized;
        }

        public static float DistanceFrom(this Vector3 origin, Vector3 target)
        {
            return Vector3.Distance(origin, target);
        }

        /// <summary>
        /// Distance in the horizontal plane; heights are ignored.
        /// </summary>
        public static float DistanceFromXZ(this Vector3 origin, Vector3 target)
        {
            return Vector3.Distance(new Vector3(origin.x, 0, origin.z), new Vector3(target.x, 0, target.z));
        }
    }
}
