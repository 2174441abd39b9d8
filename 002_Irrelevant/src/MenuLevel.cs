using UnityEngine;

/// <summary>
/// Defines a Menu based level Manager. Level contains only Menu structures that have the capability to pause/resume, hence the Canpause of the MenuLevel is limited to returning false
/// </summary>
public abstract class MenuLevel : LevelManager 
{
    public override void Awake()
    {
        base.Awake();
        Debug.Log("MenuLevel awake");
    }

    /// <summary>
    /// Menu levels never pause, and sealing keeps subclasses from changing that.
    /// </summary>
    public sealed override bool CanPause()
    {
        return false;
    }
}
