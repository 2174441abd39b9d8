using UnityEngine;

/*
 * Helper class to cast the Damage class depending on weapon used
 * Defines the type of damage being dealt    
 */ 

public abstract class WeaponDamage
{
    /// <summary>
    /// The damager is the object that dealt the damage, either the player or an enemy. Each
    /// subclass sets damageType.
    /// </summary>
    public float damage;
    
    //Player, Enemy
    public GameObject damager;
    public DamageType damageType;

    public WeaponDamage(float a_damage, GameObject a_damager)
    {
        damage = a_damage;
        damager = a_damager;
    }
}

public class BulletDamage : WeaponDamage
{
    //Raycast from barrell
    public Ray ray;

    //Raycast hit
    public RaycastHit hit;
    
    public WeaponName weapon;

    /// <summary>
    /// This keeps both the firing ray and the hit, so receivers can use the direction and the point
    /// of contact.
    /// </summary>
    public BulletDamage(float a_damage, GameObject a_damager, Ray a_ray, RaycastHit a_hit, WeaponName a_weapon) : base(a_damage, a_damager)
    {
        damageType = DamageType.Bullet;
        ray = a_ray;
        hit = a_hit;
        weapon = a_weapon;
    }
}

public class ExplosionDamage : WeaponDamage
{
    public Vector3 explosionPos;
    public float power;
    public float radius;
    public bool affectPosition;

    /// <summary>
    /// affectPosition defaults to true, which lets receivers move whatever they hit unless told not
    /// to.
    /// </summary>
    public ExplosionDamage(float a_damage, GameObject a_damager, Vector3 a_pos, float a_power, float a_radius, bool a_affectPos = true) : base(a_damage, a_damager)
    {
        damageType = DamageType.Explosion;
        explosionPos = a_pos;
        power = a_power;
        radius = a_radius;
        affectPosition = a_affectPos;
    }

}
