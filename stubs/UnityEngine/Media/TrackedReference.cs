// Stand-in for the Unity engine (UnityEngine): a reference to engine-side state (an AnimationState)
// that compares equal to null once that state is gone (its clip removed).
namespace UnityEngine
{
    public class TrackedReference
    {
        internal bool m_removed;

        internal TrackedReference() { }

        static bool IsNull(TrackedReference r) { return ReferenceEquals(r, null) || r.m_removed; }

        public static bool operator ==(TrackedReference x, TrackedReference y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(TrackedReference x, TrackedReference y) { return !(x == y); }

        public static implicit operator bool(TrackedReference exists) { return !IsNull(exists); }

        public override bool Equals(object o)
        {
            if (o == null) return IsNull(this);
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
    }
}
