/*
 * Draws a pulsing, scrolling laser line between two points. While anything on collidableLayers
 * blocks the line, it either raises every alarm each frame or, when message is "Vault", plays a
 * sound and calls the level manager's HandleOnIsCaught once.
 */
using UnityEngine;
using System.Collections;

public class LaserBeamScript : MonoBehaviour {
	
	public GameObject endPoint;
	public GameObject startPoint;
	
	public float scrollSpeed = 0.5f;
	public float pulseSpeed = 1.5f;
	public float noiseSize = 1.0f;
	
	public float maxWidth = 0.5f;
	public float minWidth = 0.2f;
	
	public LayerMask collidableLayers = -1;

	public string message = "AutoTurret1";

	public GameObject audioSource;

	private LineRenderer lRenderer;
	
	private float aniTime;
	
	private float aniDir = 1.0f;
	private int count;
	private RaycastHit hitInfo;
	private Transform tr;

	private bool levelEndCalled = false;

	// Use this for initialization
	void Start () {
		this.tr = this.transform;
		this.lRenderer = this.gameObject.GetComponent<LineRenderer>();
		this.aniTime = 0.0f;
		levelEndCalled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		float x = renderer.material.mainTextureOffset.x;
		float y = renderer.material.mainTextureOffset.y;
		
		x +=  (Time.deltaTime * this.aniDir * this.scrollSpeed);
		renderer.material.SetTextureOffset ("_NoiseTex", new Vector2(-Time.time * this.aniDir * this.scrollSpeed, 0 )); 
		
		// Width ping-pongs between 0 and 1, is floored at minWidth and is scaled by maxWidth. At
		// time 1 with pulseSpeed 1.5, PingPong gives 0.5, so the width is 0.25; near 0 it holds at
		// 0.2 × 0.5 = 0.1.
		float width = Mathf.PingPong(Time.time * this.pulseSpeed, 1.0f);
		width = Mathf.Max(this.minWidth, width) * this.maxWidth;
		this.lRenderer.SetWidth(width, width);
		
		this.lRenderer.SetPosition(0, this.startPoint.transform.position);
		this.lRenderer.SetPosition(1, this.endPoint.transform.position);
		
		if(Physics.Linecast(this.startPoint.transform.position, endPoint.transform.position, this.collidableLayers)){

			if(this.message=="Vault")
			{
				if(!audioSource.audio.isPlaying)
					audioSource.audio.Play();
				// levelEndCalled keeps HandleOnIsCaught to one call while the line stays blocked
				// across frames. The cast needs GameManager.levelManager to be a LevelManager_6_6,
				// or the call fails on null.
				if(!levelEndCalled)
				{
					levelEndCalled = true;

					(GameManager.levelManager as LevelManager_6_6).HandleOnIsCaught();}
			}else{
				// Outside the Vault case, RaiseAlarm goes to every alarm on every frame the line
				// is blocked.
				GameObject[] keys = GameObject.FindGameObjectsWithTag("AlarmSystem");
				
				if(keys.Length >0){
					for (int i = 0; i < keys.Length; i++)
					{
						if(keys[i]!=null){
							keys[i].SendMessage("RaiseAlarm",this.gameObject.transform.position, SendMessageOptions.DontRequireReceiver);
						}
					}
					
				}
			}
		}
		
	}
	
	IEnumerator ChoseNewAnimationTargetCoroutine () {
		while (true) {        		
			// Blends minWidth 80/20 toward a random value between 0.1 and 1, then waits between 0
			// and 2 seconds, since the 1 and -1 cancel.
			this.minWidth = this.minWidth * 0.8f + Random.Range(0.1f, 1.0f) * 0.2f;
			yield return new WaitForSeconds(1.0f + Random.value * 2.0f - 1.0f);
		}
	}
	
	
}
