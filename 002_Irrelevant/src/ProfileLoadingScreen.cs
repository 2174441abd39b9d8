/*
 * Loading screen level that, one second after Start, asks GameManager to move to level "MainMenu"
 * with no start data. Pause and Resume do nothing.
 */
using UnityEngine;
using System.Collections;


public class ProfileLoadingScreen : MenuLevel
{
    public override void Awake()
    {
        base.Awake();
        Debug.Log("ProfileLoadingScreen awake");
    }

    public override void Start()
    {
        StartCoroutine("WaitFor5Seconds");
    }

    IEnumerator WaitFor5Seconds()
    {
        yield return new WaitForSeconds(1);
        GameManager.gameManager.MoveToLevel("MainMenu", null);
    }

    public override void Pause()
    {
    }

    public override void Resume()
    {
    }
}
