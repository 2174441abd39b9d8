/// <summary>
/// Two kinds, Linear and Follow, with implied ordinals 0 and 1.
/// </summary>
public enum ThugRPGType
{
    Linear,
    Follow
}
