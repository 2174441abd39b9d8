/*
 * An empty handler for Unity's became-visible message, so nothing happens when the object turns
 * visible.
 */
using UnityEngine;

public class VisibleScript : MonoBehaviour
{
	void OnBecameVisible()
	{
	
	}
}
