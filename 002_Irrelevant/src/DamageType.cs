/// <summary>
/// What dealt a WeaponDamage hit.
/// </summary>
public enum DamageType { Bullet, Explosion }
