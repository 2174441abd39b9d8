/*
 * Hides the player's renderer while a dummy plays its animation, moves the cell bars and door onto
 * the newLayer layer, and plays its audio after soundDelay seconds. When the dummy's animation
 * stops, Update puts the player at the dummy's pose, shows the player again, deactivates this
 * object and ends currentSequence.
 */
using UnityEngine;
using System.Collections;

public class DonCellBreakEventScript : MonoBehaviour {

    public GameSequence currentSequence;
    public GameObject dummyPlayer;
	public GameObject player;

	public Renderer playerRenderer;
	public Renderer playerWeapon;

	public float gateCloseTime = 0.0f;
	public float soundDelay = 0.0f;
	
	private float currentTime = 0.0f;

	public GameObject donCellGrills;
	public GameObject donCellDoor;
	public LayerMask newLayer;
		
	// Use this for initialization
	void Start () {
		DeactivatePlayer();
		currentTime = 0.0f;

		// Moves the cell bars and door onto the layer picked in newLayer for this event.
		int layer = (int)Mathf.Log(newLayer.value, 2);
		// With one layer picked, the mask is a single bit, so a mask value of 256 gives Log2 = 8.
		donCellGrills.layer = layer;
		donCellDoor.layer = layer;
		
		StartCoroutine(PlayAudioAfterDelay());
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!dummyPlayer.animation.isPlaying)
			EndController();
	}
	
	private void UpdatePlayer()
	{
		// The player is placed 0.01 units above the dummy's position.
		player.transform.position = new Vector3(dummyPlayer.transform.position.x,dummyPlayer.transform.position.y +0.01f,dummyPlayer.transform.position.z);
		player.transform.rotation = dummyPlayer.transform.rotation;
	}
	
	private void DeactivatePlayer()
	{
		playerRenderer.enabled = false;
	}

	private void ActivatePlayer()
	{
		UpdatePlayer();
		playerRenderer.enabled = true;
	}

    private void EndController()
    {
        ActivatePlayer();
        // Deactivating this object stops further Update calls, so EndController runs only once.
        gameObject.SetActiveRecursively(false);
        currentSequence.TriggerSequenceEnd(true);
    }


	IEnumerator PlayAudioAfterDelay()
	{
		yield return new WaitForSeconds(soundDelay);
		audio.Play();
	}

}
