/*
 * Turns each listed tree toward the camera every frame, but only around the vertical axis, and
 * then adds Rotations. Awake sets Rotations to 90 degrees about Y.
 */
using UnityEngine;

public class TreeLookAt : MonoBehaviour {
	
	public Camera cameraToLookAt;
	public Vector3 Rotations;
	public Transform[] trees;
	
	void Awake()
	{
		Rotations = new Vector3(0,90,0);	
	}


	void Update () 
	{
	 AllTreeRotation ();
	}
	
	void AllTreeRotation (){
		for(int i=0;i <trees.Length ; i++)
		{
		// Trees without a renderer are left as they are.
		if (trees[i].renderer != null)
		{	
		Vector3 ToCam = cameraToLookAt.transform.position - trees[i].transform.position;
		// Only the height difference remains, so the look target is the camera's x and z at the
		// tree's own height, which keeps the tree upright.
		ToCam.x = ToCam.z = 0;
		trees[i].transform.LookAt(cameraToLookAt.transform.position - ToCam);
		trees[i].transform.Rotate(Rotations);
		}
		}
	}
	
}
