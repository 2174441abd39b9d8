/*
 * Shows one arrow around the screen centre that points toward where a damaging bullet came from,
 * fading out over its time to live. Show stores the bullet and texture and subscribes DrawGUI to
 * the GUI manager. Update recomputes the heading each frame; when life runs out, it unsubscribes
 * and destroys this component.
 */
using UnityEngine;

public class DamagePointer : MonoBehaviour {

	private BulletDamage m_bullet = null;
	private float m_timeToLive = 4.0f;
	private Texture2D damagePointer = null;
	private float m_lifeTime = 0.0f;
	private float screenWidthHalf = Screen.width/2.0f;
	private float screenHeightHalf = Screen.height/2.0f;
	public float m_angle = 0.0f;
	private Rect textureRect;
	private Vector2 pivotPoint;
	private Transform locationTransform;
	private GameManager m_gameManager;
	
	public void Show(BulletDamage a_bullet,Texture2D a_pointerTex, float a_timeToLive)
	{
		m_gameManager = GameManager.gameManager;
	
		m_bullet = a_bullet;
		damagePointer = a_pointerTex;
		m_timeToLive = a_timeToLive;
		// Life starts one second above the time to live, so alpha (life / time to live) begins
		// above 1, for example 5/4 for a 4 s life, and reaches 0 at expiry.
		m_lifeTime = m_timeToLive + 1;
		
		pivotPoint = new Vector2(screenWidthHalf,screenHeightHalf);
		textureRect = new Rect(screenWidthHalf-damagePointer.width/2.0f,screenHeightHalf-damagePointer.height/2.0f,damagePointer.width,damagePointer.height);
		
		locationTransform = CameraController.gameCamera.transform;
		
		GameManager.guiManager.DrawGUI += DrawGUI;
	}
	
	void Update()
	{
		m_lifeTime -= Time.deltaTime;
		
		if (m_lifeTime > 0.0f)
		{
			Vector3 bulletVector = Vector3.Exclude(Vector3.up,m_bullet.ray.origin-locationTransform.position);
			Vector3 cameraVector = Vector3.Exclude(Vector3.up,locationTransform.forward);
			
			m_angle = Vector3.Angle(cameraVector,bulletVector);
			
			Vector3 crossResult = Vector3.Cross(cameraVector,bulletVector).normalized;
			
			// Vector3.Angle is unsigned, 0 to 180. The cross product of the two flattened vectors
			// points up only on one side, so any other result mirrors the angle, for example 30
			// becomes 330.
			if (crossResult != Vector3.up)
			{
				m_angle = 360 - m_angle;	
			}
		}
		else
		{
			GameManager.guiManager.DrawGUI -= DrawGUI;
			Destroy(this);	
		}
	}
	
	
	void DrawGUI(Event evt)
	{
		if (m_gameManager.isPause == true)
		{
			return;	
		}
		
		Color oldGuiColor = GUI.color;
		Matrix4x4 oldGuiMatrix = GUI.matrix;
		Color guiColor = GUI.color;
		guiColor.a = m_lifeTime / m_timeToLive;
		
		GUI.color = guiColor;
		
		Vector2 pivotPoint = new Vector2(screenWidthHalf,screenHeightHalf);

		GUIUtility.RotateAroundPivot(m_angle,pivotPoint);
		GUI.DrawTexture(textureRect,damagePointer);
		GUI.matrix = oldGuiMatrix;
		GUI.color = oldGuiColor;
	}
}
