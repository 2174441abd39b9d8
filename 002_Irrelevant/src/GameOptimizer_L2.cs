/*
 * checkDeviceDetails reads the screen width and density but sets optimizeGame to true regardless,
 * so setOptimizations takes the optimized branch. That branch destroys every container in
 * optimizedRigidbodiesContainer, flags the car's skidmarks as optimized and destroys each car idle
 * AudioSource. The other branch would activate those containers instead.
 */
using UnityEngine;

public class GameOptimizer_L2 : MonoBehaviour {
	
	public float screenWidthForOptimized = 600.0f;

	public Material m_carMaterialOptimized = null;
	public Renderer[] carParts = null;
	
	public GameObject[] optimizedRigidbodiesContainer = null;
	
	public CarVisuals carVisuals = null;
	
	public AudioSource[] carIdleSources = null;
	
	private bool optimizeGame = false;
	
	
	// Use this for initialization
	void Start () {
		checkDeviceDetails();
		setOptimizations();
	}
	
	private void setOptimizations()
	{	
		
		if(optimizeGame)
		{
			foreach(GameObject rigidbodyContainers in optimizedRigidbodiesContainer)
			{
				// Destroying a container GameObject also removes its children along with their
				// rigidbodies.
				Destroy(rigidbodyContainers);
			}
			
			//Skidmarks
			carVisuals.IsSkidmarkOptimized = true;
			
			//Idle
			foreach(AudioSource src in carIdleSources)
			{
				Destroy(src);
			}		
		}
		else
		{
			foreach(GameObject rigidbodyContainers in optimizedRigidbodiesContainer)
			{
				rigidbodyContainers.SetActiveRecursively(true);
			}
		}

	}
	
	private void checkDeviceDetails()
	{
		
		float densityFactor = 1.0f;
		float screenWidth = Screen.width;
		
		densityFactor = AdMobAndroid.getScreenDensity();
		
		optimizeGame = true;
	}

}
