// Part of the engine stand-in (not Unity's code): builds prefabs and scenes from their JSON files.
// An object is {"name", "active" (default true), "rect": {RectTransform members}, "components": [{"type":
// "ClassName", member: value, ...}], "children": [...]}; a scene is {"objects": [...]}. A Button's
// "onClick": ["ClassName.Method"] is bound, once the whole file is built, to the first component of that class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class SceneLoader
    {
        static readonly JsonSerializer s_serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        });
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        /// <summary>A prefab asset: inactive in the hierarchy, outside the scene.</summary>
        internal static GameObject LoadPrefab(string file)
        {
            var binds = new List<(Button, string)>();
            var root = Build(JObject.Parse(File.ReadAllText(file)), null, binds);
            Bind(new List<GameObject> { root }, binds);
            return root;
        }

        /// <summary>The scene's root objects, built but not yet in the scene nor awoken.</summary>
        internal static List<GameObject> LoadScene(string file)
        {
            var binds = new List<(Button, string)>();
            var roots = JObject.Parse(File.ReadAllText(file))["objects"].Select(o => Build((JObject)o, null, binds)).ToList();
            Bind(roots, binds);
            return roots;
        }

        static GameObject Build(JObject json, Transform parent, List<(Button, string)> binds)
        {
            var go = new GameObject((string)json["name"], true) { m_active = (bool?)json["active"] ?? true };
            if (parent != null)
            {
                go.m_asset = false;
                go.m_transform.m_parent = parent;
                parent.m_children.Add(go.m_transform);
            }
            if (json["rect"] is JObject rect) Populate(rect, go.m_transform);
            var listed = new HashSet<Component> { go.m_transform };
            foreach (JObject cj in json["components"] ?? new JArray())
            {
                var type = FindType((string)cj["type"]);
                // A component that RequireComponent already added is the one listed, not a second one.
                var c = type == typeof(RectTransform) ? go.m_transform
                    : go.m_components.FirstOrDefault(x => x.GetType() == type && !listed.Contains(x)) ?? go.AddComponent(type);
                listed.Add(c);
                if (cj["onClick"] is JArray calls)
                    foreach (var call in calls) binds.Add(((Button)c, (string)call));
                Populate(new JObject(cj.Properties().Where(p => p.Name != "type" && p.Name != "onClick")), c);
            }
            foreach (JObject child in json["children"] ?? new JArray()) Build(child, go.m_transform, binds);
            return go;
        }

        static void Populate(JObject json, object target)
        {
            using (var reader = json.CreateReader()) s_serializer.Populate(reader, target);
        }

        /// <summary>Binds each "ClassName.Method" to the first component of that class in the built objects.</summary>
        static void Bind(List<GameObject> roots, List<(Button, string)> binds)
        {
            var objects = new List<GameObject>();
            foreach (var root in roots) Engine.Walk(root, objects);
            foreach (var (button, call) in binds)
            {
                int dot = call.LastIndexOf('.');
                var type = FindType(call.Substring(0, dot));
                var target = objects.SelectMany(o => o.m_components).First(type.IsInstanceOfType);
                MethodInfo method = null;
                for (var t = target.GetType(); method == null; t = t.BaseType)
                    method = t.GetMethod(call.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                button.onClick.AddPersistentListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method));
            }
        }

        /// <summary>The component class of that name (or full name) in the stand-in or in an assembly using it.</summary>
        static Type FindType(string name)
        {
            if (s_types.TryGetValue(name, out var found)) return found;
            try { Assembly.Load("Assembly-CSharp"); } catch (FileNotFoundException) { }
            var stubs = typeof(Object).Assembly;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                if (a == stubs || a.GetReferencedAssemblies().Any(r => r.Name == stubs.GetName().Name))
                    foreach (var t in a.GetTypes())
                        if (typeof(Component).IsAssignableFrom(t) && (t.Name == name || t.FullName == name))
                            return s_types[name] = t;
            throw new InvalidOperationException($"No component class '{name}'");
        }
    }
}
