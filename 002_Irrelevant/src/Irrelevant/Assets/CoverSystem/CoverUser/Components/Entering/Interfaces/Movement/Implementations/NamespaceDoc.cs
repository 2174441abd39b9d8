namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Implementations
{
    /// <summary>
    /// Namespace of the cover movement implementations, imported by CoverPlayerProvider; the movement
    /// provider it drives stands in Movement.Interfaces.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
