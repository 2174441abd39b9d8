// The namespace the player providers import; nothing in it is used.
namespace CS.Animation
{
}
