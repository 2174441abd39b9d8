// The cover package's original namespace for the entering interfaces, imported by
// BasicCoverEnteringProvider; the interfaces themselves now stand in
// Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.
namespace Assets.Cover_System.Cover_System.CoverUser.Components.Entering.Interfaces
{
}
