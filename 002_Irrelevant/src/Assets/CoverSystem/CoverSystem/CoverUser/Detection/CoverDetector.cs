using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Cover_System.Cover_System.Helper.Vectors;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;

namespace Assets.CoverSystem.CoverSystem.CoverUser.Detection
{
    public class CoverDetector
    {
        private readonly global::CoverUser coverUser;
        /// <summary>
        /// Static, so every detector in the scene shares one list of cover objects; it is filled
        /// once by the first detector built.
        /// </summary>
        private static CoverObject[] coverObjects;

        public CoverDetector(global::CoverUser coverUser)
        {
            this.coverUser = coverUser;
            if (coverObjects == null)
            {
                // Cover objects created after this point are never seen until
                // ResetCoverObjectsCache is called and a new detector is built.
                coverObjects = UnityEngine.Object.FindObjectsOfType(typeof(CoverObject)) as CoverObject[];
            }

        }
        /// <summary>
        /// Gets a position on the top of the Cover User.
        /// </summary>
        /// <value>The top of the Cover User.</value>
        public UnityEngine.Vector3 TopOfCoverUser
        {
            get
            {
                UnityEngine.Vector3 topOfCoverUser = coverUser.transform.position;
                // Only the height comes from the collider; x and z stay at the transform pivot
                // even if the collider is offset.
                topOfCoverUser.y = coverUser.collider.bounds.max.y;
                return topOfCoverUser;
            }
        }

        /// <summary>
        /// Gets a position in the centre of the Cover User.
        /// </summary>
        /// <value>The centre of the Cover User.</value>
        public UnityEngine.Vector3 CentreOfCoverUser
        {
            get
            {
                UnityEngine.Vector3 topOfCoverUser = coverUser.transform.position;
                topOfCoverUser.y = coverUser.collider.bounds.center.y;
                return topOfCoverUser;
            }
        }

        /// <summary>
        /// Clearing the cache is not enough by itself: the list is only filled again in the
        /// constructor, and until then the ClosestCoverObject calls return null.
        /// </summary>
        public static void ResetCoverObjectsCache()
        {
            coverObjects = null;
        }

        /// <summary>
        /// Called to determine whether there is cover detected in the forward facing direction of the 
        /// Cover User.
        /// </summary>
        /// <returns><c>True</c> if cover is detected in the forward direction of <c>False</c>.</returns>
        /// <param name="distance">Distance.</param>
        public bool CoverDetectedInDirection(float distance)
        {
            return CoverDetectedInDirection(distance, null);
        }

        /// <summary>
        /// Called to determine whether there is cover detected in the forward facing direction of the 
        /// Cover User.
        /// </summary>
        /// <returns><c>True</c> if cover is detected in the forward direction of <c>False</c>.</returns>
        /// <param name="distance">Distance.</param>
        /// <param name="raycastSpecificCoverObject">Specific cover object to check against instead of any generic cover object.</param>
        public bool CoverDetectedInDirection(float distance, CoverObject raycastSpecificCoverObject)
        {
            return CoverDetectedInDirection(coverUser.transform.forward, distance, raycastSpecificCoverObject);
        }


        /// <summary>
        /// Called to determine whether there is cover detected in the specified direction.
        /// </summary>
        /// <returns><c>True</c> if cover is detected in the forward direction of <c>False</c>.</returns>
        /// <param name="direction">Direction.</param>
        /// <param name="distance">Distance.</param>
        /// <param name="raycastSpecificCoverObject">Specific cover object to check against instead of any generic cover object.</param>
        public bool CoverDetectedInDirection(UnityEngine.Vector3 direction, float distance, CoverObject raycastSpecificCoverObject)
        {
            return CoverDetectedInDirection(CentreOfCoverUser, direction, distance, raycastSpecificCoverObject);
        }

        /// <summary>
        /// Called to determine whether there is cover detected in the specified direction.
        /// </summary>
        /// <returns><c>True</c> if cover is detected in the forward direction of <c>False</c>.</returns>
        /// <param name="rayOrigin">Ray origin.</param>
        /// <param name="direction">Direction.</param>
        /// <param name="distance">Distance.</param>
        public bool CoverDetectedInDirection(UnityEngine.Vector3 rayOrigin, UnityEngine.Vector3 direction, float distance)
        {
            return CoverDetectedInDirection(rayOrigin, direction, distance, null);
        }

