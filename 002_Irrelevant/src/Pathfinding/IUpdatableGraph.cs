namespace Pathfinding
{
    /// <summary>
    ///     Interface for graphs that will be updated using graph updates.
    /// </summary>
	public interface IUpdatableGraph {
		/**
		 * Update an area according to the settings in \a o.
		 * The navmesh(es) should be recalculated according to the bounding box specified \a o.
		 * \astarpro
		 */
		void UpdateArea (GraphUpdateObject o);
	}
}
