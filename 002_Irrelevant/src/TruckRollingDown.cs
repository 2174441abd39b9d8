/*
 * Plays _Anim's animation once when a collider tagged "car" enters, and destroys its own object
 * when a "car" collider leaves.
 */
using UnityEngine;

public class TruckRollingDown : MonoBehaviour {
	public GameObject _Anim;
	void OnTriggerEnter(Collider a_collider)
	{
		if(a_collider.gameObject.tag == "car")
		{
			_Anim.animation.wrapMode = WrapMode.Once;
			_Anim.animation.Play();
			Debug.Log("_Anim.animation.Play ()");
		}
	}
	
	void OnTriggerExit(Collider a_collider)
	{
		if(a_collider.gameObject.tag == "car")
		{
			Destroy(this.gameObject);
		}
	}
}
