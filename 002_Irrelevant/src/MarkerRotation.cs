using UnityEngine;

/// <summary>
/// Keeps the marker at a fixed world orientation every frame, whatever its parent does.
/// </summary>
public class MarkerRotation : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        Quaternion LookVector = Quaternion.LookRotation(Vector3.forward, Vector3.up);
        transform.rotation = LookVector;

    }

}
