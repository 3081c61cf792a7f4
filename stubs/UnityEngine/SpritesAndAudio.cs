// Stand-in for the Unity engine's sprite renderers and audio loading: plain data, nothing is drawn or
// played.
using System.IO;

namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public int sortingOrder { get; set; }
    }

    public class AudioClip : Object { }

    /// <summary>A load from a URL, done at once.</summary>
    public class WWW
    {
        public string url { get; }
        public WWW(string url) { this.url = url; }
        public bool isDone => true;
        public AudioClip GetAudioClip(bool threeD, bool stream) => new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
    }
}
