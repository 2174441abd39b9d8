/// <summary>
/// 
///  EffectsManager - Purpose: Take care of creation and destruction- flow of effects for the
///  scene.
///  
/// </summary>

using UnityEngine;

/// <summary>
/// Scene-wide effects hub; instance is whichever EffectsManager woke last, and null before any
/// Awake.
/// </summary>
public class EffectsManager : MonoBehaviour 
{
	//singleton instance
	private static EffectsManager m_effectsManager;
	public  static EffectsManager instance { get{return m_effectsManager;} }

	//max number of decals
	private int m_maxNumOfDecals;
	
	// bullet hit effects
	public GameObject bulletMarkPrefab = null;
	public BulletHitEffect bulletMarkSand;
	public BulletHitEffect bulletMarkMetal;
	public BulletHitEffect bulletMarkWood;
	
	//bloom script
	public MonoBehaviour m_bloom;
	
	// sound manager
	private HypeSoundManager soundManager;
	
	void  Awake()
	{
		m_effectsManager = this;
		handleBloomSetup();
	}

	void Start()
	{
		// Throws if the level manager is not a GameLevel, since the cast then yields null.
		soundManager = (GameManager.levelManager as GameLevel).soundManager;
	}
	
	//bloom setup
	void handleBloomSetup()
	{
		if (m_bloom!=null)
		{
			m_bloom.enabled = false;
			// The bloom component is removed outright, not just disabled, so it can never be
			// re-enabled later.
			Destroy(m_bloom);
		}
	}

	public void HandleBulletHit(BulletDamage  a_bulletHit)
	{
		RaycastHit hit = a_bulletHit.hit;
		// Surfaces are chosen by collider tag; any tag other than wood, sand or metal gets no
		// effect or sound.
		switch ( hit.collider.tag )
		{
			case "wood":
				// wood
				GenerateGraphics( bulletMarkWood , hit);
				break;
			case "sand":
				// sand
				GenerateGraphics( bulletMarkSand , hit);
				break;
			case "metal":
				// metal
				GenerateGraphics( bulletMarkMetal , hit);
				break;
		}
	}
	
	private void GenerateGraphics( BulletHitEffect bulletGraphics , RaycastHit hit )
	{
		if ( bulletGraphics == null )
		{
			return;
		}
		
		// Negative offset puts the particle 0.02 units behind the surface along the normal.
		float decalSurfaceOffset = - 0.02f;
		
		Vector3 normalRot = hit.normal;
		Vector3 normalOffset = hit.point + hit.normal * decalSurfaceOffset;
		
		if ( bulletGraphics.hitParticle != null )
		{
			Instantiate( bulletGraphics.hitParticle , normalOffset , Quaternion.FromToRotation(Vector3.up, normalRot) );
		}
		if ( bulletGraphics.hitMarkMaterial != null )
		{
			// check if we can attach bullet hit
			if ( bulletGraphics.hitMarkMaterial.Length < 1 )
			{
				return;
			}
			
			// make bullet hit effect do your bidding
			GameObject bulletHit = (GameObject) Instantiate( bulletMarkPrefab , hit.point , Quaternion.FromToRotation(- Vector3.right, -hit.normal) );
			
			// calculate scale
			float scale = Random.Range (0.1f,0.5f);
			// Random size 0.1 to 0.5 with double height, e.g. 0.3 gives (0.3, 0.6, 0.3).
			bulletHit.transform.localScale = new Vector3(scale,scale*2,scale);
			bulletHit.transform.Rotate (Vector3.right, Random.Range(0,360.0f));
			
			// setup numbers and material
			MeshRenderer mr = (MeshRenderer)bulletHit.GetComponent( typeof (MeshRenderer));
			mr.material = bulletGraphics.hitMarkMaterial[ Random.Range(0,bulletGraphics.hitMarkMaterial.Length)];
			
		}
		// hitSound must not be null here, unlike the other fields, or this throws.
		if ( bulletGraphics.hitSound.Length > 0 )
		{
			AudioSource.PlayClipAtPoint( bulletGraphics.hitSound[ Random.Range(0, bulletGraphics.hitSound.Length )] , hit.point , HypeSoundManager.SFX_VOLUME);
		}
	}
}
