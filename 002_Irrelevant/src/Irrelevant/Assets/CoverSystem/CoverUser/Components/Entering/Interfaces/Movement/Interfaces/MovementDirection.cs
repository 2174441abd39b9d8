namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces
{
    /// <summary>
    ///     The sideways direction in which an actor moves in cover.
    /// </summary>
    public enum MovementDirection
    {
        /// <summary>
        ///     Movement to the left.
        /// </summary>
        Left = -1,
        /// <summary>
        ///     Movement to the right.
        /// </summary>
        Right = 1
    }
}
