// Stand-in for BepInEx's chainloader: loads every plugin DLL under the plugins folder, orders the plugin
// classes by their dependencies, creates each once and calls its Awake.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        private static readonly ManualLogSource Log = new ManualLogSource("BepInEx");
        public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();
        public static GameObject ManagerObject { get; private set; }
        internal static PluginInfo Creating;
        /// <summary>The stand-in's own hook: raised after each plugin's Awake, so the host can show what it registered.</summary>
        public static event Action<PluginInfo> PluginLoaded;

        /// <summary>Loads the plugins under <paramref name="pluginPath"/>, and those in <paramref name="loaded"/> (assemblies already in the process).</summary>
        public static void Start(string pluginPath, params Assembly[] loaded)
        {
            Paths.PluginPath = Path.GetFullPath(pluginPath);
            AssemblyLoadContext.Default.Resolving += (ctx, name) =>
            {
                var file = Directory.GetFiles(Paths.PluginPath, name.Name + ".dll", SearchOption.AllDirectories).FirstOrDefault();
                return file == null ? null : ctx.LoadFromAssemblyPath(file);
            };
            var assemblies = loaded.Select(a => (a, a.Location)).ToList();
            foreach (var file in Directory.GetFiles(Paths.PluginPath, "*.dll", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                var name = AssemblyName.GetAssemblyName(file).Name;
                var already = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
                assemblies.Add((already ?? AssemblyLoadContext.Default.LoadFromAssemblyPath(file), file));
            }

            var found = new Dictionary<string, PluginInfo>();
            foreach (var (assembly, location) in assemblies)
                foreach (var type in assembly.GetTypes().Where(t => typeof(BaseUnityPlugin).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    var meta = type.GetCustomAttribute<BepInPlugin>();
                    if (meta == null) continue;
                    // Here the first class found keeps a GUID, in ordinal file order. BepInEx
                    // instead keeps the highest version of a duplicated GUID and skips the older
                    // ones.
                    if (found.ContainsKey(meta.GUID) || PluginInfos.ContainsKey(meta.GUID))
                    {
                        Log.LogWarning($"Skipping {type.FullName}: a plugin with GUID {meta.GUID} is loaded already");
                        continue;
                    }
                    found[meta.GUID] = new PluginInfo
                    {
                        Metadata = meta, Type = type, Location = location,
                        Dependencies = type.GetCustomAttributes<BepInDependency>().ToList()
                    };
                }

            ManagerObject ??= new GameObject("BepInEx_Manager");
            var visiting = new HashSet<string>();
            foreach (var guid in found.Keys.OrderBy(g => g, StringComparer.Ordinal).ToList())
                Load(guid, found, visiting);
        }

        private static bool Load(string guid, Dictionary<string, PluginInfo> found, HashSet<string> visiting)
        {
            if (PluginInfos.ContainsKey(guid)) return true;
            if (!found.TryGetValue(guid, out var info) || !visiting.Add(guid)) return false;
            foreach (var dep in info.Dependencies)
            {
                bool ok = found.ContainsKey(dep.DependencyGUID) ? Load(dep.DependencyGUID, found, visiting) : PluginInfos.ContainsKey(dep.DependencyGUID);
                if (!ok && (dep.Flags & BepInDependency.DependencyFlags.HardDependency) != 0)
                {
                    Log.LogError($"Could not load [{info.Metadata.Name} {info.Metadata.Version}] because it has a missing dependency: {dep.DependencyGUID}");
                    found.Remove(guid);
                    return false;
                }
            }
            Log.LogInfo($"Loading [{info.Metadata.Name} {info.Metadata.Version}]");
            PluginInfos[guid] = info;
            Creating = info;
            try
            {
                info.Instance = (BaseUnityPlugin)ManagerObject.AddComponent(info.Type);
            }
            catch (Exception e)
            {
                // A plugin whose creation throws stays in PluginInfos and still raises
                // PluginLoaded, so plugins depending on it go on to load. BepInEx removes it from
                // PluginInfos and marks it invalid.
                Log.LogError($"Error loading [{info.Metadata.Name}]: {(e as TargetInvocationException)?.InnerException ?? e}");
            }
            finally { Creating = null; }
            PluginLoaded?.Invoke(info);
            return true;
        }
    }
}
