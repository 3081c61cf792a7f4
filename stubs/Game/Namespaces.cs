// Stand-in for namespaces of the card game's assembly that the parts import without using a type from them.
namespace GBC
{
    internal static class NamespaceMarker { }
}
namespace Pixelplacement.TweenSystem
{
    internal static class NamespaceMarker { }
}
