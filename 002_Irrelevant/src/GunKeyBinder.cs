/*
 * Inspector-editable pairing of a Gun with its activation key and a mode-switch flag.
 */
using System;
using UnityEngine;


[Serializable]
public class GunKeyBinder
{
    public Weapon gun;
    public KeyCode keyToActivate;
    public bool switchModesOnKey = false;
}
