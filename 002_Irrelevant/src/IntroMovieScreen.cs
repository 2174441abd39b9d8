/*
 * Shows a full-screen texture for initialDelay seconds, counted in Update from frame time, then
 * moves straight to m_nextLevel with no closing fade.
 */
using UnityEngine;

public class IntroMovieScreen : MenuLevel
{
	public float initialDelay = 2f;
	
	float waitVal;
	public string m_nextLevel = "4_MainMenu";
	bool exiting;
	
	public override void Awake()
	{
		base.Awake();
		waitVal = 0f;
		GameManager.fadeManager.StartFade( FadeType.FadeOut );
	}
	
	public override void Start()
	{
	

	}
	
	public override void StartLevel( LevelData a_startData )
	{
		base.StartLevel( a_startData );
		// Stretches the GUI texture's pixel inset over the whole screen at its current resolution.
		Rect newPixelInset = new Rect( 0,0,Screen.width,Screen.height );
		guiTexture.pixelInset = newPixelInset;
	}
		
	public override void Update()
	{
		base.Update();
		
		if( !exiting )
		{
			if( waitVal < initialDelay ){
				waitVal += Time.deltaTime;
			}else{
				exiting = true;
				GameManager.gameManager.MoveToLevel( m_nextLevel );
			}
		}
	}
	
	public override void Pause()
	{
		
	}
	
	public override void Resume()
	{
	}
}
