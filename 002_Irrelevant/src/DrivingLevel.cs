using UnityEngine;

/// <summary>
/// Defines a Driving based level Manager. Assings the level to a driving level
/// </summary>

public class DrivingLevel : GameLevel
{
    /// <summary>
    /// Must be assigned in the scene; AddMarker forwards to it without a null check.
    /// </summary>
    public PickUpMarker _pickUPMarker;
    public override void Awake()
    {
        base.Awake();
    }

    public void AddMarker(Transform _PickUpObject, MarkerType type)
    {
        _pickUPMarker.AddMarker(_PickUpObject, type);
    }
}
