/// <summary>
/// A thug car's vehicle controller: the player car's CarControl under the thug car's name.
/// </summary>
public class Thug_CarControl : CarControl
{
}
