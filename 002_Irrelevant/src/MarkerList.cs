/*
 * Pairs a tracked transform with the marker clone that PickUpMarker created for it.
 */
using UnityEngine;

public class MarkerList
{
    [HideInInspector]
    public Transform Pick = null;
    [HideInInspector]
    public GameObject markClone = null;
}
