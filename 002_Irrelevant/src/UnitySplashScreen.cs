/*
 * Splash level that pauses ad refreshing on start, sums frame time up to initialDelay, then sets a
 * black fade and moves to m_nextLevel once the fade finishes.
 */
using UnityEngine;

public class UnitySplashScreen : MenuLevel
{
	public float initialDelay = 2f;
	
	float waitVal;
	public string m_nextLevel = "3_Disclaimer";
	bool exiting;
	
	public override void Awake()
	{
		base.Awake();
		GameManager.fadeManager.StartFade( FadeType.FadeOut );
	}
	
	public override void StartLevel( LevelData a_startData )
	{
		base.StartLevel( a_startData );
		GameManager.gameManager.m_adAdapter.SendMessage("PauseRefresh",SendMessageOptions.DontRequireReceiver);
	}
		
	public override void Update()
	{
		if( !exiting )
		{
			// The check comes before the add, so the fade starts on the first frame after the
			// total reaches initialDelay.
			if( waitVal < initialDelay ){
				waitVal += Time.deltaTime;
			}else{
				exiting = true;
				
				// Fade out
				GameManager.fadeManager.m_fadeColor = Color.black;
				
				GameManager.fadeManager.StartFade( FadeType.FadeIn, OnFadeComplete );
			}
		}
	}
	
	public override void Pause()
	{
	}
	
	public override void Resume()
	{

	}
	
	
	private void OnFadeComplete( FadeType a_type )
	{
		GameManager.gameManager.MoveToLevel( m_nextLevel );
	}
}
