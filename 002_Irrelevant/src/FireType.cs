/// <summary>
/// How a Weapon shoots: a raycast hit (the default) or a physical projectile prefab.
/// </summary>
public enum FireType { RAYCAST, PHYSIC_PROJECTILE }
