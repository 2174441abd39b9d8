/*
 * Moves the owner into and out of firing positions. Start copies the pop tuning onto the owner and
 * subscribes to cover events. On entry, these cache the cover mode from a CoverDetector and allow
 * interaction; moving away blocks it. Sideways movement blocks firing, and stopping allows it
 * again. In Update, pressing the firing button pops sideways at the end of the movement range, or
 * pops up in half cover; releasing it moves back behind cover.
 */
using System;
using Assets.CoverSystem.CoverSystem.Helper;
using Assets.CoverSystem.CoverSystem.CoverUser.Detection;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.Implementations.Firing.Events;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces;
using UnityEngine;

[AddComponentMenu("Cover System/Controllers/Firing Position Controller")]
public class CoverUserFiringPositionController : BaseCoverUserController
{
    /// <summary>
    /// Direction of the last sideways move, passed to PopSideways so the pop goes toward the edge
    /// reached; it stays 0 until the first move.
    /// </summary>
    private int lastMovementDirection;

    public bool AdvancedPopDistanceMode;

    /// <summary>
    /// The button to use for making the controller move to a firing position.
    /// </summary>
    public string FiringPositionInputButton;

    public float GenericPopDistance = 1;
    public float LeftPopDistance = 1;
    public float PopSidewaysActionTime = 0.1f;
    public float PopUpActionTime = 0.1f;

    public float RightPopDistance = 1;

    public float ZMovementWhenPoppedSideways;
    /// <summary>
    /// Starts false and becomes true only when the owner stops moving in cover.
    /// </summary>
    private bool canFire;
    private bool canInteract;
    private CoverUserMovementController coverUserMovementController;
    private CoverMode currentCoverMode;
    private bool firingPositionErrorLogged;
    private bool leaveFiringPositionErrorLogged;
    private Vector3 raycastDirection;
    private CoverDetector coverDetector;

    public void Start()
    {
        coverDetector = new CoverDetector(Owner);

        // Copied once here, so later Inspector changes are not passed to the owner.
        Owner.PopSidewaysActionTime = PopSidewaysActionTime;
        Owner.PopUpActionTime = PopUpActionTime;

        Owner.GenericPopDistance = GenericPopDistance;
        Owner.LeftPopDistance = LeftPopDistance;
        Owner.RightPopDistance = RightPopDistance;

        Owner.ZMovementWhenPoppedSideways = ZMovementWhenPoppedSideways;

        Owner.OnEnteredCover += (sender, args) =>
        {
            canInteract = true;
            // The mode is detected once per entry and cached for Update's pop-up check.
            currentCoverMode = coverDetector.DetectCoverMode(args.CoverObject);
        };

        Owner.OnMovingAwayFromCover += (sender, args) => canInteract = false;
        Owner.OnStoppedMovingInCover += (sender, args) => canFire = true;
        Owner.OnStartedMovingInCover += (object sender, MovingInCoverEventArgs args) =>
        {
            lastMovementDirection = args.MovementDirection;
            canFire = false;
        };
    }

    public void Update()
    {
        // All three gates must be open; canInteract is set on entry and cleared on moving away.
        if (Owner.InCover && canInteract && canFire)
        {
            if (FiringPositionInputValue)
            {
                // At the range end the pop is sideways; mid-range, only half cover pops up, and
                // full cover does nothing.
                if (Owner.AtEndOfCoverMovementRange)
                {
                    Owner.PopSideways(lastMovementDirection);
                }
                else if (currentCoverMode == CoverMode.Half)
                {
                    Owner.PopUp();
                }
            }

            // Checked separately from the press, on button release.
            if (LeaveFiringPositionInputValue)
            {
                Owner.MoveBackBehindCover();
            }
        }
    }

    private bool FiringPositionInputValue
    {
        get
        {
            try
            {
                // GetButtonDown throws for an undefined name; the catch falls back to the right
                // mouse button (index 1).
                return Input.GetButtonDown(FiringPositionInputButton);
            }
            catch (Exception)
            {
                DebugHelper.LogErrorOnce("There is a problem with the firing position input button. Defaulting to the right mouse button.", ref firingPositionErrorLogged);
                return Input.GetMouseButtonDown(1);
            }
        }
    }

    public bool LeaveFiringPositionInputValue
    {
        get
        {
            try
            {
                // Release of the same button, with its own log flag so each fallback error appears
                // once.
                return Input.GetButtonUp(FiringPositionInputButton);
            }
            catch (Exception)
            {
                DebugHelper.LogErrorOnce("There is a problem with the firing position input button. Defaulting to the right mouse button.", ref leaveFiringPositionErrorLogged);
                return Input.GetMouseButtonUp(1);
            }
        }
    }
}
