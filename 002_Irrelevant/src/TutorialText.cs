/*
 * Draws one tutorial message texture, with an optional blinking overlay, and reports when it is
 * done. Start subscribes DrawGUI to the GUI manager's DrawMessages event and reads its UI scale.
 * Initilize takes a UIMessage, places the rectangles and resets the timers. Update fades alpha
 * down after fadeTime seconds and at zero calls EndGui, which clears the textures and sets
 * messageHasFinished haultTime seconds later.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TutorialText : MonoBehaviour
{
	
    //To change value during game play
    public float fadeTime;

    //Utility
    public int count;
    float scale = 1;
	
    public Texture2D texture;
    Rect textureRect;
	
	public Rect blinkerRect;
	Texture2D blinkOn;
	Texture2D blinkOff;
	Texture2D currentBlink;
	float currentBlinkTime;
	public float blinkTime = 0.5f;
	
	Vector2 pivotPoint;
    public float alpha = 1f;

    public Vector2 imageOffset = new Vector2(0, 40);

    float timeLeft = 10.0f;

    //TEMP MIGHT WORK
    bool tempTime;
    bool nextTexture;

    bool StopImages;

    private float screenWidthHalf = Screen.width / 2f;
    private float screenHeightHalf = Screen.height / 2f;

    float currentTime = 0f;
	
	public bool messageDisplay;
	[HideInInspector] public float haultTime;
    public bool messageHasFinished = false;
	UIMessage m_currentMessage;
	public bool m_destroyOnceDisplayed = true;
	
	[HideInInspector] public float delayTime = 2.0f;
	
	
	public AudioSource soundOnDisplay;
	
    //Check Time
    void Start()
    {
        currentTime = 0;

        screenWidthHalf = Screen.width / 2f;
        screenHeightHalf = Screen.height / 2f;

        GameManager.guiManager.DrawMessages += DrawGUI;

        scale = GameManager.guiManager.UI_SCALE;
        Debug.Log("Scale : " + scale);
    }

    public void Update()
    {
        if (texture != null)
        {
            currentTime += Time.deltaTime;

            // Once fadeTime seconds have passed since this message was initialised, the fade down
            // starts and continues each frame.
            if (currentTime > fadeTime)
            {
                tempTime = true;
            }
        }
		
        if (tempTime)
        {
            alpha = TELSALIA.AnimUtilities.CrossFadeDown(alpha, fadeTime);
        }

        if (alpha <= 0.0f)
        {
            messageDisplay = false;

            // Alpha goes back to full for the next message, and switching tempTime off stops the
            // fade.
            alpha = 1.0f;
            tempTime = false;

            EndGui();
        }
		
		if(currentBlink != null)
		{
			currentBlinkTime += Time.deltaTime;
			
			if(currentBlinkTime>= blinkTime)
			{
				currentBlinkTime = 0;
				// Initilize starts the blinker on blinkOff, so with blinkTime 0.5 the on frame
				// first appears after half a second and then alternates.
				currentBlink = currentBlink == blinkOn ? blinkOff : blinkOn;
			}
		}
    }

    public void Initilize(UIMessage a_message)
    {
		m_currentMessage = a_message;
        haultTime = a_message.haultTime; 
		Vector2 size = a_message.m_size;
		
		// A zero m_size falls back to the texture's pixel size, so messageTexture must already be
		// loaded.
		if(size == Vector2.zero) 
		{
			size.x = a_message.messageTexture.width;
			size.y = a_message.messageTexture.height;
		}
		
        messageDisplay = false;
        messageHasFinished = false;
        currentTime = 0f;
        texture = a_message.messageTexture;
        fadeTime = a_message.fadeTime;
		if(a_message.m_centre)
		{
			// The rectangle is centred horizontally and lifted by imageOffset.y; for example, with
			// a 1024x768 screen, a 400x100 size and scale 2, x = (1024-200)/2 = 412, y =
			// 768-(40+100)/2 = 698, and the rect is 200 by 50.
			textureRect = new Rect((Screen.width - size.x / scale)/2, Screen.height - (imageOffset.y + size.y) / scale, size.x/scale, size.y/scale);
		}
		else
		{
			textureRect = new Rect(0, Screen.height - (size.y) / scale, size.x/scale, size.y/scale);
		}
		
		if(a_message.blinker.blinkOn != null)
		{
			blinkOn = a_message.blinker.blinkOn;
			blinkOff = a_message.blinker.blinkOff;
			// The overlay sits at its scaled offset from the message's top-left corner and is
			// sized from blinkOn divided by scale.
			blinkerRect = new Rect(textureRect.x + a_message.blinker.m_offset.x/scale, textureRect.y + a_message.blinker.m_offset.y/scale, blinkOn.width/scale, blinkOn.height/scale);
			currentBlink = blinkOff;
			currentBlinkTime = 0;
		}
		
		if(soundOnDisplay != null)
		{
			// Volume is read from the SFX setting each time a message starts.
			soundOnDisplay.volume = HypeSoundManager.SFX_VOLUME;
		
			soundOnDisplay.Play();
		}
    }
	
	//draw messages on the GUI
    public void DrawGUI(Event evt)
    {
        if (texture != null)
        {
            GUI.color = new Color(1, 1, 1, alpha);
			
            GUI.DrawTexture(textureRect, texture);
			
			if(currentBlink != null)
			{
				GUI.DrawTexture(blinkerRect, currentBlink);
			}
        }
    }

    public void EndGui()
    {
        // messageHasFinished turns true only after the haultTime wait, not when the fade ends.
        StartCoroutine(HaultForEnd());
        messageDisplay = true;
		
        if (m_destroyOnceDisplayed)
        {
        }
		
		//Clear Memory
			texture = null;
			currentBlink = null;
			
		if(m_currentMessage != null)
		{
			// The message's own fields are cleared too, so its textures must be loaded again
			// before it is shown again.
			m_currentMessage.messageTexture = null;
			if(m_currentMessage.blinker != null)
			{
				m_currentMessage.blinker.blinkOff = null;
				m_currentMessage.blinker.blinkOn = null;
			}
		}
    }
	
    private IEnumerator HaultForEnd()
	{
		 yield return new WaitForSeconds( haultTime);
		 EndMessageProcedure();
	}
	
	private void EndMessageProcedure()
	{
		
		messageHasFinished = true;
	}
}
