// Stand-in for the engine's rigid bodies: a plain component (nothing falls here).
namespace UnityEngine
{
    public class Rigidbody : Component { }
}
