namespace Pathfinding
{
  /// <summary>
  ///     The number of node neighbours that should be checked for a specific amount
  ///     of neighbour nodes.
  /// </summary>
  public enum NumNeighbours
  {
    /// <summary>
    ///     Six node neighbours are checked from closest X,Z positions - 
    ///     there are six neighbours we are talking about.
    /// </summary>
    Six = 0,
    /// <summary>
    ///     Eight neighbours are checked for the target node.
    /// </summary>
    Eight = 1
  }
}
