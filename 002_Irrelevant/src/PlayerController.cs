/*
 * Base for player components that hand each frame to a swappable PlayerProvider, running its
 * input, movement and animation steps in that order. RequestChangeProvider refuses while locked.
 * Otherwise it starts a coroutine that deinitializes the old provider, destroys it if this
 * controller added it, then assigns and initializes the new one.
 */
using UnityEngine;
using System.Collections;

public abstract class PlayerController : MonoBehaviour {

	private PlayerProvider m_currentProvider;
	private bool m_providerLocked;
	public CameraController m_camController;
	public bool m_startWithDefaultProvider = true;
 	
	public PlayerProvider CurrentProvider{
		get{ return m_currentProvider; }
	}
	
	public bool ProviderLocked{
		get{ return m_providerLocked; }
	}
	
	/// <summary>
	/// Requires a provider to have been set through a change request before the first frame.
	/// </summary>
	public virtual void Update(){
		m_currentProvider.OnInputUpdate();
		m_currentProvider.OnMovementUpdate();
		m_currentProvider.OnAnimationUpdate();
	}
	
	public bool RequestChangeProvider(PlayerProvider a_playerProvider){
		if(m_providerLocked){
			return false;
		}
		StartCoroutine(ChangeProvider(a_playerProvider));
		return true;
	}
	
	public bool RequestChangeProvider(System.Type a_playerProviderClass){
		if(m_providerLocked){
			return false;
		}
		
		// Adds the provider as a component by type name; m_isInstanced marks it for destruction
		// when it is later replaced.
		PlayerProvider playerProvider = (PlayerProvider)gameObject.AddComponent(a_playerProviderClass.Name);
		playerProvider.m_isInstanced = true;
		StartCoroutine(ChangeProvider(playerProvider));
		return true;
	}

	
	private void InitializeProvider(PlayerProvider a_playerProvider){
		TELSALIA.Utilities.NullAssert(a_playerProvider,"Provider argument is null!");
		a_playerProvider.Initialize(this, m_camController);
	}
	
	private void DeInitializeProvider(PlayerProvider a_playerProvider){
		TELSALIA.Utilities.NullAssert(a_playerProvider,"Provider argument is null!");
		
		a_playerProvider.DeInitialize();
		if(a_playerProvider.m_isInstanced){
			Destroy(a_playerProvider);
		}
	}
	
	private IEnumerator ChangeProvider(PlayerProvider a_playerProvider) {
		
		TELSALIA.Utilities.NullAssert(a_playerProvider,"Supplied provider is unspecified");
		
		if(m_currentProvider != null){
			DeInitializeProvider(m_currentProvider);
		}
		//now assign and initialize the new provider
		m_currentProvider = a_playerProvider;
		InitializeProvider(a_playerProvider);
		// StartCoroutine runs up to this first yield at once, so the swap is complete before
		// RequestChangeProvider returns.
		yield return null;
	}
}
