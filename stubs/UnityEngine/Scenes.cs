// Stand-in for the Unity engine's scene loading: there is one scene here, so every object outlives it.
namespace UnityEngine
{
    public partial class Object
    {
        public static void DontDestroyOnLoad(Object target) { }
    }
}
