using UnityEngine;

public class JungleAmbientSound : MonoBehaviour {
	AudioSource m_as;
	// Use this for initialization
	void Start () 
	{
		m_as = gameObject.GetComponent<AudioSource>();
	}
	
	void Awake()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void LateUpdate()
	{
	}
}
