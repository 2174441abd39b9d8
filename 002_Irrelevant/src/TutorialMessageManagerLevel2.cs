/*
 * Queues tutorial messages and shows them one at a time through a TutorialTextLevel2, whose
 * messages carry an array of blinkers. AddMessage appends an inspector entry and loads its main
 * texture. FixedUpdate starts the head of the queue when nothing is showing: it loads every
 * blinker's textures, initialises the display and enables the start object. Once
 * messageHasFinished turns true, the end objects are toggled and the head is dropped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UIMessageLevel2{

	//Messages
	public GameObject enableWithMsg;
	public string messagePath = string.Empty;
	[HideInInspector]
	public Texture2D messageTexture;
	public float haultTime;
	public float fadeTime = 2f;
	public Vector2 m_size;
	public bool m_centre;
	public GameObject disableWithMsgEnd;
	public GameObject enableWithMsgEnd;
	
	//Blinker
	public UIMessageBlinkerLevel2[] blinker;
	
}

[Serializable]
public class UIMessageBlinkerLevel2
{
	//Messages Cont.
	public Texture2D blinkOn;
	public string blinkOnPath;
	public Texture2D blinkOff;
	public string blinkOffPath;
	public Vector2 m_offset;
}

public class TutorialMassageManagerLevel2 : MonoBehaviour {
    public TutorialTextLevel2 tutorialText;
	public UIMessageLevel2[] message;
	[HideInInspector]
	public List<UIMessageLevel2> messageList = new List<UIMessageLevel2>();
	
	private bool messageOnDisplay;
	
	private void FixedUpdate()
	{
		
		if(!messageOnDisplay && messageList.Count > 0)
		{
			//Get Message
				UIMessageLevel2 m_message = messageList[0];
			
			//Load Texture
				for(int i = 0; i < m_message.blinker.Length; i++)
				{
					// A blinker with an empty blinkOnPath keeps whatever textures it already
					// holds, and the blinker array must not be null here.
					if(m_message.blinker[i].blinkOnPath != string.Empty)
					{
						m_message.blinker[i].blinkOn = (Texture2D)Resources.Load(m_message.blinker[i].blinkOnPath);
						m_message.blinker[i].blinkOff = (Texture2D)Resources.Load (m_message.blinker[i].blinkOffPath);
					}
				}
				tutorialText.Initilize(m_message);
			//Fire
				messageOnDisplay = true;
			//Events
				EnableObjectsWithMessage();
		}
		// Initilize clears messageHasFinished when a message starts, and it is set again haultTime
		// seconds after the display ends, so this branch fires once per message.
		if(messageOnDisplay & tutorialText.messageHasFinished)
		{
			// The end events act on the finished message before it is removed.
			messageOnDisplay = false;
			
			DisableObjectsWithMessageDisplayEnd();
			EnableObjectsWithMessageDisplayEnd();
			messageList.RemoveAt(0);
		}
		
		if(messageOnDisplay & tutorialText.messageDisplay)
		{
		}
	}
	
	public void AddMessage(int index)
	{
		messageList.Add(message[index]);
		// The texture is loaded at queue time, so Initilize can size the rectangle from it when
		// m_size is zero.
		message[index].messageTexture = (Texture2D)Resources.Load(message[index].messagePath);
		
			if(message[index].messageTexture != null)
				Debug.Log ("Texture Loaded");
	}
	
	//MessageEvents
	private void EnableObjectsWithMessage()
	{
		if(messageList.Count < 1)
		{
			return;
		}
		if(messageList[0].enableWithMsg != null)
		{
			messageList[0].enableWithMsg.SetActiveRecursively(true);
		}
	}
	private void DisableObjectsWithMessageDisplayEnd()
	{
		if(messageList.Count < 1)
		{
			return;
		}
		if(messageList[0].disableWithMsgEnd != null)
		{
			messageList[0].disableWithMsgEnd.SetActiveRecursively(false);
		}
	}
	private void EnableObjectsWithMessageDisplayEnd()
	{
		if(messageList.Count < 1)
		{
			return;
		}
		if(messageList[0].enableWithMsgEnd !=null)
		{
			messageList[0].enableWithMsgEnd.SetActiveRecursively(true);
		}
	}
}
