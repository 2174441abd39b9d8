namespace Pathfinding
{
  /// <summary>
  ///     The closest node to a position can be chosen either by closest over node X and Z, or closest X,Z and Y coords.
  ///     Layered tiled grid navmeshes are one example of where this is used rather than nearest XYZ.
  /// </summary>
  public enum NearestNodePriority
  {
    /// <summary>
    ///     Will only find the closest node over a limited node span of the target raycast node.
    ///     
    ///     Is meant for setting a node, if possible, and doesn't concern whether a node is a really bad
    ///     choice on the input node, even though it may be a close
    ///     choice over the x and z node.
    /// 
    ///     This is useful when prioritizing speed over accuracy.
    /// 
    ///     You can use this, for example, to check if a specific node can be picked up from a node, as a first iteration.
    /// 
    ///     Again: We are talking about how the generic non-accurate distance measurement implementation looks at what is closest.
    /// </summary>
    ReallyLow    = 20,
    /// <summary>
    /// Numbers run from 20 (ReallyLow) down to 0 (ReallyHigh), so a smaller value means a higher
    /// priority; code comparing them must keep that inverse order.
    /// </summary>
    Low          = 8,
    Normal       = 5,
    High         = 1,
    ReallyHigh   = 0
  }
}
