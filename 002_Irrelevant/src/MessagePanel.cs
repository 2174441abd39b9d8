/*
 * Places a SpriteText panel at one of three fixed local positions chosen by _loc, with a text
 * width limit for each. ShowMessage sets the text and the location together.
 */
using UnityEngine;

public class MessagePanel : MonoBehaviour {

	private SpriteText _sText;
	public Vector3 _position;
	private Quaternion _rotation;
	public MsgLocation _loc;

	void Start () {
		_sText = (SpriteText)GetComponent("SpriteText");
	}
	
	void Update () {
		// Placement is reapplied every frame, so a new _loc moves the panel on the next frame; a
		// MsgLocation other than these three leaves it where it was.
		SetPanelLocation(_loc);
	}
	
	/// <summary>
	/// Show the message with the specified str and loc.
	/// </summary>
	/// <param name='str'>
	/// Message string to show.
	/// </param>
	/// <param name='loc'>
	/// Panel location to show (use MsgLocation class).
	/// </param>
	public void ShowMessage(string str, MsgLocation loc)
	{
		// _sText is looked up in Start, so this call needs Start to have run first.
		_sText.Text = str;
		_loc = loc;
	}

	/// <summary>
	/// Set the panel location.
	/// </summary>
	/// <param name='pos'>
	/// location position from MsgLocation class.
	/// </param>
	private void SetPanelLocation (MsgLocation pos) {
		_position = Vector3.zero;
		_position.x = 208.5749f; //the chunk valley is at 200

		if (pos == MsgLocation.TOP_LEFT)
		{
			_position.y = 37f;
			_position.z = -48f;
			// The top corners wrap text at width 50 and the bottom center at 90.
			_sText.maxWidth = 50;
			transform.localPosition = _position;
		}
		else if (pos == MsgLocation.TOP_RIGHT)
		{
			_position.y = 37f;
			_position.z = -20f;
			_sText.maxWidth = 50;
			transform.localPosition = _position;
		}
		else if (pos == MsgLocation.BOTTOM_CENTER)
		{
			_position.y = -13f;
			_position.z = -32f;
			_sText.maxWidth = 90;			
			transform.localPosition = _position;
		}
	}
}
