// Stand-in for the Unity engine's player loop and object store (not Unity's code): the live root objects, the
// life cycle calls (by reflection), Instantiate's copy, deferred destroys, scene loads and the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> s_sceneRoots = new List<GameObject>();
        internal static readonly List<GameObject> s_keptRoots = new List<GameObject>();
        internal static string s_sceneName;
        internal static string s_pendingScene;
        static readonly List<Object> s_toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // ---- hierarchy

        /// <summary>Every live object in hierarchy order: scene roots, then DontDestroyOnLoad roots, depth first.</summary>
        internal static List<GameObject> Hierarchy()
        {
            var list = new List<GameObject>();
            foreach (var root in s_sceneRoots) Walk(root, list);
            foreach (var root in s_keptRoots) Walk(root, list);
            return list;
        }

        internal static void Walk(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var child in go.m_transform.m_children) Walk(child.gameObject, list);
        }

        static List<Behaviour> Behaviours()
        {
            var list = new List<Behaviour>();
            foreach (var go in Hierarchy())
                foreach (var c in go.m_components)
                    if (c is Behaviour b) list.Add(b);
            return list;
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_sceneRoots.Remove(go);
            s_keptRoots.Remove(go);
        }

        internal static void KeepOnLoad(Object target)
        {
            var root = (target is Component c ? c.gameObject : (GameObject)target).m_transform.root.gameObject;
            if (s_sceneRoots.Remove(root)) s_keptRoots.Add(root);
            root.m_kept = true;
        }

        // ---- life cycle

        static MethodInfo Method(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
            return s_methods[(type, name)] = m;
        }

        /// <summary>Calls a life cycle method if the class chain has it; an exception is logged, as the engine does.</summary>
        static void Call(Behaviour mb, string name)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return;
            // The return value is dropped, so a Start declared as IEnumerator does not run as a
            // coroutine here, while Unity starts it as one.
            try { m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static void Awake(Behaviour mb)
        {
            if (mb.m_awoken) return;
            mb.m_awoken = true;
            Call(mb, "Awake");
        }

        /// <summary>Awakes, in hierarchy order, the behaviours of the subtree that are now active in the hierarchy.</summary>
        internal static void Activate(GameObject go)
        {
            var list = new List<GameObject>();
            Walk(go, list);
            foreach (var o in list)
                foreach (var c in o.m_components.ToArray())
                    if (c is Behaviour b && !b.m_destroyed && o.activeInHierarchy) Awake(b);
        }

        /// <summary>Stops the coroutines of the subtree's behaviours.</summary>
        internal static void Deactivate(GameObject go)
        {
            var list = new List<GameObject>();
            Walk(go, list);
            foreach (var o in list)
                foreach (var c in o.m_components)
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = go;
            go.m_components.Add(c);
            FillSerializable(c, 0);
            return c;
        }

        // ---- serialized fields

        static bool IsStubType(Type t) => t.Assembly == typeof(Object).Assembly;

        /// <summary>The fields the engine serializes: public ones, not [NonSerialized]
        /// (in the stand-in's own types every field that is not [NonSerialized]).</summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    // Private fields marked [SerializeField] are left out, whereas Unity
                    // serializes them, so Instantiate does not copy them and FillSerializable does
                    // not fill them.
                    if (IsStubType(t) || (f.IsPublic && !f.IsInitOnly))
                        yield return f;
                }
        }

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
            && !typeof(Delegate).IsAssignableFrom(t)
            && (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly));

        /// <summary>Null fields of serializable classes (lists, arrays, [Serializable] classes) get an instance.</summary>
        static void FillSerializable(object obj, int depth)
        {
            // Filling stops past depth six, so at most seven nested levels get instances, where
            // Unity's serialization depth limit is ten.
            if (depth > 6) return;
            foreach (var f in SerializedFields(obj.GetType()))
            {
                var t = f.FieldType;
                if (f.GetValue(obj) != null || !IsSerializableClass(t)) continue;
                if (t.IsArray) { f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0)); continue; }
                if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) continue;
                var value = Activator.CreateInstance(t, true);
                f.SetValue(obj, value);
                FillSerializable(value, depth + 1);
            }
        }

        // ---- Instantiate

        internal static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.m_asset = false;
            s_sceneRoots.Add(copy);
            if (copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, true) { m_active = source.m_active };
            map[source] = go;
            map[source.m_transform] = go.m_transform;
            if (parent != null)
            {
                go.m_asset = false;
                go.m_transform.m_parent = parent;
                parent.m_children.Add(go.m_transform);
            }
            foreach (var c in source.m_components)
                if (!(c is Transform))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.m_gameObject = go;
                    go.m_components.Add(n);
                    map[c] = n;
                }
            foreach (var child in source.m_transform.m_children) CopyTree(child.gameObject, go.m_transform, map);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, Clone(f.GetValue(from), map));
        }

        /// <summary>A copy of a field value: objects of the copied tree become their copies, lists, arrays and
        /// serializable classes are copied.</summary>
        static object Clone(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return value;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Clone(a.GetValue(i), map), i);
                    return arr;
            }
            var type = value.GetType();
            if (type.IsValueType) return value;
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Clone(item, map));
                return copy;
            }
            if (IsStubType(type) || IsSerializableClass(type))
            {
                var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        // ---- Destroy

        internal static void DestroyLater(Object obj)
        {
            if (obj && !s_toDestroy.Contains(obj)) s_toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var parent = go.m_transform.m_parent;
                if (parent != null) parent.m_children.Remove(go.m_transform);
                else RemoveRoot(go);
                var list = new List<GameObject>();
                Walk(go, list);
                foreach (var o in list)
                    foreach (var c in o.m_components)
                        if (c is Behaviour b) Retire(b);
                foreach (var o in list)
                {
                    o.m_destroyed = true;
                    foreach (var c in o.m_components) c.m_destroyed = true;
                }
            }
            else if (obj is Component comp && !(comp is Transform))
            {
                if (comp is Behaviour b) Retire(b);
                comp.gameObject.m_components.Remove(comp);
                comp.m_destroyed = true;
            }
            else obj.m_destroyed = true;
        }

        static void Retire(Behaviour mb)
        {
            (mb as MonoBehaviour)?.StopAllCoroutines();
            if (mb.m_awoken) Call(mb, "OnDestroy");
        }

        // ---- scenes

        internal static string ScenePath(string name) => Path.Combine(EngineHost.ScenesFolder, name + ".json");

        /// <summary>Destroys the scene's objects (not DontDestroyOnLoad ones) and builds the named scene.</summary>
        internal static void BuildScene(string name)
        {
            if (!File.Exists(ScenePath(name)))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var root in s_sceneRoots.ToArray()) DestroyNow(root);
            s_sceneName = name;
            var roots = SceneLoader.LoadScene(ScenePath(name));
            foreach (var root in roots) { root.m_asset = false; s_sceneRoots.Add(root); }
            foreach (var root in roots)
                if (root.activeInHierarchy) Activate(root);
        }

        // ---- the frame

        internal static void RunFrame()
        {
            Time.Advance();
            Input.BeginFrame();
            foreach (var mb in Behaviours())
                if (!mb.m_destroyed && mb.m_awoken && !mb.m_started && mb.isActiveAndEnabled)
                {
                    mb.m_started = true;
                    Call(mb, "Start");
                }
            // FixedUpdate runs exactly once per frame, whatever the frame time, while Unity runs
            // it zero or more times per frame on its fixed timestep.
            Phase("FixedUpdate");
            Phase("Update");
            foreach (var mb in Behaviours().OfType<MonoBehaviour>())
                foreach (var co in mb.m_coroutines.ToArray())
                {
                    if (co.m_done || mb.m_destroyed || !co.Ready()) continue;
                    try { co.Step(); }
                    catch (Exception e) { co.m_done = true; Debug.LogError(e); }
                    if (co.m_done) mb.m_coroutines.Remove(co);
                }
            Phase("LateUpdate");
            while (s_toDestroy.Count > 0)
            {
                var batch = s_toDestroy.ToArray();
                s_toDestroy.Clear();
                foreach (var obj in batch) DestroyNow(obj);
            }
            if (s_pendingScene != null)
            {
                var name = s_pendingScene;
                s_pendingScene = null;
                BuildScene(name);
            }
            Input.EndFrame();
        }

        static void Phase(string name)
        {
            foreach (var mb in Behaviours())
                if (!mb.m_destroyed && mb.m_started && mb.isActiveAndEnabled) Call(mb, name);
        }

        internal static void Reset()
        {
            foreach (var root in s_sceneRoots.ToArray()) DestroyNow(root);
            foreach (var root in s_keptRoots.ToArray()) DestroyNow(root);
            s_toDestroy.Clear();
            s_pendingScene = null;
            s_sceneName = null;
        }
    }
}
