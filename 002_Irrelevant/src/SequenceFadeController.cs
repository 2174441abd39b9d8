/*
 * Wraps the FadingLevel component on the same object. FadeIn, FadeOut, FadeTotal and FadeNothing
 * forward color and length to FaderInGame with modes 0 to 3, and GetFadeResult is passed straight
 * through. Start must run before any call, since fade is assigned there.
 */
using UnityEngine;

public class SequenceFadeController : MonoBehaviour {
	
	private FadingLevel fade = null;
	
	// Use this for initialization
	void Start () {
		fade = GetComponent<FadingLevel>();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void FadeIn(Color color , float length)
	{
		fade.FaderInGame(color , length , 0);
	}
	
	public void FadeOut(Color color , float length)
	{
		fade.FaderInGame(color , length , 1);
	}
	public void FadeTotal(Color color , float length)
	{
		fade.FaderInGame(color , length , 2);
	}
	
	public void FadeNothing(Color color , float length)
	{
		fade.FaderInGame(color , length , 3);
	}
	
	public bool GetFadeResult()
	{
		return fade.GetFadeResult();
	}
}
