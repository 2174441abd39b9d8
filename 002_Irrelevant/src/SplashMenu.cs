/*
 * Splash level that, one second after Start, asks GameManager to move to level "Loading" with no
 * start data. Pause and Resume do nothing.
 */
using UnityEngine;
using System.Collections;


public class SplashMenu : MenuLevel 
{
    public override void Awake()
    {
        base.Awake();
        Debug.Log("SplashLevel awake");
    }

    public override void Start()
    {
        StartCoroutine("WaitFor5Seconds");
    }

    IEnumerator WaitFor5Seconds()
    {
        yield return new WaitForSeconds(1);
        GameManager.gameManager.MoveToLevel("Loading", null);
    }

    public override void Pause ()
	{
	}

	public override void Resume ()
	{
	}
}
