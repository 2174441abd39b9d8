// Namespace of the cover providers, imported by CoverCameraProvider; the providers it uses stand
// in the Entering.Interfaces namespaces.
namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Providers
{
}
