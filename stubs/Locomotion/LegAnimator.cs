// Stand-in for the locomotion library's LegAnimator, written for this project. The leg IK is not
// rebuilt; only the switch the game turns on and off is kept.
using UnityEngine;

public class LegAnimator : MonoBehaviour
{
	public bool isEnabled = true;
}
