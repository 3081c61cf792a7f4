// Stand-in for the Unity engine's lookup of a component by its type name, and the spaces a rotation is given in.
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public partial class GameObject
    {
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
    }

    public partial class Component
    {
        public Component GetComponent(string type) => gameObject.GetComponent(type);
    }
}
