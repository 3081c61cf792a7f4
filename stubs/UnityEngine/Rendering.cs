// Stand-in for the Unity engine's materials, renderers, animation curves and asset bundles, as plain data.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A material: its shader's texture slots and the textures set in them.</summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures;

        public Material() { textures = new Dictionary<string, Texture> { ["_MainTex"] = null, ["_EmissionMap"] = null }; }
        public Material(Material source) { textures = new Dictionary<string, Texture>(source.textures); name = source.name; }

        public bool HasProperty(string name) => textures.ContainsKey(name);
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
    }

    public class Renderer : Component
    {
        private Material instance;
        /// <summary>This renderer's own copy of its material, made on first use.</summary>
        public Material material { get => instance ??= new Material(sharedMaterial ?? new Material()); set => instance = value; }
        public Material sharedMaterial { get; set; }
    }

    public class AnimationCurve
    {
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve();
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }

    /// <summary>An asset bundle read from a file; the stand-in's bundle file names one asset a line.</summary>
    public class AssetBundle : Object
    {
        private List<string> assets;

        public static AssetBundle LoadFromFile(string path) =>
            File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path), assets = File.ReadAllLines(path).Select(l => l.Trim()).ToList() } : null;

        public T LoadAsset<T>(string name) where T : Object, new() =>
            assets.Contains(name) ? new T { name = Path.GetFileNameWithoutExtension(name) } : null;
    }
}
