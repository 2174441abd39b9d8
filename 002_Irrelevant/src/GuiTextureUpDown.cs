/*
 * Empty behaviour: Start and Update have no body, so it does nothing.
 */
using UnityEngine;

public class GuiTextureUpDown : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
