// Stand-in for the Unity engine (not Unity): objects, components, the life cycle, messages and coroutines,
// only as far as the game's scripts use them. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Host.hold++;
            GameObject copy = Copy(source, null, map);
            foreach (Object made in map.Values)
                if (made is Component c)
                    foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(c, Remap(f.GetValue(c), map));
            Host.hold--;
            Host.Refresh(copy);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map) {
            // Copies keep the source's name in this stub, whereas Unity appends (Clone) to the
            // name of the root copy.
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            go.transform.parent = parent;
            map[source] = go;
            foreach (Component c in source.components) {
                Component made = c is Transform ? go.transform : go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(made, f.GetValue(c));
                map[c] = made;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map) {
            if (value is Object o && map.TryGetValue(o, out Object made)) return made;
            if (value is Object[] array) {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
                return copy;
            }
            return value;
        }

        static IEnumerable<FieldInfo> Fields(Type t) {
            for (; t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized) yield return f;
        }

        public static void Destroy(Object obj) {
            // Passing a component here fails its cast to GameObject in this stub, unlike Unity,
            // where Destroy removes just that component.
            if (obj != null) Host.doomed.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object obj) {
            (obj as GameObject ?? ((Component)obj).gameObject).kept = true;
        }
    }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept, prefab;

        public GameObject(string name) {
            this.name = name;
            transform = Attach(new Transform());
            Host.all.Add(this);
        }

        public bool active { get { return activeSelf && !prefab && (transform.parent == null || transform.parent.gameObject.active); } }

        public void SetActive(bool value) {
            activeSelf = value;
            Host.Refresh(this);
        }

        public void SetActiveRecursively(bool value) {
            activeSelf = value;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(value);
            Host.Refresh(this);
        }

        internal T Attach<T>(T c) where T : Component {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = Attach(new T());
            Host.Refresh(this);
            return c;
        }

        public T GetComponent<T>() {
            foreach (Component c in components) if (c is T found) return found;
            return default(T);
        }

        public void SendMessage(string methodName, object value = null) {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) b.Call(methodName, value);
        }
    }

    public class Component : Object {
        [NonSerialized] internal GameObject gameObjectField;
        public GameObject gameObject { get { return gameObjectField; } internal set { gameObjectField = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; Host.Refresh(gameObject); } }
    }

    public class MonoBehaviour : Behaviour {
        [NonSerialized] internal bool awoken, live, started;
        [NonSerialized] internal readonly List<Routine> routines = new List<Routine>();

        internal class Routine {
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float until;
            public int frame;
            public AsyncOperation operation;
            public string invoke;
        }

        internal void Call(string methodName, object value = null) {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        public void StartCoroutine(IEnumerator routine) {
            var r = new Routine();
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
        }

        public void StartCoroutine(string methodName) {
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
        }

        public void Invoke(string methodName, float time) {
            routines.Add(new Routine { invoke = methodName, until = Time.time + time, frame = Time.frameCount });
        }

        // Runs a routine until its next yield; an ended one leaves the list.
        internal void Step(Routine r) {
            r.frame = Time.frameCount;
            r.operation = null;
            while (r.stack.Count > 0) {
                IEnumerator e = r.stack.Peek();
                if (!e.MoveNext()) { r.stack.Pop(); continue; }
                if (e.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                if (e.Current is WaitForSeconds wait) r.until = Time.time + wait.seconds;
                r.operation = e.Current as AsyncOperation;
                return;
            }
            routines.Remove(r);
        }

        internal void Resume() {
            foreach (Routine r in routines.ToArray()) {
                // Coroutines and Invoke calls of an inactive object only pause in this stub and go
                // on once it is active again, unlike Unity, which stops them when the object is
                // deactivated.
                if (!gameObject.active || destroyed) return;
                if (r.frame == Time.frameCount || Time.time < r.until || (r.operation != null && !r.operation.isDone)) continue;
                if (r.invoke == null) { Step(r); continue; }
                routines.Remove(r);
                Call(r.invoke);
            }
        }
    }

    public class Transform : Component {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] internal Transform parentField;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;

        public Transform parent {
            get { return parentField; }
            set {
                if (parentField != null) parentField.children.Remove(this);
                parentField = value;
                if (value != null) value.children.Add(this);
                Host.Refresh(gameObject);
            }
        }

        public Vector3 position {
            // World position here is only the sum of the parents' local positions; Unity also
            // applies the parents' rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform Find(string childName) {
            // Only direct children are matched, by exact name, unlike Unity's Transform.Find,
            // which also accepts a path such as a/b.
            foreach (Transform child in children) if (child.name == childName) return child;
            return null;
        }
    }
}
