/*
 * Handles entering and leaving cover from player input. Start copies the hidden tuning values onto
 * the owner and hooks events that disable ControlComponents while moving to or entering cover and
 * re-enable them on exit. Each frame, Update first places or removes the entry-highlight object.
 * It then toggles cover on the entry button, and tries a direct cover entry on the rapid-entry
 * button while the owner is out of cover.
 */
using System;
using System.Collections.Generic;
using Assets.CoverSystem.CoverSystem.Helper;
using UnityEngine;

[AddComponentMenu("Cover System/Controllers/Entering Controller")]
public class CoverUserEnteringController : BaseCoverUserController
{
    /// <summary>
    /// Optional; when null, no entry marker is shown.
    /// </summary>
    [HideInInspector] public GameObject CoverEntryHighlightingObjectPrefab;

    [HideInInspector] public string EntryButtonName;

    /// <summary>
    /// These are copied to the owner once in Start, so changes after Start are not passed on.
    /// </summary>
    [HideInInspector] public float ExitDistance = 1.5f;
    [HideInInspector] public float ExitRotationTime = 0.5f;
    [HideInInspector] public float MoveToDistance = 10f;
    [HideInInspector] public float MoveToSpeed = 5f;
    [HideInInspector] public string RapidEntryButtonName;

    /// <summary>
    /// Every listed behaviour is toggled by the cover events, so the list must not be null when
    /// they fire.
    /// </summary>
    public List<MonoBehaviour> ControlComponents;
    private GameObject highlightGameObjectInstance;
    private CoverObject oldCoverObject;

    /// <summary>
    /// Passed by ref so each fallback error is logged only once.
    /// </summary>
    private bool entryInputErrorLogged;
    private bool rapidEntryInputErrorLogged;

    public void Start()
    {
        Owner.OnMovingToCover += (object sender, Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs.OnMovingToCoverArgs args) => EnableControlComponents(false);
        Owner.OnEnteringCover += (object sender, Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs.CoverEntryEventArgs args) => EnableControlComponents(false);
        Owner.OnExitedCover += (object sender, EventArgs args) => EnableControlComponents(true);

        Owner.MoveToSpeed = MoveToSpeed;
        Owner.MoveToDistance = MoveToDistance;
        Owner.ExitDistance = ExitDistance;
        Owner.ExitRotationTime = ExitRotationTime;
    }

    private bool EntryInput
    {
        get
        {
            try
            {
                // Input.GetButtonDown throws for an undefined button name; the catch then falls
                // back to the Space key.
                return Input.GetButtonDown(EntryButtonName);
            }
            catch (Exception)
            {
                DebugHelper.LogErrorOnce("The input button for cover entry has not been set up. Defaulting to spacebar.", ref entryInputErrorLogged);
                return Input.GetKeyDown(KeyCode.Space);
            }
        }
    }

    private bool RapidCoverEntryInput
    {
        get
        {
            try
            {
                // Same fallback pattern as entry input, using the F key and its own log flag.
                return Input.GetButtonDown(RapidEntryButtonName);
            }
            catch (Exception)
            {
                DebugHelper.LogErrorOnce("The input button for cover entry has not been set up. Defaulting to F.", ref rapidEntryInputErrorLogged);
                return Input.GetKeyDown(KeyCode.F);
            }
        }
    }

    public void Update()
    {
        ShowCoverEntryObject();

        if (EntryInput)
        {
            ToggleCoverState();
        }

        // Checked after the toggle and only while out of cover, so it never exits cover.
        if (RapidCoverEntryInput && !Owner.InCover)
        {
            Owner.EnterCover();
        }
    }

    private void ShowCoverEntryObject()
    {
        if (!Owner.InCover)
        {
            if (Owner.CanEnterCoverInFront)
            {
                // Created lazily once, then moved to the estimated entry point every frame while
                // cover ahead can be entered.
                if (highlightGameObjectInstance == null && CoverEntryHighlightingObjectPrefab != null)
                {
                    highlightGameObjectInstance = Instantiate(CoverEntryHighlightingObjectPrefab) as GameObject;
                }

                if (highlightGameObjectInstance != null)
                {
                    highlightGameObjectInstance.transform.position = Owner.EstimatedCoverEntryPoint;
                }
            }
            else if (highlightGameObjectInstance != null)
            {
                // Unity treats a destroyed object as null, so a new instance is created the next
                // time cover becomes enterable.
                Destroy(highlightGameObjectInstance);
            }
        }
        else if (highlightGameObjectInstance != null)
        {
            Destroy(highlightGameObjectInstance);
        }
    }

    private void ToggleCoverState()
    {
        if (Owner.InCover)
        {
            Owner.ExitCover();
        }
        else
        {
            Owner.EnterCoverInFront();
        }
    }

    private void EnableControlComponents(bool componentEnabled)
    {
        foreach (var component in ControlComponents)
        {

            component.enabled = componentEnabled;
        }
    }
}
