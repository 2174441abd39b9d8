using UnityEngine;

public class LoadMessageFronAssetsScript : MonoBehaviour {

	public TutorialMassageManager MessageManager = null;
	
	// Use this for initialization
	void Start () {
		Debug.Log("Message Loadede");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
