// Stand-in for the Unity engine's sprite renderers and audio loading: plain data, nothing is drawn or
// played.
using System.IO;

namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public int sortingOrder { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>A sound source: it holds its clip; playing sounds nothing here.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float spatialBlend { get; set; }
        public void Play() { }
    }

    /// <summary>A load from a URL, done at once.</summary>
    public class WWW
    {
        public string url { get; }
        public WWW(string url) { this.url = url; }
        private string file => url.StartsWith("file://") ? url.Substring("file://".Length) : url;
        public bool isDone => true;
        public string error => File.Exists(file) ? null : "cannot read " + url;
        /// <summary>The clip of a WAV file: its length is the data chunk's size over the bytes a second in its header.</summary>
        public AudioClip GetAudioClip(bool threeD, bool stream)
        {
            byte[] wav = File.ReadAllBytes(file);
            return new AudioClip { name = Path.GetFileNameWithoutExtension(url), length = (float)System.BitConverter.ToInt32(wav, 40) / System.BitConverter.ToInt32(wav, 28) };
        }
    }
}
