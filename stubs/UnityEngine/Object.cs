// Stand-in for the Unity engine: objects, components and the scene hierarchy, as far as the
// game's scripts use them. No renderer and no physics simulation; see Host.cs for the runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Objects, components and the hierarchy keep their state here, while creation, destruction,
    /// lookups, activation changes and message calls are handed to Host; destroyed objects compare
    /// equal to null and convert to false. The classes copy the engine's names and members, but
    /// only as far as the fields and calls below carry them.
    /// </summary>
    public class Object
    {
        private string _Name;
        internal bool Destroyed;
        internal bool PendingDestroy;

        public virtual string name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.Destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.Destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object ? this == (Object)other : other == null && Destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object obj)
        {
            Host.Destroy(obj);
        }

        public static Object Instantiate(Object original)
        {
            return Host.Instantiate(original);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.Kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.FindAll(typeof(T)).Cast<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal Func<GameObject> Prefab;
        internal bool Kept;
        internal bool NotifiedActive;
        private bool _Active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every new object gets a RectTransform here, where Unity gives a plain Transform, so
            // code that tests for a RectTransform finds one on every object.
            transform = new RectTransform();
            transform.gameObject = this;
            Components.Add(transform);
            Host.Register(this);
        }

        // A prefab handle: not in any scene; Instantiate runs its builder.
        internal GameObject(string name, Func<GameObject> build)
        {
            this.name = name;
            Prefab = build;
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return _Active; }
        }

        public bool activeInHierarchy
        {
            get { return _Active && !Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_Active == value) return;
            _Active = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Components.Add(c);
            Host.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return Components.Where(c => !c.Destroyed).OfType<T>().ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                received |= Host.Call(b, methodName, value);
            }
            if (!received)
            {
                Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
            }
        }

        // By name, or by a path of names such as "preset/Canvas/Panel"; active objects only.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in Host.FindAll(typeof(GameObject)))
            {
                if (go.name != path[0]) continue;
                Transform t = go.transform;
                for (int i = 1; i < path.Length && t != null; i++)
                {
                    t = t.FindChild(path[i]);
                }
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws; tags are matched by plain string comparison.
            return Host.FindAll(typeof(GameObject)).Cast<GameObject>().Where(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Transform : Component
    {
        private Transform _Parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// up is a stored vector here, not tied to any rotation; in Unity it is derived from the
        /// rotation, and setting it rotates the object.
        /// </summary>
        public Vector3 up { get; set; } = Vector3.up;

        public Transform parent
        {
            get { return _Parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return _Parent == null ? this : _Parent.root; }
        }

        // The parent's position plus the local one: no rotation or scale is applied.
        public Vector3 position
        {
            get { return _Parent == null ? localPosition : _Parent.position + localPosition; }
            set { localPosition = _Parent == null ? value : value - _Parent.position; }
        }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = _Parent == null ? Vector3.one : _Parent.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (_Parent != null) _Parent.Children.Remove(this);
            _Parent = parent;
            if (parent != null) parent.Children.Add(this);
            if (worldPositionStays) position = world;
            Host.Refresh(gameObject);
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        // Inactive children are found too; a path such as "a/b" walks down by names.
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.Children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Rect rect { get; set; }
    }

    public class Behaviour : Component
    {
        private bool _Enabled = true;

        public bool enabled
        {
            get { return _Enabled; }
            set
            {
                if (_Enabled == value) return;
                _Enabled = value;
                Host.Refresh(gameObject);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _Enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool EnableNotified;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
            // The returned handle is a new object that is not linked to the routine, unlike the
            // handle Unity returns.
            return new Coroutine();
        }

        public void StopAllCoroutines()
        {
            Host.StopCoroutines(this);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
