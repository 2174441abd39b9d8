/*
 * Shows a disclaimer image for a fixed time, then moves to another level. Awake starts a fade-out.
 * StartLevel sizes and places the image. Update counts initialDelay seconds, then starts a fade to
 * black whose completion callback loads m_nextLevel. The exiting flag ensures that the fade and
 * the level change are started only once.
 */
using UnityEngine;
using System;

public class DisclaimerScreen : MenuLevel
{
    //tuning variables for this level
    public float initialDelay = 2f;
    public String m_nextLevel = "4_MainMenu_v6";
    public Texture2D m_disclaimerText;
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

    public override void StartLevel(LevelData a_startData)
    {
        base.StartLevel(a_startData);
        float uiScale = GameManager.guiManager.UI_SCALE;
        // The inset starts at half the screen height, spans the full screen width, and is as tall
        // as the texture height divided by the UI scale. A 256-pixel-tall texture with UI_SCALE 2
        // gives a 128-pixel strip.
        Rect inset = new Rect(0, (Screen.height/2), Screen.width, m_disclaimerText.height / uiScale);
        this.guiTexture.pixelInset = inset;

    }

    //main update function called once a frame
    public override void Update()
    {
        base.Update();

        if (!exiting)
        {
            if (waitVal < initialDelay)
            {
                waitVal += Time.deltaTime;
            }
            else
            {
                exiting = true;
                // The colour is set before StartFade so this fade-in goes to black.
                GameManager.fadeManager.m_fadeColor = Color.black;
                GameManager.fadeManager.StartFade(FadeType.FadeIn, OnFadeComplete, false);
            }
        }
    }

    public override void Pause()
    {

    }

    public override void Resume()
    {

    }

    private void OnFadeComplete(FadeType type) {
                // This is passed as the fade callback in Update, so the level changes only when
                // that fade reports completion.
                GameManager.gameManager.MoveToLevel(m_nextLevel, null);
    }
}
