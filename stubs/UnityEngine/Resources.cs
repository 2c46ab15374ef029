// Stand-in for the Unity engine's Resources (not Unity's code): assets from the Resources folder beside the
// program, cached by path. A TextAsset is path.json, a GameObject the prefab path.prefab (an inactive asset
// object), a Sprite or AudioClip a blank placeholder named by the path when path.png or path.wav exists.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> s_cache = new Dictionary<(Type, string), Object>();

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Clear() => s_cache.Clear();

        /// <summary>The asset at the path, whatever its type (text, prefab, sprite or clip, in that order).</summary>
        public static Object Load(string path)
            => Load<TextAsset>(path) ?? Load<GameObject>(path) ?? Load<Sprite>(path) ?? (Object)Load<AudioClip>(path);

        public static T Load<T>(string path) where T : Object => (T)LoadAsset(path, typeof(T));

        /// <summary>The sprite at the path (a placeholder is one sprite), or none.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var asset = Load<T>(path);
            return asset != null ? new[] { asset } : new T[0];
        }

        internal static Object LoadAsset(string path, Type type)
        {
            if (s_cache.TryGetValue((type, path), out var asset)) return asset;
            var file = Path.Combine(Root, path);
            if (type == typeof(TextAsset) && File.Exists(file + ".json"))
                asset = new TextAsset(File.ReadAllText(file + ".json")) { name = Path.GetFileName(path) };
            else if (type == typeof(GameObject) && File.Exists(file + ".prefab"))
                asset = SceneLoader.LoadPrefab(file + ".prefab");
            else if (type == typeof(Sprite) && File.Exists(file + ".png"))
                asset = new Sprite { name = path };
            else if (type == typeof(AudioClip) && File.Exists(file + ".wav"))
                asset = new AudioClip { name = path, length = 1 };
            if (asset != null) s_cache[(type, path)] = asset;
            return asset;
        }

        /// <summary>Every T of the live objects and of the loaded prefab assets, inactive ones included.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var objects = Engine.Hierarchy();
            foreach (var asset in s_cache.Values)
                if (asset is GameObject prefab) Engine.Walk(prefab, objects);
            var list = new List<T>();
            foreach (var go in objects)
            {
                if (go is T g) list.Add(g);
                foreach (var c in go.m_components)
                    if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }
    }
}
