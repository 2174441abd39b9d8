/*
 * Comic-panel actor that also holds a parent object for a camera.
 */
using System;
using UnityEngine;


[Serializable]
public class ComicPanelCamera : ComicPanelActor
{
	public GameObject m_CameraParent;

}
