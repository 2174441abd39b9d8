/// <summary>
/// The named joysticks of the InputManager interface; the touch managers fill slots 0, 1 and 2 by these values.
/// </summary>
public enum GameJoystick { Movement = 0, Steering = 1, Camera = 2 };
