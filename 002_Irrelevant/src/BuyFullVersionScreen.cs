/*
 * Counts a short delay on a menu level after starting a fade-out when the level wakes. Once the
 * delay has run, it sets a flag that stops the counting. OnGotoMainMenu passes the configured next
 * level name to the game manager's level-complete handler.
 */
using UnityEngine;
using System;

public class BuyFullVersionScreen : MenuLevel
{
    //tuning variables for this level
    public float initialDelay = 2;
    public String m_nextLevel = "4_MainMenu_v6";
    //local variables
    private float waitVal;
    private bool exiting = false;

    public override void Awake()
    {
        base.Awake();
        //init menu variables
        waitVal = 0;
        GameManager.fadeManager.StartFade(FadeType.FadeOut, null, false);

    }

    public override void Start()
    {


    }

    public override void StartLevel(LevelData a_startData)
    {
        base.StartLevel(a_startData);

    }

    //main update function called once a frame
    public override void Update()
    {
        base.Update();

        if (!exiting)
        {
            // waitVal adds up frame time until it reaches initialDelay. For example, with
            // initialDelay 2 at 60 fps, that takes about 120 frames. After exiting is set this
            // block is skipped, so the counter stops.
            if (waitVal < initialDelay)
            {
                waitVal += Time.deltaTime;
            }
            else
            {
                exiting = true;
            }
        }
    }

    private void OnGotoMainMenu()
    {
        // m_nextLevel is an inspector-editable level name, so the destination can change without
        // code edits.
        GameManager.gameManager.OnLevelComplete(m_nextLevel);
    }

    public override void Pause()
    {

    }

    public override void Resume()
    {

    }
}