        /// <summary>
        /// Called to determine whether there is cover detected in the specified direction.
        /// </summary>
        /// <returns><c>True</c> if cover is detected in the forward direction of <c>False</c>.</returns>
        /// <param name="direction">Direction.</param>
        /// <param name="distance">Distance.</param>
        /// <param name="raycastSpecificCoverObject">Specific cover object to check against instead of any generic cover object.</param>
        public bool CoverDetectedInDirection(UnityEngine.Vector3 rayOrigin, UnityEngine.Vector3 direction, float distance, CoverObject raycastSpecificCoverObject)
        {
            if (raycastSpecificCoverObject != null)
            {
                // With a specific object the ray is tested against that collider alone, so other
                // colliders in between never block the result.
                return DetectCoverObjectHit(rayOrigin, direction, distance, raycastSpecificCoverObject);
            }
            else
            {
                UnityEngine.RaycastHit[] raycastHitData;
                List<UnityEngine.GameObject> gameObjectsHit = GetDistanceOrderedGameObjects(rayOrigin, direction, distance, out raycastHitData);
                // Hits come back sorted by distance, and the first hit that carries a CoverObject
                // decides the result; other geometry in front does not stop the search.
                if (gameObjectsHit.Count > 0)
                //only find the first game object that is of type cover object
                    foreach (UnityEngine.GameObject gameObject in gameObjectsHit)
                    {
                        if (gameObject.GetComponent<CoverObject>() != null)
                        {
                            return true;
                        }
                    }

            }
            return false;

        }

        /// <summary>
        /// Called to get hit data on the closest cover object in the specified direction.
        /// </summary>
        /// <returns><c>Null</c> if no cover is detected in the forward direction or <c>A cover object</c>.</returns>
        /// <param name="distance">Distance.</param>
        public CoverObject ClosestCoverObjectInDirection(float distance, out UnityEngine.RaycastHit raycastHitData)
        {
            return ClosestCoverObjectInDirection(coverUser.transform.forward, distance, out raycastHitData);
        }

        /// <summary>
        /// Called to get hit data on the closest cover object in the direction specified.
        /// </summary>
        /// <returns><c>Null</c> if no cover is detected in the forward direction or <c>A cover object</c>.</returns>
        /// <param name="direction">Direction.</param>
        /// <param name="distance">Distance.</param>
        public CoverObject ClosestCoverObjectInDirection(UnityEngine.Vector3 direction, float distance, out UnityEngine.RaycastHit raycastHitData)
        {
            return ClosestCoverObjectInDirection(CentreOfCoverUser, direction, distance, out raycastHitData);
        }

        /// <summary>
        /// Called to get hit data on the closest cover object in the direction specified.
        /// </summary>
        /// <returns><c>Null</c> if no cover is detected in the forward direction or <c>A cover object</c>.</returns>
        /// <param name="direction">Direction.</param>
        /// <param name="distance">Distance.</param>
        public CoverObject ClosestCoverObjectInDirection(UnityEngine.Vector3 detectionOrigin, UnityEngine.Vector3 direction, float distance, out UnityEngine.RaycastHit raycastHitData)
        {
            UnityEngine.RaycastHit[] raycastHitDataCollection;
            List<UnityEngine.GameObject> gameObjectsHit = GetDistanceOrderedGameObjects(detectionOrigin, direction, distance, out raycastHitDataCollection);
            List<CoverObject> coverObjectsHit = new List<CoverObject>();
            foreach (UnityEngine.GameObject gameObject in gameObjectsHit)
            {
                CoverObject coverObject = gameObject.GetComponent<CoverObject>();
                if (coverObject != null)
                {
                    coverObjectsHit.Add(coverObject);
                }
            }
            if (coverObjectsHit.Count > 0)
            {
                // IndexOf finds the first matching GameObject, which lines up with the sorted hit
                // array, so the hit data returned is the nearest one for that object.
                int indexOfHit = gameObjectsHit.IndexOf(coverObjectsHit[0].gameObject);
                raycastHitData = raycastHitDataCollection[indexOfHit];
                return coverObjectsHit[0];
            }
            else
            {
                // An empty RaycastHit when nothing is found; callers must check for the null
                // return and not read this hit.
                raycastHitData = new UnityEngine.RaycastHit();
                return null;
            }
        }

        /// <summary>
        /// Determines whether there is an object blocking entry to the specified cover object if the 
        /// Cover User were to trigger cover entry.
        /// </summary>
        /// <returns><c>true</c>, if entry is blocked <c>false</c> otherwise.</returns>
        /// <param name="checkDistance">Check distance.</param>
        /// <param name="coverObject">Cover object.</param>
        public bool CoverEntryBlockedInDirection(float checkDistance, CoverObject coverObjectToEnter)
        {
            return CoverEntryBlockedInDirection(coverUser.transform.forward, checkDistance, coverObjectToEnter);
        }

