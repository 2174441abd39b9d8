using System;
using UnityEngine;

/// <summary>
/// An animated object and the clip it plays; the clip is played by name, so it must be in the
/// object's Animation component.
/// </summary>
[Serializable]
public class CutsceneActor // OR player OR object
{
    public GameObject 		m_Actor;
    public AnimationClip 	m_ActorMotion;

}
