/*
 * After delay seconds, gives vaultDoor a Rigidbody and shows the explosion. It then pushes the
 * door with a random sideways force, a small upward force and a strong negative-z force, and
 * destroys this object.
 */
using UnityEngine;
using System.Collections;

public class BlastVaultDoorScript : MonoBehaviour {
	public GameObject vaultDoor;
	public GameObject explosion;
	
	public float delay;
	
	// Use this for initialization
	void Start () {
	    StartCoroutine(Delay());
	}
	
    IEnumerator Delay() {
        yield return new WaitForSeconds(delay);
		vaultDoor.AddComponent<Rigidbody>();
		explosion.SetActiveRecursively(true);
	    vaultDoor.gameObject.rigidbody.AddForce(Random.Range(-40.0f, 40.0f),40.0f,-Random.Range(300.0f, 400.0f));
		Destroy(this.gameObject);
    }
}
