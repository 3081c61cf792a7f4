// Stand-in for the Unity engine's rotations and colliders, kept as plain data.
namespace UnityEngine
{
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        /// <summary>Kept as the Euler angles themselves: nothing here turns a rotation into a picture.</summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(x, y, z, 1);
        /// <summary>One rotation after the other: the angles add up.</summary>
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.x + b.x, a.y + b.y, a.z + b.z, 1);
    }

    public partial class Transform
    {
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public void Rotate(Vector3 axis, float angle) => rotation *= Quaternion.Euler(axis.x * angle, axis.y * angle, axis.z * angle);
    }

    public partial class Object
    {
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copy = Instantiate(original);
            if (copy is GameObject go) go.transform.SetParent(parent);
            return copy;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Collider2D : Behaviour { }
}
