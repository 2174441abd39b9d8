/*
 * An abstract base for joystick controls with the same Initialize, HandleTouch, OnInputUpdate and
 * OnGUI cycle as the buttons, plus an axis query.
 */
using UnityEngine;

[System.Serializable()]
public abstract class inputJoystick {

	public abstract void Initialize(float a_scalFactor);
	public abstract bool HandleTouch(Touch touch);
	public abstract void OnInputUpdate();
	public abstract void OnGUI();

	public abstract Vector2 getAxis();

	public bool m_isEnabled{
		get;set;
	}

	public virtual void setState (bool a_state){

	}
}
