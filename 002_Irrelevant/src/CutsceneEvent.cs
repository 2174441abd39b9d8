/*
 * Timed cutscene event: its id is raised once the timeline passes m_time; IsRaised marks it done.
 */
using System;
using UnityEngine;

[Serializable]
public class CutsceneEvent
{
    public float m_time = 0.0f;
    public int m_eventId = 0;
    
    private bool m_raised = false;
    public bool IsRaised
    {		
        get{ return m_raised;}
        set{ m_raised = value; }
    }
}
