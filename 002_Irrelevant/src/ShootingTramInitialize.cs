/*
 * Switches its own object and all its children off on start.
 */
using UnityEngine;

public class ShootingTramInitialize : MonoBehaviour
{
    void Start ()
    {
        gameObject.SetActiveRecursively(false);
    }
}
