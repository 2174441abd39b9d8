namespace Pathfinding
{
  /// <summary>
  ///     This enum describes what data any <see cref="IPathModifier"/> takes as input, 
  ///     and what data is returns as output.
  /// </summary>
  [System.Flags]
  public enum ModifierData
  {
    /// <summary>
    /// All sets every bit, so it also covers flags added later.
    /// </summary>
    All = ~0,
    StrictNodePath = 1 << 0,
    NodePath = 1 << 1,
    StrictVectorPath = 1 << 2,
    VectorPath = 1 << 3,
    Original = 1 << 4,
    None = 0,

    /// <summary>
    /// Nodes combines bits 1 and 2, giving 3; Vector combines bits 4 and 8, giving 12.
    /// </summary>
    Nodes = StrictNodePath | NodePath,
    Vector = StrictVectorPath | VectorPath
  }
}
