using System;
using Assets.CoverSystem.CoverSystem.Helper;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events;
using UnityEngine;

/// <summary>
/// The general cover movement controller.
/// </summary>
[AddComponentMenu("Cover System/Controllers/Movement Controller")]
public class CoverUserMovementController : BaseCoverUserController
{
    /// <summary>
    /// Specifies the default movement speed to use if one isn't defined by the user.
    /// </summary>
    private const float DefaultMovementSpeed = 0.5f;

    /// <summary>
    /// The speed at which the cover user should move sideways in cover.
    /// </summary>
    public float MovementSpeed;

    public float RotationTime;

    /// <summary>
    /// The name of the horizontal input axis. Defaults to horizontal.
    /// </summary>
    public string CoverMovementAxisName;

    private bool inputButtonErrorLogged;

    private CoverUserFiringPositionController firingPositionController;
    private bool movementControllerEnabled = true;

    /// <summary>
    /// Passes the speed and rotation settings to the CoverUser and turns sideways input off while
    /// popped out.
    /// </summary>
    public void Start()
    {
        // A speed of zero, or nearly zero, falls back to the default of 0.5. A negative value is
        // kept.
        Owner.MovementSpeed = Math.Abs(MovementSpeed) > float.Epsilon
                                  ? MovementSpeed
                                  : DefaultMovementSpeed;

        Owner.RotationTime = RotationTime;

        Owner.OnStartedToPopOutFromCover += (sender, args) =>
            {
                // Stays off until the CoverUser reports it is fully back in cover, not just
                // starting to move back.
                movementControllerEnabled = false;
            };

        Owner.OnFinishedMovingBackIntoCover += (sender, args) =>
            {
                movementControllerEnabled = true;
            };
    }

    public void Update()
    {
        if (Owner.InCover && movementControllerEnabled)
        {
            // Called every frame in cover, even with zero input.
            Owner.MoveSidewaysInCover(MovementAxisValue);
        }
    }

    private float MovementAxisValue
    {
        get
        {
            try
            {
                // A bad axis name makes Input throw, so the error is logged once and the
                // Horizontal axis is used.
                return Input.GetAxis(CoverMovementAxisName);
            }
            catch(Exception)
            {
                DebugHelper.LogErrorOnce(@"The Input button specified either hasn't been created or is spelt incorrectly. Defaulting to Horizontal axis.", ref inputButtonErrorLogged);
                return Input.GetAxis("Horizontal");
            }
        }
    }
}
