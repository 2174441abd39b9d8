using UnityEngine;

/// <summary>
/// Unlocks of the game; the unlocked level itself is kept by SaveManager.
/// </summary>
public class UnlocksManager : MonoBehaviour
{
}
