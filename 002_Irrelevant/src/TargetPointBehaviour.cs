using UnityEngine;

/// <summary>
/// Marks the "TargetPoint" child of a character: the point AIs look and shoot from and at.
/// </summary>
public class TargetPointBehaviour : MonoBehaviour
{
}
