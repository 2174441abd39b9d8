/*
 * When the first touch begins, sends OnClicked to the object hit within 100 units by the camera
 * ray. Only colliders on layers in m_mask can be hit.
 */
using UnityEngine;

public class TouchInputProviderMask : MonoBehaviour {
	public Camera m_camera;
	public LayerMask m_mask;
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
			if( Physics.Raycast(ray,out hit, 100, m_mask))
			{
				hit.collider.gameObject.SendMessage("OnClicked",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
