/*
 * Main menu level that, one second after Start, asks GameManager to move to level "Game1" with no
 * start data. Pause and Resume do nothing.
 */
using UnityEngine;
using System.Collections;


public class MainMenu : MenuLevel
{
    public override void Awake()
    {
        base.Awake();
        Debug.Log("MainMenu awake");
    }

    public override void Start()
    {
        StartCoroutine("WaitFor5Seconds");
    }

    IEnumerator WaitFor5Seconds()
    {
        yield return new WaitForSeconds(1);
        GameManager.gameManager.MoveToLevel("Game1", null);
    }

    public override void Pause()
    {
    }

    public override void Resume()
    {
    }
}
