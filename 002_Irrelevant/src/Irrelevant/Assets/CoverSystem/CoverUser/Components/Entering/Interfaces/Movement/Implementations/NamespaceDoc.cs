// Namespace of the cover movement implementations, imported by CoverPlayerProvider; the movement
// provider it drives stands in Movement.Interfaces.
namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Implementations
{
}
