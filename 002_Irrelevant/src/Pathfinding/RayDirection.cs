namespace Pathfinding
{
  /// <summary>
  ///     The measuring direction from a giving node Y index coordinates distance.
  /// </summary>
  public enum RayDirection
  {
    /// <summary>
    ///     Upward Y axis.
    /// </summary>
    Up,
    /// <summary>
    ///     Downward Y axis.
    /// </summary>
    Down,
    /// <summary>
    ///     Both upward and downward directions of the Y axis.
    /// </summary>
    Both
  }
}
