/*
 * Names three collider shapes with implied ordinals: Sphere 0, Capsule 1, Ray 2.
 */
namespace Pathfinding
{
  public enum ColliderType {
    Sphere,
    Capsule,
    Ray
  }
}
