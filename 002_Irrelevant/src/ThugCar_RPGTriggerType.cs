/// <summary>
/// Normal and End name the two trigger kinds; ordinals 0 and 1 are implied, so reordering changes
/// stored values.
/// </summary>
public enum ThugCar_RPGTriggerType
{
    Normal,
    End
}
