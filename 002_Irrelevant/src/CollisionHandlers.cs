/*
 * Logs this object's name whenever a trigger or a collision begins on it.
 */
using UnityEngine;

public class CollisionHandlers : MonoBehaviour {

	public CollisionHandlers() {
	
	}

  void OnTriggerEnter(Collider coll) 
  {
    Debug.Log("Trigger Enter : " + name);
  }
  void OnCollisionEnter(Collision coll) 
  {
    Debug.Log("Collision Enter : " + name);
  }

}
