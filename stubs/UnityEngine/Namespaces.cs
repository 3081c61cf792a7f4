// Stand-in for namespaces of the Unity engine that the parts import without using a type from them.
namespace UnityEngine.Rendering
{
    internal static class NamespaceMarker { }
}
