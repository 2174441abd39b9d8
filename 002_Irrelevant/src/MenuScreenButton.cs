/*
 * Serializable pair of button-holder objects, editable in inspector arrays such as m_menuScreens.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MenuScreenButton
{
    public GameObject m_activeButtonHolder;
    public GameObject m_parentButtonHolder;


}
