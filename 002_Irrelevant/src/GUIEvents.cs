using UnityEngine;
using System.Collections;

public class GUIEvents : MonoBehaviour
{
	string m_str = string.Empty;
	// Use this for initialization
	void Start ()
	{
	

		
	}
	/// <summary>
	/// A call made while an earlier message is showing starts a second coroutine. The earlier one
	/// still clears the text four seconds after it began.
	/// </summary>
	public void showMessage(string msg){
		m_str = msg;
		StartCoroutine("DisableGUI");
	}
	
	public void Reset(){
		guiText.text = string.Empty;
	}
	
	IEnumerator DisableGUI()
	{
		guiText.text = m_str;
		yield return new WaitForSeconds (4);
		guiText.text = string.Empty;
	}
}
