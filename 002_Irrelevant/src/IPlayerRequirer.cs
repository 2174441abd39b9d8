/// <summary>
/// Marks a script that needs the player.
/// </summary>
public interface IPlayerRequirer
{
}