        /// <summary>
        /// Determines whether there is an object blocking entry to the specified cover object when entering from the specified direction.
        /// </summary>
        /// <returns><c>true</c>, if entry is blocked <c>false</c> otherwise.</returns>
        /// <param name="rayDirection">Ray direction.</param>
        /// <param name="checkDistance">Check distance.</param>
        /// <param name="coverObjectToEnter">Cover object to enter.</param>
        public bool CoverEntryBlockedInDirection(UnityEngine.Vector3 rayDirection, float checkDistance, CoverObject coverObjectToEnter)
        {
            // The ray starts one unit behind the character's centre so a cover surface it is
            // already touching still lies on the ray.
            return CoverEntryBlockedInDirection(CentreOfCoverUser - coverUser.transform.forward, rayDirection, checkDistance, coverObjectToEnter);
        }

        /// <summary>
        /// Determines whether there is an object blocking entry to the specified cover object when entering from the specified
        /// origin position in the specified direction.
        /// This is helpful for treating entry as if the Cover User was a point moving behind the cover object.
        /// </summary>
        /// <returns><c>true</c>, if entry is blocked <c>false</c> otherwise.</returns>
        /// <param name="rayOrigin">Ray origin.</param>
        /// <param name="rayDirection">Ray direction.</param>
        /// <param name="checkDistance">Check distance.</param>
        /// <param name="coverObjectToEnter">Cover object to enter.</param>
        public bool CoverEntryBlockedInDirection(UnityEngine.Vector3 rayOrigin, UnityEngine.Vector3 rayDirection, float checkDistance, CoverObject coverObjectToEnter)
        {
            // The character's own collider is moved off the raycast layers so the ray cannot stop
            // on it; each return path below sets it back.
            coverUser.IgnoreRaycasts = true;
            UnityEngine.RaycastHit raycastHitData;
            UnityEngine.Ray ray = new UnityEngine.Ray(rayOrigin, rayDirection);
            // No hit within checkDistance counts as blocked, since there is no cover to move into.
            if (!UnityEngine.Physics.Raycast(ray, out raycastHitData, checkDistance))
            {
                coverUser.IgnoreRaycasts = false;
                return true;
            }
            // Anything hit first other than the target cover's collider blocks entry; with a null
            // target any hit counts as clear.
            if (coverObjectToEnter != null && raycastHitData.collider != null && raycastHitData.collider != coverObjectToEnter.collider)
            {
                coverUser.IgnoreRaycasts = false;
                return true;
            }
            coverUser.IgnoreRaycasts = false;
            return false;
        }

        /// <summary>
        /// Determines whether there is an object blocking entry to the specified cover object when entering from the specified position.
        /// </summary>
        /// <returns><c>true</c>, if entry is blocked <c>false</c> otherwise.</returns>
        /// <param name="coverEntryPoint">Cover entry point.</param>
        /// <param name="checkDistance">Check distance.</param>
        /// <param name="coverObjectToEnter">Cover object to enter.</param>
        public bool CoverEntryBlockedAtPoint(UnityEngine.Vector3 coverEntryPoint, float checkDistance, CoverObject coverObjectToEnter)
        {
            UnityEngine.Vector3 origin = CentreOfCoverUser - coverUser.transform.forward;
            // The direction runs between the origin and the entry point; the exact sense comes
            // from DirectionFrom.
            UnityEngine.Vector3 direction = origin.DirectionFrom(coverEntryPoint);
            return CoverEntryBlockedInDirection(origin, direction, checkDistance, coverObjectToEnter);
        }

        public CoverObject ClosestCoverObject()
        {
            return ClosestCoverObject(coverUser.MoveToDistance);
        }

        public CoverObject ClosestCoverObject(float maximumCheckDistance)
        {
            return ClosestCoverObject(CentreOfCoverUser, maximumCheckDistance);
        }

        public CoverObject ClosestCoverObject(UnityEngine.Vector3 checkPosition)
        {
            // -1 is the marker for no distance limit, which falls back to the search radius of
            // 10000000 below.
            return ClosestCoverObject(checkPosition, -1);
        }

        public CoverObject ClosestCoverObject(UnityEngine.Vector3 checkPosition, float maximumCheckDistance)
        {
            if (coverObjects != null)
            {
                float closestCoverDistance = 10000000;
                // An exact comparison with -1; any other negative limit means no cover can ever be
                // found.
                if (maximumCheckDistance != -1)
                {
                    closestCoverDistance = maximumCheckDistance;
                }
                CoverObject closestCover = null;
                foreach (CoverObject coverObj in coverObjects)
                {
                    float distanceToCover = UnityEngine.Vector3.Distance(coverObj.transform.position, checkPosition);
                    // Distance is measured to each cover object's transform pivot, not to its
                    // surface, so a large object with a far pivot can lose to a smaller, nearer
                    // one.
                    if (distanceToCover < closestCoverDistance)
                    {
                        closestCover = coverObj;
                        closestCoverDistance = distanceToCover;
                    }
                }
                return closestCover;
            }
            return null;
        }

