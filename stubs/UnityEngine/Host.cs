// Stand-in for the Unity engine: the host side that Unity itself plays, not Unity API. It loads the scenes that
// the host registers, runs frames (Start, Update, coroutines and Invoke, then Destroy and scene loads), holds a
// key or a touch for one frame, clicks objects, marks prefabs and starts afresh.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public static class Host {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<KeyValuePair<int, AsyncOperation>> loads = new List<KeyValuePair<int, AsyncOperation>>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int hold;

        /// <summary>Set by Application.Quit: the host ends its loop.</summary>
        public static bool quit;

        public static IEnumerable<GameObject> Objects { get { return all.Where(go => go.active); } }

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        /// <summary>Destroys the scene's objects but those kept by DontDestroyOnLoad, then builds scene index.</summary>
        public static void LoadScene(int index) {
            foreach (GameObject go in all.ToArray()) if (go.transform.parent == null && !go.kept) Kill(go);
            hold++;
            scenes[index]();
            hold--;
            foreach (GameObject go in all.ToArray()) if (go.transform.parent == null) Refresh(go);
        }

        /// <summary>A prefab is an asset: it never runs and no search sees it; only its copies live.</summary>
        public static void MarkPrefab(GameObject root) {
            root.prefab = true;
            all.Remove(root);
            foreach (Transform child in root.transform.children) MarkPrefab(child.gameObject);
        }

        public static void Key(KeyCode key) { keys.Add(key); }

        public static void Touch(float x, float y) { touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) }); }

        public static void Click(GameObject go) {
            go.SendMessage("OnClick");
            go.SendMessage("OnMouseDown");
        }

        /// <summary>The first active object of that name, or of a path such as Level_2/SubLevel_1.</summary>
        public static GameObject Find(string path) {
            string[] names = path.Split('/');
            return Objects.FirstOrDefault(go => Matches(go.transform, names, names.Length - 1));
        }

        static bool Matches(Transform t, string[] names, int i) {
            return t != null && t.name == names[i] && (i == 0 || Matches(t.parent, names, i - 1));
        }

        public static void Run(float seconds, float step = 0.05f) {
            for (float t = 0f; t < seconds - 0.001f && !quit; t += step) Frame(step);
        }

        public static void Frame(float seconds = 0.05f) {
            Time.frameCount++;
            Time.realtimeSinceStartup += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            MonoBehaviour[] behaviours = all.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in behaviours) if (b.live && !b.started) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in behaviours) if (b.live && b.started) b.Call("Update");
            foreach (MonoBehaviour b in behaviours) b.Resume();
            while (doomed.Count > 0) { Kill(doomed[0]); doomed.RemoveAt(0); }
            foreach (var load in loads.ToArray()) { loads.Remove(load); LoadScene(load.Key); load.Value.isDone = true; }
            keys.Clear();
            touches.Clear();
        }

        /// <summary>Starts afresh: every object is gone, time starts at 0 and PlayerPrefs use that file.</summary>
        public static void Reset(string prefsFile) {
            foreach (GameObject go in all) foreach (Component c in go.components) c.destroyed = go.destroyed = true;
            all.Clear();
            doomed.Clear();
            loads.Clear();
            scenes.Clear();
            keys.Clear();
            touches.Clear();
            hold = 0;
            quit = false;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            PlayerPrefs.Use(prefsFile);
        }

        // Awake, OnEnable and OnDisable as the object's activation and the components' enabled flags change.
        internal static void Refresh(GameObject go) {
            if (hold > 0 || go.prefab || go.destroyed) return;
            foreach (Component c in go.components.ToArray()) {
                if (!(c is MonoBehaviour b)) continue;
                if (go.active && !b.awoken) { b.awoken = true; b.Call("Awake"); }
                bool live = go.active && b.enabled && !b.destroyed;
                if (live != b.live) { b.live = live; b.Call(live ? "OnEnable" : "OnDisable"); }
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        static void Kill(GameObject go) {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component c in go.components) {
                if (c is MonoBehaviour b) {
                    if (b.live) { b.live = false; b.Call("OnDisable"); }
                    if (b.awoken) b.Call("OnDestroy");
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            all.Remove(go);
            if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
        }
    }
}
