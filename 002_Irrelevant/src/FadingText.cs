/*
 * Fades a renderer's material alpha up from 0 by fadeOffset per frame until it passes 1, holds for
 * FadeOutWaitTime seconds, then lowers it by the same step each frame. When _isTransparent is set,
 * alpha is instead held at _tValue and never fades.
 */
using UnityEngine;
using System.Collections;

public class FadingText : MonoBehaviour {
	
	private float init = 0;
	private float current;
	private Color temp, trans;
	private bool _isFadeIn;
	private bool _isFadeOut;
	public bool _isTransparent;
	public float FadeOutWaitTime = 5.0f;
	public float fadeOffset = 0.005f;
	public float _tValue = 0.5f;
	
	void Start () {
		temp = gameObject.renderer.material.color;
		temp.a = init;
		gameObject.renderer.material.color = temp;
		
		_isFadeIn = true;
		_isFadeOut = false;
		if (_isTransparent)
		{
			AddTransparent();
		}
	}
	
	void Update () {
		if (current < 1 && _isFadeIn && !_isTransparent)
		{
			// A new run starts every frame while fading in, and each run adds one step, so with an
			// offset of 0.005 alpha passes 1 after about 200 frames.
			StartCoroutine("FadeIn");
		}
		else if (current > 0 && _isFadeOut && !_isTransparent)
		{
			FadeOut();
		}
	}
	
	//fade in text
	IEnumerator FadeIn(){
		if (current < 1 && _isFadeIn)
		{
			current += fadeOffset;
			temp = gameObject.renderer.material.color;
			temp.a = current;
			gameObject.renderer.material.color = temp;
			
			if (current > 1){
				_isFadeIn = false;
				// Only the run that crosses 1 clears _isFadeIn, so no further runs start and this
				// wait alone delays the fade-out.
				yield return new WaitForSeconds(FadeOutWaitTime);
				_isFadeOut = true;
			}
		}
	}

	//fade out text
	void FadeOut(){
		if (current > 0 && _isFadeOut)
		{
			current -= fadeOffset; 
			temp = gameObject.renderer.material.color;
			temp.a = current; 
			gameObject.renderer.material.color = temp;
		}
	}
	
	//set text to a fixed transparency
	void AddTransparent(){

		if (_isTransparent)
		{
			temp.a = _tValue; 
			gameObject.renderer.material.color = temp;
		}
	}
}
