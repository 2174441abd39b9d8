using UnityEngine;

/// <summary>
/// Removes this component on the first trigger entry, so it fires once.
/// </summary>
public class CoverDialogues : MonoBehaviour {
    bool Triggered = false;
    public TutorialMassageManager tutMan;
    void OnTriggerEnter( Collider a_collider )
    {
        Destroy(this);
    }

    // Use this for initialization
    void Start () {
}
	
	// Update is called once per frame
	void Update () {
	}
}
