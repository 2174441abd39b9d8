/*
 * In Awake, swaps the renderer's material for newMaterial when changeMaterial is set and the
 * screen is under 600 pixels wide.
 */
using UnityEngine;

public class ChangePlayerMaterialScript : MonoBehaviour {
	
	public bool changeMaterial = false;
	public Renderer mainRenderer = null;	
	public Material newMaterial = null;

	// Use this for initialization
	void Awake () {
		if(Screen.width < 600 && changeMaterial) 
		{
			mainRenderer.material = newMaterial;	 	
		}		
	}
}
