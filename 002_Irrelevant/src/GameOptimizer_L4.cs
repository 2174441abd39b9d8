/*
 * At Awake, checkDeviceDetails sets optimizeGame to true, so optimize destroys the rigidbody
 * container and the listed objects and enables skidmark optimization on carVisuals. The other
 * branch would instead activate the container.
 */
using UnityEngine;

public class GameOptimizer_L4 : MonoBehaviour {
	private bool optimizeGame;
	
	public GameObject optimizedRigidbodiesContainer;
	
	public CarVisuals carVisuals;
	
	public float screenWidthForOptimized = 600; // in pixel
	
	public GameObject[] unnecessaryObjects;
	
	void Awake () {
		checkDeviceDetails();
		
		optimize();
		

	}
	
	void optimize(){
		if(optimizeGame){
			// optimization code here.........
			Destroy(optimizedRigidbodiesContainer);
			carVisuals.IsSkidmarkOptimized = true;
			foreach (GameObject obj in unnecessaryObjects){
				Destroy(obj);
			}
		}
		else{
			optimizedRigidbodiesContainer.SetActiveRecursively(true);
		}
	}
	void checkDeviceDetails() {
		float screenDiagonal = 1.0f;
		
		optimizeGame = true;
		
	}
	
}
