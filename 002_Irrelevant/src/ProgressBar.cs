using UnityEngine;

/// <summary>
/// Sets progressBar's x scale between scaleValues.x and scaleValues.y from currentProgress, and
/// keeps the y and z read in Awake.
/// </summary>
public class ProgressBar : MonoBehaviour {
	public Vector2 scaleValues;
	public float currentProgress;
	public Transform progressBar;
	
	private Vector3 currentScale;
	
	void Awake()
	{
		currentScale = progressBar.localScale;	
	}

	// Update is called once per frame
	void Update () {
		// Lerp clamps progress to 0..1: with 0.5 and values 0 and 2 the scale is 1.
		currentScale.x = Mathf.Lerp(scaleValues.x, scaleValues.y, currentProgress);
		progressBar.localScale = currentScale;
	}
}
