/*
 * Shows one texture per status step: each frame fileStatus is clamped to clampValue's range and
 * picks its texture.
 */
using UnityEngine;

public class DownloadStatus : MonoBehaviour 
{
	public Texture[] statusTextures;
	public Renderer statusRenderer;
	public Vector2 clampValue = new Vector2(1,18);
	
	public int fileStatus;
	
	void Update()
	{
		// Clamp off the stuff
		fileStatus = Mathf.Clamp(fileStatus, (int)clampValue.x, (int)clampValue.y);
		
		// The status is one-based, so the default range 1..18 reads indices 0..17.
		statusRenderer.material.mainTexture = statusTextures[fileStatus-1];
	}
}
