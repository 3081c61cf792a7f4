// Stand-in for the Unity engine's object ids: each object gets its own number when it is made.
namespace UnityEngine
{
    public partial class Object
    {
        private static int lastInstanceId;
        private readonly int instanceId = System.Threading.Interlocked.Increment(ref lastInstanceId);

        public int GetInstanceID() => instanceId;
    }
}
