// A plain stand-in for the Unity engine (not the engine): the frame loop that sends the scripts'
// messages, Instantiate and Destroy, and the engine's static services. The host (the example or a
// test) runs each frame with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static List<GameObject> Live() => objects.Where(go => go.InScene && go.activeInHierarchy).ToList();

        // Start once before the first Update, Update on enabled behaviours, rigidbodies moved by
        // their velocity, then the destroyed objects removed.
        public static void Frame(float deltaTime)
        {
            // deltaTime is whatever the host passes, not the measured frame time that Unity
            // reports.
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var behaviours = Live().SelectMany(go => go.components).OfType<Behaviour>().ToList();
            foreach (var b in behaviours)
            {
                if (!b.started && Running(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (var b in behaviours)
            {
                if (b.started && Running(b))
                    Send(b, "Update");
            }
            // Only velocity moves a body here. Unity's physics also applies gravity when
            // useGravity is set and resolves collisions, neither of which happens in this stub.
            foreach (var rb in Live().SelectMany(go => go.components).OfType<Rigidbody>())
                rb.transform.position += rb.velocity * deltaTime;
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        static bool Running(Behaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Send(Component component, string method, object value = null)
        {
            for (var type = component.GetType(); type != null; type = type.BaseType)
            {
                var m = type.GetMethod(method, Members);
                if (m != null)
                {
                    m.Invoke(component, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
                    return;
                }
            }
        }

        internal static void Awake(Component component)
        {
            component.awoken = true;
            Send(component, "Awake");
        }

        internal static void AwakeAll(GameObject root)
        {
            foreach (var go in root.Subtree().ToList())
            {
                foreach (var c in go.components.ToList())
                {
                    if (!c.awoken && !c.destroyed && go.activeInHierarchy)
                        Awake(c);
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                    DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList())
                    DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c.awoken)
                    Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
        }

        internal static void Clear()
        {
            foreach (var go in objects.Where(go => go.transform.parent == null && !go.asset).ToList())
                DestroyNow(go);
            destroyQueue.Clear();
        }

        // A copy of the object with its children and components; references into the copied
        // hierarchy point at the copies.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                Remap(c, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.active)
                AwakeAll(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.Copy();
                clone.awoken = false;
                if (clone is Behaviour b)
                    b.started = false;
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void Remap(object target, Dictionary<Object, Object> map)
        {
            for (var type = target.GetType(); type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (var f in type.GetFields(Members))
                    f.SetValue(target, Remapped(f.GetValue(target), map));
            }
        }

        static object Remapped(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var copy) ? copy : o;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(Remapped(array.GetValue(i), map), i);
                    return newArray;
                case IList list when list.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                        newList.Add(Remapped(item, map));
                    return newList;
            }
            // The game's own serializable classes are copied field by field, as the engine does.
            var type = value?.GetType();
            if (type == null || !type.IsClass || !type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(object).Assembly)
                return value;
            var clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            Remap(clone, map);
            return clone;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }

        // Clears the scene; the assets (prefabs) stay.
        public static void LoadLevel(int index)
        {
            // Only the index is recorded here; no objects of the level are loaded, whereas Unity
            // loads the level's saved scene.
            Engine.Clear();
            loadedLevel = index;
        }
    }

    // Kept in memory for the run, not on disk.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        // Nothing is drawn: there is no renderer.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }
}
