/*
 * When a collider leaves, turns off the AutoRPG's target object, resets its target, then
 * deactivates the AutoRPG's whole hierarchy.
 */
using UnityEngine;

public class TramDerailingTrigger : MonoBehaviour
{
    public AutoRPG autorpg;
    void OnTriggerExit(Collider collision)
    {
        autorpg.m_target.gameObject.active = false;
        autorpg.ResetTarget();
        autorpg.gameObject.SetActiveRecursively(false);

    }

} 
