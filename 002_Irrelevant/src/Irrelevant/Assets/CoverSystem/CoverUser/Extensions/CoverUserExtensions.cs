using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using Assets.Cover_System.Cover_System.Helper.Vectors;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Extensions
{
    public static class CoverUserExtensions
    {
        /// <summary>
        /// Call so that the Cover User never floats above the ground they're standing on.
        /// </summary>
        /// <returns>The height at which the Cover User stands on the floor.</returns>
        public static float EnsureAlwaysAtFloorHeight(this global::CoverUser coverUser)
        {
            RaycastHit hit;
            // The Vector3.down * 100 is used only as a direction; the ray has no length limit and
            // may also hit the character's own collider.
            bool rayHit = Physics.Raycast(coverUser.collider.bounds.center, Vector3.down * 100, out hit);
            if (rayHit)
            {
                Vector3 positionVector = coverUser.transform.position;
                Vector3 floorPosition = new Vector3(positionVector.x, coverUser.collider.bounds.min.y, positionVector.z);
                // The gap from the pivot to the collider's bottom. Example: pivot at y 1, bottom
                // at y 0 gives 1, so the offset is 1 above the hit point.
                float distance = Vector3.Distance(positionVector, floorPosition);
                Vector3 offset = Vector3.up * distance;
                return (hit.point + offset).y;
            }
            return coverUser.transform.position.y;
        }

        /// <summary>
        /// Call to move the user to a point, setting the stopping distance from the point specified to the distance
        /// parameter. A speed is also specified.
        /// </summary>
        /// <returns>The user to position.</returns>
        /// <param name="pointToMoveTo">Point to move to.</param>
        /// <param name="distanceFromPointToMoveTo">Distance from point to move to.</param>
        /// <param name="speed">Speed.</param>
        public static IEnumerator MoveToPosition(this global::CoverUser coverUser, Vector3 pointToMoveTo, float distanceFromPointToMoveTo, float speed)
        {
            // The target is pulled back along the character's local forward by the stopping
            // distance, so the move ends short of the point.
            pointToMoveTo = coverUser.transform.TransformPoint(coverUser.transform.InverseTransformPoint(pointToMoveTo) -
                                                                    new Vector3(0, 0, distanceFromPointToMoveTo));
            do
            {
                coverUser.transform.position = Vector3.MoveTowards(
                    coverUser.transform.position,
                    pointToMoveTo,
                    Time.deltaTime * speed);
                coverUser.transform.position = new Vector3(
                    coverUser.transform.position.x,
                    coverUser.EnsureAlwaysAtFloorHeight(),
                    coverUser.transform.position.z);
                yield return new WaitForFixedUpdate();
            }
            // Ends once within 0.5 units in XZ; with speed 0 or a target that can't be reached the
            // loop never ends, and height changes are ignored.
            while (Vector2.Distance(new Vector2(coverUser.transform.position.x, coverUser.transform.position.z), 
                new Vector2(pointToMoveTo.x, pointToMoveTo.z)) > 0.5f);
        }

        /// <summary>
        /// Call to rotate the user to a specified world space rotation with a specified speed.
        /// </summary>
        /// <returns>The user.</returns>
        /// <param name="desiredRotation">Desired rotation.</param>
        /// <param name="speed">Speed.</param>
        public static IEnumerator RotateUser(
            this global::CoverUser coverUser, 
            Quaternion desiredRotation, 
            float speed)
        {
            // The wrapped difference between both yaws is rounded to whole degrees, so a target
            // near 0 or 360 still ends the loop.
            while (Mathf.RoundToInt(Mathf.DeltaAngle(coverUser.transform.rotation.eulerAngles.y, desiredRotation.eulerAngles.y)) != 0)
            {
                // Lerp by deltaTime * speed slows as it gets closer, so how long the turn takes
                // depends on how wide the turn is.
                coverUser.transform.rotation = Quaternion.Lerp(coverUser.transform.rotation, desiredRotation,
                    Time.deltaTime * speed);
                yield return new WaitForFixedUpdate();
            }
        }
    }
}
