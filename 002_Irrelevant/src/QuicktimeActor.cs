/*
 * Pairs a scene object with the Animation that QuicktimeSequence stops during setup.
 */
using System;
using UnityEngine;


[Serializable]
public class QuicktimeActor
{
	public GameObject m_actor;
	public Animation m_actorAnim;
}
