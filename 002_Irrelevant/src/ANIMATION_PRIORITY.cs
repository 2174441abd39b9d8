/// <summary>
/// Animation layers of the weapon clips, above the locomotion layers.
/// </summary>
public enum ANIMATION_PRIORITY { AIM_IDLE = 110, SHOOT = 112, RELOAD = 114 }
