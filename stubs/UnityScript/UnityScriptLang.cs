// Stand-in for UnityScript's runtime library: test.cs imports UnityScript.Lang but uses nothing
// from it, and no package serves it, so the namespace stands empty.
namespace UnityScript.Lang
{
}
