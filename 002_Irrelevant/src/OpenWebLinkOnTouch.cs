/*
 * On click, opens m_URL unless m_isEnabled was cleared, as MainMenuPage does when its button 1 is
 * pressed.
 */
using UnityEngine;

public class OpenWebLinkOnTouch : MonoBehaviour
{
    public string m_URL = string.Empty;

	[HideInInspector]
	public bool m_isEnabled=true;

    void OnClicked()
	{
		if(!this.m_isEnabled) return;

		Debug.Log("Opening URL : " + m_URL);
		Application.OpenURL(m_URL);
	}
}
