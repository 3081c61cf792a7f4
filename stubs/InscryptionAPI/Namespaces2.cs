// Stand-in for more namespaces of the modding library that the parts import without using a type from them.
namespace InscryptionAPI.Regions { internal static class NamespaceMarker { } }
namespace InscryptionAPI.Items { internal static class NamespaceMarker { } }
namespace InscryptionAPI.Artifact { internal static class NamespaceMarker { } }
