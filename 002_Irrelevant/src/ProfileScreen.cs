/*
 * Timed screen that fills the display with its GUI texture, pauses ad refreshing, and after
 * initialDelay seconds of summed frame time sets a black fade and starts a fade whose completion
 * moves to m_nextLevel.
 */
using UnityEngine;

public class ProfileScreen : MenuLevel
{
	public float initialDelay = 6f;
	
	float waitVal;
	public string m_nextLevel = "1_Splash";
	bool exiting;
	
	public override void Awake()
	{
		base.Awake();
		waitVal = 0f;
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
		base.Update();
		
		if( !exiting )
		{
			if( waitVal < initialDelay ){
				waitVal += Time.deltaTime;
			}else{
				// Set before starting the fade so later frames do not start it again while it
				// runs.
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