        public CoverObject ClosestCoverObject(UnityEngine.Transform checkPosition, float maximumCheckDistance, int direction)
        {
            if (coverObjects != null)
            {
                float closestCoverDistance = 10000000;

                if (maximumCheckDistance != -1)
                {
                    closestCoverDistance = maximumCheckDistance;
                }

                // A direction of 1 searches ahead; any other value searches behind the character.
                var facing = direction == 1 ? checkPosition.forward : -checkPosition.forward;
                CoverObject closestCover = null;

                foreach (CoverObject coverObj in coverObjects)
                {
                    var rotationToCoverObj = UnityEngine.Mathf.Abs(UnityEngine.Vector3.Angle(facing, coverObj.transform.position - checkPosition.position));
                    // Only objects whose pivot lies strictly within 90 degrees of the facing
                    // count, that is, the half-space in front of the chosen facing.
                    if (rotationToCoverObj < 90)
                    {
                        var distanceToCover = UnityEngine.Vector3.Distance(coverObj.transform.position, checkPosition.position);
                        if (distanceToCover < closestCoverDistance)
                        {
                            closestCover = coverObj;
                            closestCoverDistance = distanceToCover;
                        }
                    }
                }
                return closestCover;
            }
            return null;
        }

        public Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs.CoverMode DetectCoverMode()
        {
            // With no cover in range, DetectCoverMode(null) returns Full.
            return DetectCoverMode(ClosestCoverObject());
        }

        public Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs.CoverMode DetectCoverMode(CoverObject coverObject)
        {
            if (coverObject == null)
            {
                return Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs.CoverMode.Full;
            }
            UnityEngine.Vector3 centreOfCoverMovingTowards = coverObject.collider.bounds.center;
            // Measured in the XZ plane, so the ray from head height stays level rather than
            // tilting toward the cover centre.
            UnityEngine.Vector3 rayDirection = coverUser.transform.position.DirectionFromXZ(centreOfCoverMovingTowards);
            // If a level ray from the top of the character still hits the cover, the cover is at
            // least as tall as the character and counts as full; otherwise half.
            if (CoverDetectedInDirection(TopOfCoverUser, rayDirection, 10000, coverObject))
            {
                return Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs.CoverMode.Full;
            }
            return Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs.CoverMode.Half;
        }

        private List<UnityEngine.GameObject> GetDistanceOrderedGameObjects(UnityEngine.Vector3 rayOrigin, UnityEngine.Vector3 rayDirection, float distance, out UnityEngine.RaycastHit[] raycastHitData)
        {
            UnityEngine.RaycastHit[] objectsInFront = UnityEngine.Physics.RaycastAll(rayOrigin, rayDirection, distance);
            // RaycastAll returns hits in no set order, so they are sorted by distance from the
            // character's pivot, nearest first.
            Array.Sort(objectsInFront, sortAscRaycastHitComparisonFromCoverUser);
            raycastHitData = objectsInFront;
            List<UnityEngine.GameObject> physicsHitsInFrontOfCoverUserInOrderOfDistance = new List<UnityEngine.GameObject>();
            foreach (UnityEngine.RaycastHit hit in objectsInFront)
            {
                physicsHitsInFrontOfCoverUserInOrderOfDistance.Add(hit.collider.gameObject);
            }
            return physicsHitsInFrontOfCoverUserInOrderOfDistance;
        }

        private bool DetectCoverObjectHit(UnityEngine.Vector3 rayOrigin, UnityEngine.Vector3 rayDirection, CoverObject coverObjectToDetect)
        {
            return DetectCoverObjectHit(rayOrigin, rayDirection, 100000, coverObjectToDetect);
        }

        private bool DetectCoverObjectHit(
            UnityEngine.Vector3 rayOrigin,
            UnityEngine.Vector3 rayDirection,
            float rayDistance,
            CoverObject coverObjectToDetect
            )
        {
            UnityEngine.Ray ray = new UnityEngine.Ray(rayOrigin, rayDirection);
            UnityEngine.RaycastHit rayHitData;
            return coverObjectToDetect.collider.Raycast(ray, out rayHitData, rayDistance);
        }

        /// <summary>
        /// Never returns 0, even for equal distances or when an item is compared with itself, so
        /// Array.Sort may give an unstable order for ties.
        /// </summary>
        private int sortAscRaycastHitComparisonFromCoverUser(UnityEngine.RaycastHit _a, UnityEngine.RaycastHit _b)
        {
            if (coverUser.transform.position.DistanceFrom(_a.point) < coverUser.transform.position.DistanceFrom(_b.point))
            {
                return -1;
            }
            return 1;
        }
    }
}
