// Stand-in for the Unity engine: Resources. Text assets and sprites come from the files of the
// project's Resources/ folder, named by file name without extension; prefabs and other assets
// are the ones the host registers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string _text;

        public TextAsset(string text) { _text = text; }

        public string text { get { return _text; } }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static readonly string[] images = { ".png", ".jpg", ".jpeg" };

        /// <summary>Host-only: the Resources folder; by default the one copied beside the program.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Host-only: an asset under that path, ahead of the files.</summary>
        public static void Register(string path, Object asset)
        {
            asset.name = Path.GetFileName(path);
            assets[path] = asset;
        }

        /// <summary>Host-only: a prefab built outside any scene; its scripts wake in its copies only.</summary>
        public static void RegisterPrefab(string path, Action<GameObject> build)
        {
            Register(path, Engine.BuildAsset(Path.GetFileName(path), build));
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o;
            if (!assets.TryGetValue(path, out o))
            {
                string dir = Path.Combine(Root, Path.GetDirectoryName(path));
                if (Directory.Exists(dir))
                    foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                        if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
                        {
                            o = FromFile(file);
                            assets[path] = o;
                            break;
                        }
            }
            return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> found = new List<Object>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir))
                    Load(Path.Combine(path, Path.GetFileNameWithoutExtension(file)), typeof(Object));
            foreach (KeyValuePair<string, Object> a in assets)
                if (Path.GetDirectoryName(a.Key) == path.TrimEnd('/') && systemTypeInstance.IsInstanceOfType(a.Value)) found.Add(a.Value);
            return found.ToArray();
        }

        private static Object FromFile(string file)
        {
            Object o = Array.IndexOf(images, Path.GetExtension(file).ToLowerInvariant()) >= 0 ? (Object)new Sprite() : new TextAsset(File.ReadAllText(file));
            o.name = Path.GetFileNameWithoutExtension(file);
            return o;
        }
    }
}
