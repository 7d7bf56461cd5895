// Stand-in for the Unity engine's player loop, and the host's handle on it. The host builds the
// scene with new GameObject / AddComponent, then plays frames: objects built before the first
// frame wake (Awake, OnEnable) at its start; each frame runs pending Starts, then Updates, then
// advances animators and sounds, lands the frame's destroys and clears its input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static bool playing;

        public static bool QuitRequested { get; internal set; }

        // Raised by Clear, so stand-ins with static state start afresh.
        public static event Action Cleared;

        public static void SetTouch(TouchPhase phase, Vector2 screenPosition)
        {
            Input.touch = new Touch { phase = phase, position = screenPosition };
        }

        public static void SetKeyDown(KeyCode key)
        {
            Input.keyDown = key;
        }

        public static void UsePlayerPrefsFile(string path)
        {
            PlayerPrefs.file = path;
            PlayerPrefs.values = null;
        }

        /// <summary>
        /// Each frame calls only Start and Update. Unlike Unity, LateUpdate and FixedUpdate are
        /// never called. A Start that returns IEnumerator is not run as a coroutine, because Call
        /// discards the result.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            if (!playing)
            {
                playing = true;
                foreach (GameObject o in objects.ToArray())
                {
                    if (!o.destroyed && o.activeInHierarchy)
                    {
                        WakeObject(o);
                    }
                }
            }
            foreach (MonoBehaviour b in Running())
            {
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Running())
            {
                if (b.started)
                {
                    Call(b, "Update");
                }
            }
            foreach (Component c in components.ToArray())
            {
                if (c is Animator animator && !c.destroyed)
                {
                    animator.Advance(Time.deltaTime);
                }
                else if (c is AudioSource source && !c.destroyed)
                {
                    source.Advance(Time.deltaTime);
                }
            }
            foreach (Object o in destroyQueue.ToArray())
            {
                Remove(o);
            }
            destroyQueue.Clear();
            Input.touch = null;
            Input.keyDown = KeyCode.None;
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in Running())
            {
                Call(b, "OnApplicationPause", paused);
            }
        }

        public static void ApplicationQuit()
        {
            foreach (MonoBehaviour b in Running())
            {
                Call(b, "OnApplicationQuit");
            }
        }

        public static void Clear()
        {
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
            }
            objects.Clear();
            components.Clear();
            destroyQueue.Clear();
            playing = false;
            QuitRequested = false;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.touch = null;
            Input.keyDown = KeyCode.None;
            if (Cleared != null)
            {
                Cleared();
            }
        }

        static List<MonoBehaviour> Running()
        {
            return components.OfType<MonoBehaviour>()
                .Where(b => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        internal static void Wake(Component c)
        {
            if (c.awoken)
            {
                return;
            }
            c.awoken = true;
            if (c is MonoBehaviour b)
            {
                Call(b, "Awake");
                if (b.enabled && !b.destroyed)
                {
                    Call(b, "OnEnable");
                }
            }
        }

        static void WakeObject(GameObject o)
        {
            foreach (Component c in o.components.ToArray())
            {
                Wake(c);
            }
        }

        // Called when an object's activeInHierarchy changes: the subtree that follows it wakes
        // or is enabled, or is disabled and its sounds stop.
        internal static void ActiveChanged(GameObject o, bool nowActive)
        {
            if (!playing || o.activeInHierarchy != nowActive)
            {
                return;
            }
            foreach (Component c in o.components.ToArray())
            {
                if (nowActive && !c.awoken)
                {
                    Wake(c);
                }
                else if (c is MonoBehaviour b && b.awoken && b.enabled)
                {
                    Call(b, nowActive ? "OnEnable" : "OnDisable");
                }
                else if (c is AudioSource source && !nowActive)
                {
                    source.Stop();
                }
            }
            foreach (Transform child in o.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    ActiveChanged(child.gameObject, nowActive);
                }
            }
        }

        /// <summary>
        /// Unity calls OnDestroy on each destroyed behaviour, but this removal never does, so only
        /// OnDisable reaches scripts.
        /// </summary>
        static void Remove(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c is MonoBehaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy)
                {
                    Call(b, "OnDisable");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                components.Remove(c);
                return;
            }
            if (go.activeInHierarchy)
            {
                go.SetActive(false);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Remove(child.gameObject);
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                components.Remove(c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // Calls a behaviour's method by name, private ones too, as Unity's messages do.
        internal static void Call(Component target, string name, params object[] args)
        {
            string key = target.GetType().FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = target.GetType(); method == null && t != typeof(Component); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        // Instantiate: copies the object with its whole hierarchy and every component's fields;
        // fields that referred inside the copied hierarchy point at the copies.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        // Every instance field is copied, including private and non-serialized
                        // ones. Unity's Instantiate copies only serialized fields and leaves the
                        // rest at their initial values.
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            if (playing && copy.activeInHierarchy)
            {
                WakeTree(copy);
            }
            return copy;
        }

        static void WakeTree(GameObject o)
        {
            WakeObject(o);
            foreach (Transform child in o.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    WakeTree(child.gameObject);
                }
            }
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            if (parent != null)
            {
                copy.transform.parent = parent;
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType());
                    copy.Attach(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            if (value is IDictionary dictionary)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary)
                {
                    // Dictionaries are copied shallowly, and their keys and values are not
                    // remapped. Unity does not serialize dictionary fields, so a clone made there
                    // would not get this dictionary's entries.
                    copy.Add(entry.Key, entry.Value);
                }
                return copy;
            }
            return value;
        }
    }
}
