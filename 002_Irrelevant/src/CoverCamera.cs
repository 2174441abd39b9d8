/*
 * Steers a camera while its CoverUser is moving to cover, in cover or popped out. Start subscribes
 * to the owner's cover events; these set the cameraEnabled gate, pick which CoverCameraPositioning
 * applies, and switch other camera controllers off or on. Update runs only while that gate is
 * open. It computes a target point behind the owner, eases the camera toward it and turns it to
 * look at the owner. Owner is assigned only in Start, so Update does nothing until then.
 */
using System.Collections.Generic;
using Assets.CoverSystem.CoverSystem.Camera.Classes;
using Assets.CoverSystem.CoverSystem.Helper;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events;
using UnityEngine;

[AddComponentMenu("Cover System/Cameras/Default Cover Camera Controller")]
public class CoverCamera : MonoBehaviour
{
    /// <summary>
    /// Sideways lookahead distance, applied in the direction the owner moves along the cover.
    /// </summary>
    public float CameraLookaheadWhenMoving = 1.0f;
    public Camera Camera;

    public CoverCameraPositioning FullCameraPositioning;
    public CoverCameraPositioning HalfCameraPositioning;

    /// <summary>
    /// Turned off while this camera has control, and turned back on when the owner moves away from
    /// cover.
    /// </summary>
    public List<MonoBehaviour> OtherCameraControllers = new List<MonoBehaviour>();
    public CoverCameraPositioning PoppedUpPositioning;

    /// <summary>
    /// When non-empty, these take over while popped out and this camera pauses; when empty, this
    /// camera keeps control during pops.
    /// </summary>
    public List<MonoBehaviour> PoppedOutCameraControllers = new List<MonoBehaviour>();
    public CoverCameraPositioning MovingToCoverPositioning;

    private CoverUser Owner;
    private bool cameraEnabled = false;
    private CoverCameraPositioning currentBehindCoverCameraPositioning;
    private CoverMode currentCoverMode;
    private float currentLookahead;
    /// <summary>
    /// Set only on cover entry; both Update branches use it, including for the lookahead.
    /// </summary>
    private Vector3 directionFromCover;
    private bool movingToCover;
    private void Awake()
    {
        
    }

    private void Start()
    {
        Owner = GetComponent<CoverUser>();

        Owner.OnEnteringCover += (sender, args) =>
            {
                cameraEnabled = true;
                directionFromCover = args.DirectionPerpendicularToSurface;

                OtherCameraControllers.ForEach(behaviour => behaviour.enabled = false);

                currentCoverMode = args.CoverMode;

                currentBehindCoverCameraPositioning = currentCoverMode == CoverMode.Full ? FullCameraPositioning : HalfCameraPositioning;

                movingToCover = false;
            };

        Owner.OnMovingAwayFromCover += (a, b) =>
            {
                OtherCameraControllers.ForEach(behaviour => behaviour.enabled = true);

                cameraEnabled = false;
            };

        Owner.OnPoppedOutFromCover += (sender, e) =>
            {
                // A pop with positive y counts as popping up; sideways pops keep the behind-cover
                // positioning.
                if(e.Direction.y > 0)
                {
                    currentBehindCoverCameraPositioning = PoppedUpPositioning;
                }

                if(PoppedOutCameraControllers.Count > 0)
                {
                    cameraEnabled = false;
                    PoppedOutCameraControllers.ForEach(behaviour => behaviour.enabled = true);
                }
            };

        Owner.OnStartingMovingBackIntoCover += (a, b) =>
            {
                if(PoppedOutCameraControllers.Count > 0)
                {
                    PoppedOutCameraControllers.ForEach(behaviour => behaviour.enabled = false);
                    cameraEnabled = true;
                }

                // Restores the mode's positioning and undoes any switch to PoppedUpPositioning
                // made when popping out.
                currentBehindCoverCameraPositioning = currentCoverMode == CoverMode.Full ? FullCameraPositioning : HalfCameraPositioning;
            };

        Owner.OnMovingToCover += (a, b) =>
            {
                OtherCameraControllers.ForEach(behaviour => behaviour.enabled = false);
                cameraEnabled = true;
                movingToCover = true;
            };
    }

    private void Update()
    {
        if (Owner != null && cameraEnabled)
        {
            Vector3 meanPoint;

            if(movingToCover)
            {
                currentBehindCoverCameraPositioning = MovingToCoverPositioning;
                // Behind the owner's facing by Distance; the height is collider height × (1 +
                // HeightMultiplier/10). Example: height 2, multiplier 5 gives 2 + 2×0.5 = 3 above
                // the owner's position.
                meanPoint = 
                    Owner.transform.position + 
                    Owner.transform.TransformDirection(Vector3.back) * currentBehindCoverCameraPositioning.Distance +
                    Vector3.up * (Owner.collider.bounds.size.y + Owner.collider.bounds.size.y * (currentBehindCoverCameraPositioning.HeightMultiplier/10));
            }
            else
            {
                // In cover, the offset points away from the cover surface and scales by the
                // collider's z size. Example: z size 0.5 and Distance 4 put the camera 2 units
                // out.
                meanPoint = Owner.transform.position - directionFromCover * (Owner.collider.bounds.size.z * currentBehindCoverCameraPositioning.Distance) + Vector3.up * (Owner.collider.bounds.size.y + Owner.collider.bounds.size.y * (currentBehindCoverCameraPositioning.HeightMultiplier / 10));
            }

            // The cross product with up gives a horizontal direction along the cover surface; it
            // is scaled by the owner's movement direction, so standing still adds no lookahead.
            var lookahead = Vector3.Cross(directionFromCover, Vector3.up) * (int)Owner.CurrentMovementDirection * CameraLookaheadWhenMoving;

            meanPoint += lookahead;

            // A fresh zero velocity each frame, so SmoothDamp carries no speed between frames and
            // only moves part of the way toward the target with a 0.1 s smooth time.
            Vector3 camVelocity1 = new Vector3();
            Camera.transform.position = Vector3.SmoothDamp(Camera.transform.position, meanPoint, ref camVelocity1, 0.1f);

            var ownerPosition = Owner.transform.position + currentBehindCoverCameraPositioning.LookOffset + lookahead;
            iTween.LookUpdate(Camera.gameObject, ownerPosition, 5);
        }
    }

    private void OnGUI()
    {
    }

    private void OnDrawGizmos()
    {
    }
}
