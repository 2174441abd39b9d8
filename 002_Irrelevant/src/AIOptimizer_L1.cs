/*
 * Decides at startup which AI groups to keep, based on screen width divided by the density that
 * AdMobAndroid reports. When that value is below screenWidthForOptimized, the turret and the other
 * sequence are pointed at their optimized AI groups and the normal object groups are destroyed;
 * otherwise the optimized groups are destroyed. checkDeviceDetails must run first, because both
 * swap methods read the optimizeAIs flag it sets.
 */
using UnityEngine;

public class AIOptimizer_L1 : MonoBehaviour {
	
	public float screenWidthForOptimized = 600.0f;
	
	public GameObject turretAIObjectsNormal = null;
	public GameObject turretAIsNormal = null;
	
	public GameObject turretAIObjectsOptimized = null;
	public GameObject turretAIsOptimized = null;
	
	public Lvl6_1_Seq14 m_turretSequence;
	
	public GameObject sylAIObjectsNormal = null;
	public GameObject sylAIsNormal = null;
	
	public GameObject sylAIObjectsOptimized = null;
	public GameObject sylAIsOptimized = null;
	
	public Lvl6_1_Seq15 m_sylThugsSequence;
	
	
	private bool optimizeAIs = false;
	
	// Use this for initialization
	void Start () {
		checkDeviceDetails();
		
		optimizeTurretAIs();
		optimizeSylvesterAIs();
	}
	
	private void optimizeTurretAIs()
	{
		if(optimizeAIs)
		{
			// The sequence is handed the optimized wave before the normal group is destroyed, so
			// it drives the AIs that survive.
			m_turretSequence.m_waveController = turretAIsOptimized;
			Destroy(turretAIObjectsNormal);
		}
		else
		{
			Destroy(turretAIObjectsOptimized);
		}
		
	}
	
	private void optimizeSylvesterAIs()
	{
		if(optimizeAIs)
		{
			m_sylThugsSequence.m_enemyWave = sylAIsOptimized;
			Destroy(sylAIObjectsNormal);
		}
		else
		{
			Destroy(sylAIObjectsOptimized);
		}
		
	}
	
	private void checkDeviceDetails()
	{
		
		float densityFactor = 1.0f;
		densityFactor = AdMobAndroid.getScreenDensity();
		float screenWidth = Screen.width;
		
		Debug.Log("Screen density : " + densityFactor);
		Debug.Log("Screen width : " + screenWidth);
		Debug.Log("Screen with Density : " + screenWidth/densityFactor);
		
		// Example: 1080 px at density 2.0 gives 540, which is below the default 600, so
		// optimizeAIs becomes true.
		optimizeAIs = (screenWidth/densityFactor) < screenWidthForOptimized;
	}
}
