/*
 * Serializable pair of a comic-panel scene object and its animation clip.
 */
using System;
using UnityEngine;


[Serializable]
public class ComicPanelActor
{
	public GameObject m_Actor;
	public AnimationClip m_ActorMotion;
}
