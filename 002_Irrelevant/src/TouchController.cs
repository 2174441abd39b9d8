/*
 * Reports whether the pointer is over a collider with a given tag by casting a ray from the main
 * camera through the mouse position, up to 100 units. On a match it plays that collider's Click
 * animation from the start.
 */
using UnityEngine;
using System.Collections;

public class TouchController : MonoBehaviour {
	
	private static Vector3 input;
	
	public bool GetTouch(string _tag)
	{		
		bool _isTouch = false;		
		input =  Input.mousePosition;
		
        Ray ray = Camera.main.ScreenPointToRay(input);
        RaycastHit hitObj;
		
        if(Physics.Raycast(ray,out hitObj,100.0f))
        {						
			
			if(hitObj.collider.tag == _tag)
			{
				_isTouch = true;
				GameObject _temp = hitObj.collider.gameObject;
					
				if(_temp.animation != null)
				{
					StartCoroutine(PlayRewind(_temp));
				}					
					
			}
				
		}
		else
		{
			input = Vector3.zero;
		}	
		
		return _isTouch;
		
    }
	IEnumerator PlayRewind(GameObject button)
	{
		if(button.animation != null)
		{
			AnimationState buttonAnim = button.animation["Click"];
			
			if(buttonAnim == null)
				yield break;			
			
			
			buttonAnim.enabled = true;
			buttonAnim.weight = 1;
			buttonAnim.time = 0;
			buttonAnim.speed = 1;				
			
			yield return new WaitForSeconds(.8f);			
			
			// After 0.8 s the clip is set back to time 0 with speed 0, which leaves the button
			// frozen on its first frame.
			buttonAnim.enabled = true;
			buttonAnim.weight = 1;
			buttonAnim.time = 0;
			buttonAnim.speed = 0;
		}
	}
}
