/*
 * Blends walk or idle from the vertical axis each frame, and walk also from the horizontal axis.
 * Fire1 blends aim, which Start places on layer 2, above walk on layer 0.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour {
	
	private int timer = 0;
	
	
	// Use this for initialization
	void Start () {
		animation["Walk"].layer = 0;
		animation["Walk"].wrapMode = WrapMode.Once;
		
		animation["AimStraight"].layer = 2;
		animation["AimStraight"].wrapMode = WrapMode.Once;
	}
	
	// Update is called once per frame
	void Update () {
		
		if( Mathf.Abs( Input.GetAxis( "Vertical" ) ) > 0.1 ) 
		{
			animation.Blend( "Walk" );
		} 
		else 
		{
			animation.Blend( "Idle" );
		}
		
		if( Mathf.Abs( Input.GetAxis( "Horizontal" ) ) > 0.1 )
		{		
			animation.Blend("Walk");
		}
		if(Input.GetButtonDown("Fire1"))
		{
			animation.Blend("AimStraight");
		}
		
	}
}
