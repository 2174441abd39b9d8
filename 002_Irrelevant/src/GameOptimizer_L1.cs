/*
 * At start, divides screen width by the AdMobAndroid density and, if the result is below
 * screenWidthForOptimized, lowers the graphics load. It turns fog off, sets quality to Simple,
 * forces vertex lighting on the directional light, destroys the shot light, and clears the
 * pistol's shot-light reference and the bullet trails of both the pistol and the turret.
 */
using UnityEngine;

public class GameOptimizer_L1 : MonoBehaviour {
	
	public float screenWidthForOptimized = 600.0f;
	public Light m_directionalLight = null;
	public ShotLight m_shotLight = null;
	
	public Weapon m_pistol = null;
	public Turret m_turret = null;
	public Texture2D[] m_texturesTo256 = null;
	
	private bool optimizeGame = false;
	
	// Use this for initialization
	void Start () {
		checkDeviceDetails();
		setGraphicalOptimizations();

	}
	
	private void setGraphicalOptimizations()
	{
		if(optimizeGame)
		{
			RenderSettings.fog = false;
			QualitySettings.currentLevel = QualityLevel.Simple;
			
			m_directionalLight.renderMode = LightRenderMode.ForceVertex;
			
			Destroy(m_shotLight);
			m_pistol.shotLight = null;
			m_pistol.m_BulletTrail = null;
			m_turret.m_BulletTrail = null;
			
		}
	}
	
	private void checkDeviceDetails()
	{
		
		float densityFactor = 1.0f;
		densityFactor = AdMobAndroid.getScreenDensity();
		float screenWidth = Screen.width;
		
		optimizeGame = (screenWidth/densityFactor) < screenWidthForOptimized;
		
	}
}
