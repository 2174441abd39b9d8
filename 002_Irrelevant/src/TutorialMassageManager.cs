/*
 * Queues tutorial messages and shows them one at a time through a TutorialText. AddMessage appends
 * an inspector-configured entry and loads its main texture. On each FixedUpdate with nothing
 * showing, the head of the queue has its blinker textures loaded, is handed to
 * TutorialText.Initilize, and has its start object enabled. When TutorialText reports
 * messageHasFinished, the end objects are toggled and the head is removed, so the next message
 * starts on a later tick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UIMessage{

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
	public UIMessageBlinker blinker;
	
}

[Serializable]
public class UIMessageBlinker
{
	//Messages Cont.
	public Texture2D blinkOn;
	public string blinkOnPath;
	public Texture2D blinkOff;
	public string blinkOffPath;
	public Vector2 m_offset;
}

public class TutorialMassageManager : MonoBehaviour {
	public TutorialText tutorialText;
	public UIMessage[] message;
	[HideInInspector]
	public List<UIMessage> messageList = new List<UIMessage>();
	
	private bool messageOnDisplay;
	
	private void FixedUpdate()
	{
		
		if(!messageOnDisplay && messageList.Count > 0)
		{
			//Get Message
				UIMessage m_message = messageList[0];
			
			//Load Texture
				if(m_message.blinker.blinkOnPath != string.Empty)
				{
					// Blinker textures load only when blinkOnPath is non-empty, and blinkOffPath
					// is then loaded as well.
					m_message.blinker.blinkOn = (Texture2D)Resources.Load(m_message.blinker.blinkOnPath);
					m_message.blinker.blinkOff = (Texture2D)Resources.Load (m_message.blinker.blinkOffPath);
				}
				tutorialText.Initilize(m_message);
			//Fire
				messageOnDisplay = true;
			//Events
				EnableObjectsWithMessage();
		}
		// The end events act on the finished message before it is removed.
		if(messageOnDisplay & tutorialText.messageHasFinished)
		{
			messageOnDisplay = false;
			
			DisableObjectsWithMessageDisplayEnd();
			EnableObjectsWithMessageDisplayEnd();
			// Removal comes after the end handlers, which both read messageList[0].
			messageList.RemoveAt(0);
		}
		
		if(messageOnDisplay & tutorialText.messageDisplay)
		{
		}
	}
	
	public void AddMessage(int index)
	{
		// The index must lie within the message array, and entries are class instances, so adding
		// one index twice queues the same object twice.
		messageList.Add(message[index]);
		message[index].messageTexture = (Texture2D)Resources.Load(message[index].messagePath);
	}
	
	//MessageEvents
	private void EnableObjectsWithMessage()
	{
		// Each event handler returns early on an empty queue and skips a null target object.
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
