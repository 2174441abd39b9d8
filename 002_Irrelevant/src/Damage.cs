/*
 * Serializable tag-to-damage range entry; minDamage defaults to 10 and maxDamage to 20.
 */
using System;

/// <summary>
/// Class that defines an amount of damage to be dealt 
/// when an object is encountered with a particular tag
/// </summary>
[Serializable]
public class Damage
{
    public string tag = string.Empty;
    public int minDamage = 10;
    public int maxDamage = 20;
}
