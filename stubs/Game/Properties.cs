// Stand-in assembly settings: the modding library stand-in keeps its extended card properties on the card info.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("InscryptionAPI")]
