// Stand-in for the engine's object search over everything loaded, the active state as seen in the scene
// (there is no nesting of active states here), and dividing a vector.
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.Behaviours.OfType<T>().Where(b => b != null).ToArray();
    }

    public partial class GameObject
    {
        public bool activeInHierarchy => activeSelf;
    }

    public partial struct Vector3
    {
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }
}
