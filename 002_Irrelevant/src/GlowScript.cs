using UnityEngine;

public class GlowScript : MonoBehaviour 
{
    public Camera cam;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (cam)
        {
            Matrix4x4 mat = cam.cameraToWorldMatrix;
            renderer.sharedMaterial.SetMatrix("ViewIXf", mat.inverse);
        }
    }
}
