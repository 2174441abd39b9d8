/*
 * Draws one tutorial message texture with several blinking overlays and flags when it is done.
 * Start hooks DrawGUI into the GUI manager's DrawMessages event and takes its UI scale. Initilize
 * sizes the message and one rectangle per blinker. Update fades alpha after fadeTime seconds, then
 * EndGui clears the textures and waits haultTime seconds before setting messageHasFinished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TutorialTextLevel2 : MonoBehaviour
{
	
    //To change value during game play
    public float fadeTime;

    //Utility
    public int count;
    float scale = 1;
	
    public Texture2D texture;
    Rect textureRect;
	
	/// <summary>
	/// This array is indexed in step with the message's blinker array, so it needs at least that
	/// many entries; DrawGUI walks its whole length.
	/// </summary>
	public Rect[] blinkerRect;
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
	UIMessageLevel2 m_currentMessage;
	public bool m_destroyOnceDisplayed = true;
	
	[HideInInspector] public float delayTime = 2.0f;
	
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

            // currentTime only advances while a texture is set and is zeroed by Initilize, so
            // fading starts fadeTime seconds into each message.
            if (currentTime > fadeTime)
            {
                tempTime = true;
            }
        }
		
        if (tempTime)
        {
            alpha = TELSALIA.AnimUtilities.CrossFadeDown(alpha, fadeTime);
        }

        // Reaching zero ends the display once: EndGui clears the texture, so currentTime stops and
        // tempTime stays false until the next message.
        if (

            alpha <= 0.0f)
        {
            messageDisplay = false;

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
				// Every overlay shares this one current frame, so all blinkers flash together
				// every blinkTime seconds.
				currentBlink = currentBlink == blinkOn ? blinkOff : blinkOn;
			}
		}
    }

    public void Initilize(UIMessageLevel2 a_message)
    {
		m_currentMessage = a_message;
        haultTime = a_message.haultTime; 
		Vector2 size = a_message.m_size;
		
		// With m_size left at zero, the rectangle takes the loaded texture's width and height.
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
			textureRect = new Rect((Screen.width - size.x / scale)/2, Screen.height - (imageOffset.y + size.y) / scale, size.x/scale, size.y/scale);
		}
		else
		{
			// The left-aligned rect sits flush with the bottom edge; for example, a size 100 px
			// tall at scale 2 on a 768 screen gives y = 718 and height 50.
			textureRect = new Rect(0, Screen.height - (size.y) / scale, size.x/scale, size.y/scale);
		}
		
		for(int i = 0; i < a_message.blinker.Length; i++)
		{
			if(a_message.blinker[i].blinkOn != null)
			{
				// The shared frames end up coming from the last blinker that has blinkOn set.
				blinkOn = a_message.blinker[i].blinkOn;
				blinkOff = a_message.blinker[i].blinkOff;
				// Each overlay is placed at its scaled offset from the message's top-left corner
				// and sized from that blinker's on texture divided by scale.
				blinkerRect[i] = new Rect(textureRect.x + a_message.blinker[i].m_offset.x/scale, textureRect.y + a_message.blinker[i].m_offset.y/scale, blinkOn.width/scale, blinkOn.height/scale);
				currentBlink = blinkOff;
				currentBlinkTime = 0;
			}
		}
    }
	
	//draw messages on the GUI
    public void DrawGUI(Event evt)
    {
        if (texture != null)
        {
            GUI.color = new Color(1, 1, 1, alpha);
			
            GUI.DrawTexture(textureRect, texture);
			
			for(int i =0; i <blinkerRect.Length; i ++)
			{
				if(currentBlink != null)
				{
					GUI.DrawTexture(blinkerRect[i], currentBlink);
				}
			}
        }
    }

    public void EndGui()
    {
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
			m_currentMessage.messageTexture = null;
			for(int i = 0; i < m_currentMessage.blinker.Length; i++)
			{
				if(m_currentMessage.blinker[i] != null)
				{
					m_currentMessage.blinker[i].blinkOff = null;
					m_currentMessage.blinker[i].blinkOn = null;
				}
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
