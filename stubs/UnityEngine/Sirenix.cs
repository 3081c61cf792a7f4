// Stand-in for the Sirenix utilities namespace that the game ships and the parts import without using a type from it.
namespace Sirenix.Utilities { internal static class NamespaceMarker { } }
