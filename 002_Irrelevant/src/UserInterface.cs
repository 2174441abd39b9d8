// The user interface types.
namespace UserInterface
{
}
