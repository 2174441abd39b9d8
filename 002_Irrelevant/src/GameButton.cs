/// <summary>
/// The named buttons of the InputManager interface. Numbered from 0 without gaps: the touch
/// manager sizes and indexes its tables by these values, and scenes store them.
/// </summary>
public enum GameButton { Fire1, Pause, Jump, Crouch, Turret, WeaponToggle, Accel, Reverse, Horn, Reset };
