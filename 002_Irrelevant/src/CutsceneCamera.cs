/*
 * Cutscene actor plus the camera parent handed to the cutscene camera provider.
 */
using System;
using UnityEngine;

[Serializable]
public class CutsceneCamera : CutsceneActor
{
    public GameObject m_CameraParent;
}
