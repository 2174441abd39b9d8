/*
 * Empty MonoBehaviour with no per-frame behaviour of its own.
 */
using UnityEngine;

public class CoverArrogantState : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
