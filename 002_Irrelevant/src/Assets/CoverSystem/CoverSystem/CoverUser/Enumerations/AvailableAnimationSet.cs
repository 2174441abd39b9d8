namespace Assets.CoverSystem.CoverSystem.CoverUser.Enumerations
{
    /// <summary>
    ///     The set of animations that is available to a cover user.
    /// </summary>
    public enum AvailableAnimationSet
    {
        /// <summary>
        /// Values are explicit, so serialized numbers stay stable if members are reordered.
        /// </summary>
        FullCoverAnimations = 0,
        BasicMovementAnimations = 1,
        NoAnimations = 2
    }
}
