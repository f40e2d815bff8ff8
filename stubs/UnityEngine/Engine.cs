// Stand-in for the Unity engine's object model and frame loop (Object, GameObject, Component, MonoBehaviour, Transform).
// Unity is not rebuilt: this only lets the game's scripts run under a host program that builds the scene and calls Engine.Frame.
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
        static List<Object> toDestroy = new List<Object>();
        static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static List<Tuple<MonoBehaviour, IEnumerator>> coroutines = new List<Tuple<MonoBehaviour, IEnumerator>>();
        static List<Action> later = new List<Action>();
        static bool loading;
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static string levelToLoad;

        public static void Reset()
        {
            objects.Clear(); toDestroy.Clear(); invokes.Clear(); coroutines.Clear(); later.Clear();
            quit = false; levelToLoad = null; Time.time = 0; Input.Clear();
        }

        public static void Load(string scene)
        {
            foreach (GameObject go in objects.ToArray()) Remove(go);
            invokes.Clear(); coroutines.Clear();
            loading = true;
            Scenes[scene]();
            loading = false;
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Wake(go);
        }

        // Runs the queued action at the start of the next frame (network callbacks).
        public static void Later(Action action) { later.Add(action); }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            StartNew();
            // while a scene is being loaded, network callbacks wait for the new scene
            Action[] calls = levelToLoad == null ? later.ToArray() : new Action[0];
            later.RemoveRange(0, calls.Length);
            foreach (Action call in calls) Guard(call);
            // FixedUpdate and the physics step run exactly once per frame, unlike Unity, which
            // runs them as many times as its fixed timestep fits into the frame, zero included.
            foreach (MonoBehaviour s in Running()) Send(s, "FixedUpdate");
            foreach (GameObject go in objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null && go.activeInHierarchy) body.Step();
            }
            foreach (MonoBehaviour s in Running()) Send(s, "Update");
            foreach (var due in invokes.Where(i => i.Item3 <= Time.time + 0.0001f).ToArray())
            {
                invokes.Remove(due);
                if (due.Item1 != null) Send(due.Item1, due.Item2);
            }
            // A coroutine resumes every frame unless its last yield was a WWW still in progress.
            // Any other yielded value, a timed wait included, therefore gives no delay, unlike
            // Unity, which honours such waits.
            foreach (var co in coroutines.ToArray())
            {
                if (co.Item1 == null || !co.Item1.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (!(co.Item2.Current is WWW w) || w.isDone) Step(co.Item1, co.Item2);
            }
            StartNew();
            Input.EndFrame();
            foreach (Object o in toDestroy.ToArray()) Remove(o);
            toDestroy.Clear();
            if (levelToLoad != null) { string level = levelToLoad; levelToLoad = null; Load(level); }
        }

        // Start runs once, before a script's first FixedUpdate or Update
        static void StartNew()
        {
            foreach (MonoBehaviour s in Running().Where(s => !s.started)) { s.started = true; Send(s, "Start"); }
        }

        static List<MonoBehaviour> Running()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>())
                .Where(s => s.enabled && s.awake).ToList();
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            coroutines.RemoveAll(c => c.Item2 == routine);
            bool more = false;
            Guard(() => more = routine.MoveNext());
            if (more) coroutines.Add(Tuple.Create(owner, routine));
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(Tuple.Create(target, method, Time.time + delay));
        }

        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToArray())
                if (!s.awake) { s.awake = true; Send(s, "Awake"); }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void Destroy(Object o) { toDestroy.Add(o); }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if ((object)go == null) { Component c = (Component)o; c.destroyed = true; c.gameObject.components.Remove(c); return; }
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
        }

        // Sends a message to one script: the method of that name, private or public, with or without the arguments.
        public static void Send(Component target, string method, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), method);
            if (m == null) return;
            object[] pass = m.GetParameters().Length == 0 ? null : args;
            Guard(() =>
            {
                object result = m.Invoke(target, pass);
                if (result is IEnumerator routine && target is MonoBehaviour mb) Step(mb, routine);
            });
        }

        public static void Broadcast(string method, params object[] args)
        {
            foreach (MonoBehaviour s in objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
                Send(s, method, args);
        }

        static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        // looked up once per script type and name: messages are sent to every script every frame
        internal static MethodInfo Find(Type type, string method)
        {
            var key = Tuple.Create(type, method);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method);
            return methods[key] = found;
        }

        // An exception in a script is logged and the frame goes on, as in Unity.
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = Clone(original, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            loading = wasLoading;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        // Copies what Unity serializes (public and [SerializeField] fields); references inside the original point to the copies.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // UnityEvent fields are not copied: the copy keeps the value it was made with,
                    // unlike Unity, which carries the serialized listeners over.
                    if (typeof(Events.UnityEvent).IsAssignableFrom(f.FieldType)) continue;
                    object value = f.GetValue(from);
                    if (value is Array array)
                    {
                        Array clone = (Array)array.Clone();
                        for (int i = 0; i < clone.Length; i++)
                            if (clone.GetValue(i) != null && map.TryGetValue(clone.GetValue(i), out object mapped)) clone.SetValue(mapped, i);
                        value = clone;
                    }
                    else if (value != null && map.TryGetValue(value, out object mapped)) value = mapped;
                    f.SetValue(to, value);
                }
        }
    }

    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static object Alive(Object o) { return (object)o == null || o.destroyed ? null : o; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(Alive(a), Alive(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o) != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Engine.Copy(source);
            Engine.Wake(copy);
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        /// <summary>
        /// Only a GameObject can be passed here, and a component throws a cast error, unlike Unity,
        /// which copies the component's object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy((GameObject)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }

        public static void Destroy(Object o) { if (o) Engine.Destroy(o); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            // Inactive children are searched too, unlike Unity, whose default call skips inactive
            // objects.
            foreach (Transform child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (MissingMethodException)
            {
                // a script without a parameterless constructor is made as Unity makes it: without running one
                c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                if (c is Behaviour behaviour) behaviour.enabled = true;
            }
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour s && activeInHierarchy) Engine.Wake(this);
            return c;
        }

        public static GameObject Find(string name)
        {
            // Only the whole name matches, unlike Unity, which also accepts a path with slashes.
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
        public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        /// <summary>
        /// This rotation is not combined with the parent's, unlike Unity, where Transform.rotation
        /// is the world rotation.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) { value.children.Add(this); Engine.Wake(gameObject); }
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.localScale, localPosition); }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }
}
