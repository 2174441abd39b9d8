/*
 * Splash level that stretches its GUI texture to the screen, pauses ad refreshing, then waits
 * initialDelay seconds before setting a black fade and loading m_nextLevel from the fade callback.
 */
using UnityEngine;

public class SplashScreen : MenuLevel
{
	public float initialDelay = 2f;
	
	float waitVal;
	public string m_nextLevel = "3_IntroMovie";
	bool exiting;
	
	
	public override void Awake()
	{
		
		base.Awake();
		
		
		GameManager.fadeManager.StartFade( FadeType.FadeOut );
	}
	
	public override void StartLevel( LevelData a_startData )
	{
		base.StartLevel( a_startData );
		Rect newPixelInset = new Rect( 0,0,Screen.width,Screen.height );
		guiTexture.pixelInset = newPixelInset;
		GameManager.gameManager.m_adAdapter.SendMessage("PauseRefresh",SendMessageOptions.DontRequireReceiver);
	}
		
	public override void Update()
	{

		// Example: with the 2-second delay at 60 frames per second, the fade starts after roughly
		// 120 frames.
		if( !exiting )
		{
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
