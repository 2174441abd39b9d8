/*
 * When the first touch begins, sends OnClicked to the object whose collider the camera ray hits
 * within 100 units. Only touch 0 is checked.
 */
using UnityEngine;

public class TouchInputProvider : MonoBehaviour {
	public Camera m_camera;
	RaycastHit hit;
	// Update is called once per frame
	void Update ()
	{
		if(Input.touchCount == 0)
			return;

		Touch t = Input.GetTouch(0);

		if(t.phase == TouchPhase.Began)
		{
			Ray ray = m_camera.ScreenPointToRay(t.position);
			if( Physics.Raycast(ray,out hit, 100))
			{
				hit.collider.gameObject.SendMessage("OnClicked",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
