using UnityEngine;
using System.Collections;

public class GUIMission : MonoBehaviour
{
	string m_str = string.Empty;
	// Use this for initialization
	void Start ()
	{
	

		
	}
	/// <summary>
	/// Sets the message, which the coroutine shows for five seconds and then clears; overlapping
	/// calls each clear the text on their own schedule.
	/// </summary>
	public void showMessage(string msg){
		m_str = msg;
		StartCoroutine("DisableGUI");
	}
	IEnumerator DisableGUI()
	{
		guiText.text = m_str;
		yield return new WaitForSeconds (5);
		guiText.text = string.Empty;
	}
}
