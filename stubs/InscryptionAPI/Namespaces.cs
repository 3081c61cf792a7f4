// Stand-in for namespaces of the modding library that the parts import without using a type from them.
namespace APIPlugin { internal static class NamespaceMarker { } }
namespace InscryptionAPI.Guid { internal static class NamespaceMarker { } }
namespace InscryptionAPI.Dialogue { internal static class NamespaceMarker { } }
namespace InscryptionAPI.TalkingCards { internal static class NamespaceMarker { } }
namespace InscryptionAPI.Encounters { internal static class NamespaceMarker { } }
namespace InscryptionAPI.Saves { internal static class NamespaceMarker { } }
namespace InscryptionAPI.Ascension { internal static class NamespaceMarker { } }
namespace InscryptionAPI.Sound { internal static class NamespaceMarker { } }
namespace InscryptionAPI.Slots { internal static class NamespaceMarker { } }
namespace InscryptionAPI.Helpers.Extensions { internal static class NamespaceMarker { } }
