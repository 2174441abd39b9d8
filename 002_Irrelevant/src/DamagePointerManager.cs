/*
 * Keeps up to m_maxPointers damage-direction arrows in a fixed array and draws them rotated around
 * the screen centre. Show wraps a bullet's origin in an entry, and AddPointer puts it in the first
 * free slot; if every slot is full, it replaces the entry with the least time left. Update ages
 * each entry, recomputes its heading against the camera's flattened forward, and nulls out expired
 * slots. DrawGUI, subscribed in Start, draws each live entry with alpha fading by its remaining
 * time. Start allocates the array, so Show needs it to have run first.
 */
using UnityEngine;

public class DamagePointerManager : MonoBehaviour {
	
	public Texture2D damagePointer = null;
	public float m_timeToLive = 4.0f;
	public int m_maxPointers = 4;	// maximum pointer supported.

	
	DamagePointers[] m_pointers = null; // pointer data array.
	
	//Cached varibales
	private float screenWidthHalf;
	private float screenHeightHalf;
	private Vector2 pivotPoint;
	private Transform locationTransform;
	private Vector3 locationPosition;
	private Vector3 locationForward;
	private Rect textureRect;
	private GUIManager m_guiManager;
	private float deltaTime;
	
	//Create pointer data class
	private class DamagePointers
	{
		public Vector3	m_origin		;
		public float 	m_timeToLive	;
		public float 	m_angle			;
		
		public DamagePointers (BulletDamage a_bullet, float a_timeToLive)
		{
			// Only the origin point is stored, so the arrow keeps pointing at that fixed world
			// position.
			m_origin = a_bullet.ray.origin;
			m_timeToLive = a_timeToLive;
			m_angle = 0.0f;
		}
	}
	
	// Use this for initialization
	void Start () {
		
		locationTransform = CameraController.gameCamera.transform;
		
		m_guiManager = GameManager.guiManager;
		
		screenWidthHalf = Screen.width/2.0f;
		screenHeightHalf = Screen.height/2.0f;
		
		textureRect = new Rect(screenWidthHalf-damagePointer.width/2.0f,screenHeightHalf-damagePointer.height/2.0f,damagePointer.width,damagePointer.height);
		
		pivotPoint = new Vector2(screenWidthHalf,screenHeightHalf);
		
		m_pointers = new DamagePointers[m_maxPointers];
		
		m_guiManager.DrawGUI += DrawGUI;
	}
	
	public void Show(BulletDamage a_bullet)
	{	
		DamagePointers newPointer = new DamagePointers(a_bullet,m_timeToLive);
		
		AddPointer(newPointer);
	}

	// Update is called once per frame
	void Update () 
	{	
		deltaTime = Time.deltaTime;
		locationPosition = locationTransform.position;
		locationForward = locationTransform.forward;
		
		for (int i=0; i < m_maxPointers; i++)
		{
			DamagePointers pointer = m_pointers[i];
			
			if (pointer != null)
			{
				
				pointer.m_timeToLive -= deltaTime;
				
				if (pointer.m_timeToLive > 0.0f)
				{
					Vector3 bulletVector = Vector3.Exclude(Vector3.up,pointer.m_origin - locationPosition);
					Vector3 cameraVector = Vector3.Exclude(Vector3.up,locationForward);
					
					float angle = Vector3.Angle(cameraVector,bulletVector);
					
					Vector3 crossResult = Vector3.Cross(cameraVector,bulletVector).normalized;
					
					// The unsigned 0 to 180 angle is mirrored to 360 minus itself unless the
					// normalized cross product is exactly up, which tells the two sides apart.
					if (crossResult != Vector3.up)
					{
						angle = 360 - angle;	
					}
					
					pointer.m_angle = angle;
				}
				else
				{
					m_pointers[i] = null; // Lose the reference so system can get it again
				}
			}
		}
	}
	
	
	void DrawGUI (Event evt)
	{
		Color guiColor = GUI.color;
		
		for (int i=0; i < m_maxPointers; i++)
		{
			DamagePointers pointer = m_pointers[i];
			
			if (pointer != null)
			{
			
				Matrix4x4 guiMatrix = GUI.matrix;	// save previous matrix
				
				Color tmpColor = guiColor;
				// Remaining over full time gives the fade, for example 1 s left of 4 gives alpha
				// 0.25.
				tmpColor.a = pointer.m_timeToLive / m_timeToLive;
				
				GUI.color = tmpColor;
				
				
				GUIUtility.RotateAroundPivot(pointer.m_angle,pivotPoint);
				GUI.DrawTexture(textureRect,damagePointer);
				
				GUI.matrix = guiMatrix;	// restore previous matrix
				GUI.color = guiColor; // restore original color;
				
			}
		}
	}
	
	void AddPointer(DamagePointers a_pointer)
	{
		// Starting tmpTime at the full time to live lets any live entry qualify. Because the test
		// is "<=", a later slot wins a tie. For example, with slots at 3.0, 1.2, 2.5 and 1.2 s
		// left, slot 3 is overwritten.
		int ocount = 0;	// overwrite pointer FIFO style
		float tmpTime = m_timeToLive;
		
		for (int i=0; i < m_maxPointers; i++)
		{
			if (m_pointers[i] == null)
			{
				ocount = i;
				break;
			}
			
			float iTime = m_pointers[i].m_timeToLive;
			
			if (iTime <= tmpTime)
			{
				ocount = i; 
				tmpTime = iTime;
			}
		}
		
		m_pointers[ocount] = a_pointer;
		
	}
	


}
