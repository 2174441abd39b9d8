/// <summary>
/// Screens of the prototype menu.
/// </summary>
public enum Menu { MainMenu, OptionMenu, ControlMenu, StoryMenu, SoundMenu };
