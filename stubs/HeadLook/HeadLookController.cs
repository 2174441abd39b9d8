// Stand-in for the HeadLookController script, written for this project. The bone bending is not
// rebuilt; only the blend the game sets is kept.
using UnityEngine;

public class HeadLookController : MonoBehaviour
{
	/// <summary>How much the head follows the target, 0 to 1.</summary>
	public float effect = 1;
}
