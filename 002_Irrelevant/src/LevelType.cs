/// <summary>
/// Kind of a level in the level table: front-end screens and menus, or a game level (saved and unlocked on entry).
/// </summary>
public enum LevelType { Menu, Game };
