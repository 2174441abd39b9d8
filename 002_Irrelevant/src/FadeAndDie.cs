using UnityEngine;


public class FadeAndDie : MonoBehaviour {
	
	// Public members
	public float m_fadeDelay = 4f;
	public float m_fadeTime = 2f;
	
	// Private members
	float m_currentFadeTime = 0f;
	Material m_ragdollMaterial;
	
	// Use this for initialization
	void Start () {
		
		// Caching material
		m_ragdollMaterial = GetComponentInChildren<Renderer>().material;
		
		// The alpha is remaining/total: with 2 s of fade, after 0.5 s it is 1.5/2 = 0.75.
		m_currentFadeTime = m_fadeTime;
	}
	
	// Update is called once per frame
	void Update () {
		
		float dt = Time.deltaTime;
		
		m_fadeDelay -= dt;
		
		// The delay keeps counting down below zero, so the fade runs on every later frame until
		// the object is destroyed.
		if( m_fadeDelay <= 0f ) {
			
			// Fade out
			Color col = m_ragdollMaterial.color;
			
			m_currentFadeTime -= dt;
			col.a = m_currentFadeTime/m_fadeTime;
			
			m_ragdollMaterial.color = col;
			
			
			// Destroy when fade ends
			if( m_currentFadeTime <= 0f  ) {
				Destroy(gameObject);
			}
		}
	}
}
