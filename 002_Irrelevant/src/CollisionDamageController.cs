/*
 * Deals random damage to its own object when it collides with something whose tag matches an entry
 * in CollisionDamages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attach this to any entity that should receive damage when it colides
/// with an object with a certain tag
/// </summary>
public class CollisionDamageController : MonoBehaviour
{
    public List<Damage> CollisionDamages;

    protected void OnCollisionEnter(Collision collision)
    {
        string tag = collision.gameObject.tag;

        foreach (var damage in CollisionDamages)
        {
            if (damage.tag == tag)
            {
                // Integer Random.Range excludes the maximum, so 10 and 20 give 10 to 19. Entries
                // that share a tag each apply their damage.
                int finalDamage = UnityEngine.Random.Range(damage.minDamage, damage.maxDamage);
                gameObject.SendMessage("ApplyDamage", finalDamage);
            }
        }
    }
}
