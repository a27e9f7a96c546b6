// Stand-in for the Unity engine's runtime: scenes, resources, the frame loop with the scripts'
// lifecycle calls, coroutines, and the host's side that delivers a player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public float WaitUntil;
            public bool EndOfFrame;
            public int Frame;
            public bool SteppedAtEnd;
        }

        private static readonly List<GameObject> _Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _Behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> _Routines = new List<Routine>();
        private static readonly List<Object> _DestroyQueue = new List<Object>();
        private static readonly Dictionary<string, Action> _Scenes = new Dictionary<string, Action>();
        internal static readonly List<string> SceneNames = new List<string>();
        internal static readonly Dictionary<string, List<Object>> Assets = new Dictionary<string, List<Object>>();
        private static readonly Dictionary<string, MethodInfo> _Methods = new Dictionary<string, MethodInfo>();
        private static int _Building;
        private static int _Frame;
        private static bool _AtEndOfFrame;
        internal static string PendingLevel;

        public static string DataPath { get; set; }
        public static bool Quit { get; internal set; }

        public static void AddScene(string name, Action build)
        {
            _Scenes[name] = build;
            SceneNames.Add(name);
        }

        public static void AddPrefab(string path, Func<GameObject> build)
        {
            AddResource(path, new GameObject(path.Substring(path.LastIndexOf('/') + 1), build));
        }

        public static void AddResource(string path, Object asset)
        {
            if (!Assets.ContainsKey(path)) Assets[path] = new List<Object>();
            Assets[path].Add(asset);
        }

        // Loads a scene now: every root not kept by DontDestroyOnLoad goes, the builder runs, and
        // the new objects get Awake and OnEnable.
        public static void Load(string scene)
        {
            PendingLevel = null;
            foreach (GameObject go in _Objects.Where(o => o.transform.parent == null && !o.Kept).ToArray())
            {
                DestroyNow(go);
            }
            Application.loadedLevelName = scene;
            Application.loadedLevel = SceneNames.IndexOf(scene);
            Console.WriteLine("scene " + scene);
            Build(_Scenes[scene]);
        }

        public static void Frame()
        {
            foreach (MonoBehaviour b in _Behaviours.ToArray())
            {
                if (Live(b) && !b.Started)
                {
                    b.Started = true;
                    Call(b, "Start", null);
                }
            }
            // Unity runs FixedUpdate zero or more times a frame by its fixed step; here it runs
            // exactly once, before Update.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            RunRoutines(false);
            Broadcast("LateUpdate");
            // Unity may call OnGUI several times a frame, once per GUI event; here it is called
            // once.
            Broadcast("OnGUI");
            Input.Clear();
            _AtEndOfFrame = true;
            RunRoutines(true);
            _AtEndOfFrame = false;
            foreach (Object o in _DestroyQueue.ToArray())
            {
                DestroyNow(o);
            }
            _DestroyQueue.Clear();
            if (PendingLevel != null) Load(PendingLevel);
            _Frame++;
            Time.time = _Frame * Time.deltaTime;
            Time.realtimeSinceStartup = Time.time;
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < frames && !Quit; i++)
            {
                Frame();
            }
        }

        public static void Back()
        {
            Input.KeyUp = KeyCode.Escape;
            Frame();
        }

        public static void Touch(Vector2 point)
        {
            Input.MouseUp = true;
            Input.mousePosition = point;
            Frame();
        }

        public static void Contact(GameObject a, GameObject b, Vector2 relativeVelocity)
        {
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>().Where(Live))
            {
                Call(m, "OnCollisionEnter2D", new Collision2D(b, relativeVelocity));
            }
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>().Where(Live))
            {
                Call(m, "OnCollisionEnter2D", new Collision2D(a, -relativeVelocity));
            }
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in _Behaviours.ToArray().Where(Live))
            {
                Call(b, "OnApplicationPause", paused);
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in _Objects)
            {
                go.Destroyed = true;
                go.Components.ForEach(c => c.Destroyed = true);
            }
            foreach (List<Object> list in Assets.Values)
            {
                list.ForEach(a => a.Destroyed = true);
            }
            _Objects.Clear();
            _Behaviours.Clear();
            _Routines.Clear();
            _DestroyQueue.Clear();
            _Scenes.Clear();
            SceneNames.Clear();
            Assets.Clear();
            PendingLevel = null;
            Quit = false;
            _Frame = 0;
            Time.time = Time.realtimeSinceStartup = 0;
            Input.Clear();
            Application.loadedLevelName = null;
            Application.loadedLevel = -1;
            RenderTexture.active = null;
        }

        //------------------------------------------------------------------

        internal static void Register(GameObject go)
        {
            _Objects.Add(go);
        }

        internal static void Added(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null) _Behaviours.Add(b);
            Refresh(c.gameObject);
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in _Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.Components.ToArray())
                {
                    if (!c.Destroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        internal static Object Instantiate(Object original)
        {
            GameObject prefab = original as GameObject;
            if (prefab == null || prefab.Prefab == null)
            {
                // Unity can clone any object, scene objects and components too; here only a
                // registered prefab can be, else this throws.
                throw new NotSupportedException("Only registered prefabs can be instantiated: " + original);
            }
            return Build(prefab.Prefab);
        }

        private static GameObject Build(Delegate build)
        {
            GameObject made;
            _Building++;
            try
            {
                made = build.DynamicInvoke() as GameObject;
            }
            finally
            {
                _Building--;
            }
            foreach (GameObject go in _Objects.Where(o => o.transform.parent == null).ToArray())
            {
                Refresh(go);
            }
            return made;
        }

        // Brings the lifecycle of an object and its children up to date with their active state:
        // Awake and OnEnable once active, OnDisable once inactive. Held back while a scene or a
        // prefab is being built, as the engine wires everything before the first Awake.
        internal static void Refresh(GameObject go)
        {
            if (_Building > 0 || go.Destroyed || go.Prefab != null) return;
            bool active = go.activeInHierarchy;
            if (!active && go.NotifiedActive)
            {
                StopRoutines(r => r.Owner.gameObject == go);
            }
            go.NotifiedActive = active;
            foreach (MonoBehaviour b in go.Components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.Destroyed) continue;
                if (go.activeInHierarchy)
                {
                    if (!b.Awoken)
                    {
                        b.Awoken = true;
                        Call(b, "Awake", null);
                    }
                    if (b.enabled && !b.EnableNotified && !b.Destroyed && go.activeInHierarchy)
                    {
                        b.EnableNotified = true;
                        Call(b, "OnEnable", null);
                    }
                }
                if ((!go.activeInHierarchy || !b.enabled) && b.EnableNotified)
                {
                    b.EnableNotified = false;
                    Call(b, "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null || obj.PendingDestroy) return;
            obj.PendingDestroy = true;
            _DestroyQueue.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.Destroyed) return;
            // An asset such as a texture is only marked destroyed.
            if (!(obj is GameObject) && !(obj is Component)) { obj.Destroyed = true; return; }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                Unload(c);
                c.gameObject.Components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go.Components.ToArray())
            {
                Unload(c);
            }
            go.Destroyed = true;
            if (go.transform.parent != null) go.transform.parent.Children.Remove(go.transform);
            _Objects.Remove(go);
        }

        private static void Unload(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                if (b.EnableNotified) Call(b, "OnDisable", null);
                if (b.Awoken) Call(b, "OnDestroy", null);
                _Behaviours.Remove(b);
                StopCoroutines(b);
            }
            c.Destroyed = true;
        }

        private static bool Live(MonoBehaviour b)
        {
            return !b.Destroyed && !b.PendingDestroy && !b.gameObject.PendingDestroy && b.Awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in _Behaviours.ToArray())
            {
                if (b.Started && Live(b)) Call(b, message, null);
            }
        }

        // Calls a script's message by name, private ones and those of its base classes too, as the
        // engine does. A script's exception is logged and the frame goes on.
        internal static bool Call(MonoBehaviour b, string message, object arg)
        {
            MethodInfo method = FindMethod(b.GetType(), message);
            if (method == null) return false;
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            _Methods[key] = found;
            return found;
        }

        //------------------------------------------------------------------
        // Coroutines: the first step runs at once; yield null waits a frame, WaitForSeconds its
        // time, WaitForEndOfFrame the end of the frame. A coroutine ends with its object.

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { Owner = owner, Body = body };
            _Routines.Add(r);
            Step(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            StopRoutines(r => r.Owner == owner);
        }

        private static void StopRoutines(Predicate<Routine> match)
        {
            _Routines.RemoveAll(match);
        }

        private static void Step(Routine r)
        {
            r.Frame = _Frame;
            r.SteppedAtEnd = _AtEndOfFrame;
            if (!r.Body.MoveNext())
            {
                _Routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.Body.Current as WaitForSeconds;
            r.EndOfFrame = r.Body.Current is WaitForEndOfFrame;
            r.WaitUntil = wait == null ? 0 : Time.time + wait.Seconds;
        }

        private static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in _Routines.ToArray())
            {
                if (!_Routines.Contains(r) || r.EndOfFrame != endOfFrame) continue;
                if (r.Owner.Destroyed || !r.Owner.gameObject.activeInHierarchy)
                {
                    _Routines.Remove(r);
                    continue;
                }
                bool due = endOfFrame
                    ? !(r.Frame == _Frame && r.SteppedAtEnd)
                    : r.Frame < _Frame && Time.time + 0.0001f >= r.WaitUntil;
                if (due) Step(r);
            }
        }
    }
}
