/*
 * Drives the game camera through one swappable CameraProvider at a time. Update and LateUpdate
 * forward each frame to the current provider, if any. RequestChangeProvider swaps providers in a
 * coroutine that deinitializes the old provider before initializing the new one. Providers created
 * from a type are marked instanced, so they are destroyed when swapped out. Awake copies the
 * assigned camera into a static field that other components read.
 */
using UnityEngine;
using System.Collections;
using TELSALIA;
public class CameraController : MonoBehaviour {
	
		
		// Public
		public PlayerController m_player = null;
		
		// Private
		private CameraProvider m_currentProvider = null;
		/// <summary>
		/// While true, both RequestChangeProvider overloads return false and the current provider
		/// stays in place.
		/// </summary>
		private bool m_providerLocked = false;
	
		/// <summary>
		/// Set from m_gameCamera in Awake; DamagePointer and DamagePointerManager read the camera
		/// transform through this field.
		/// </summary>
		public  static Camera gameCamera = null; 
		public Camera m_gameCamera;
		
		public CameraProvider CurrentProvider {
			get { return m_currentProvider; }
		}
		
		
		public bool ProviderLocked
		{
			get { return m_providerLocked; }	
		}
		
	// Use this for initialization
	void Awake () {
		Utilities.NullAssertBreak(m_player,"Reference to Player controller not set!");
		gameCamera = this.m_gameCamera;
		
	}
	
	void Update() {
		if (m_currentProvider != null) 
		{
			m_currentProvider.OnCameraUpdate();
		}
	}
	
	void LateUpdate() {
	
		if (m_currentProvider != null) 
		{
			m_currentProvider.OnCameraLateUpdate();	
		}
	}
	
	public bool RequestChangeProvider(CameraProvider a_cameraProvider)
	{
		if (m_providerLocked)
		{
			return false;	
		}
		
		StartCoroutine(ChangeProvider(a_cameraProvider));
		
		return true;
	}
	
	public bool RequestChangeProvider(System.Type a_cameraProviderClass)
	{
		if (m_providerLocked)
		{
			return false;	
		}
		
		// The component is added by the type's class name. Setting m_isInstanced makes
		// DeInitializeProvider destroy it when it is replaced.
		CameraProvider newProvider = gameObject.AddComponent(a_cameraProviderClass.Name) as CameraProvider;
		newProvider.m_isInstanced = true;
		
		StartCoroutine(ChangeProvider(newProvider));
		
		return true;
	}
	
	void InitializeProvider(CameraProvider a_cameraProvider)
	{
		Utilities.NullAssert(a_cameraProvider,"Provider argument is null!");
		
		a_cameraProvider.Initialize(this,m_player);
	}
	
	void DeInitializeProvider(CameraProvider a_cameraProvider)
	{
		Utilities.NullAssert(a_cameraProvider,"Provider argument is null!");
		a_cameraProvider.DeInitialize();
		if (a_cameraProvider.m_isInstanced)
		{
			// Also destroy object
			Destroy(a_cameraProvider);
		}
	}
	
	IEnumerator ChangeProvider(CameraProvider a_cameraProvider)
	{
		Utilities.NullAssert(a_cameraProvider,"Supplied provider is unspecified");
		
		// Deinit previous provider
		if (m_currentProvider != null)
		{
			DeInitializeProvider(m_currentProvider);
		}
		
		// init new provider
		m_currentProvider = a_cameraProvider;
		InitializeProvider(a_cameraProvider);
		
		yield return null; // Ensures transition over a frame. Initialization methods can only be called on the next update.
	}
}
