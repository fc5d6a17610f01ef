// Stand-in of Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, ScriptableObject). EngineLoop sends the messages; a destroyed Object
// equals null, as in Unity. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        private static int _lastId;

        internal readonly int Id = ++_lastId;
        internal bool Destroyed;

        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            EngineLoop.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var gameObject = target as GameObject ?? ((Component)target).gameObject;
            // Marks the root of the whole hierarchy, so passing a child keeps its entire tree;
            // Unity instead only accepts root objects and ignores a child with a warning.
            gameObject.transform.root.gameObject.KeptOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => EngineLoop.Clone(original, null, true);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            EngineLoop.Clone(original, parent, true);

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.Destroyed;
            bool bIsNull = b is null || b.Destroyed;
            return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Gives the bare name; Unity's ToString appends the type in parentheses.
        /// </summary>
        public override string ToString() => name;
    }
#pragma warning restore CS0660, CS0661

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new();
        internal bool ActiveSelf = true;
        internal bool Live;
        internal bool KeptOnLoad;
        internal int Scene;

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            Components.Add(transform);
            EngineLoop.Register(this);

            foreach (var type in components.Where(type => type != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => ActiveSelf;
        public bool activeInHierarchy => ActiveSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            EngineLoop.SetActive(this, value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Components.Add(component);
            EngineLoop.Added(component);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();
        public bool CompareTag(string value) => tag == value;

        /// <summary>
        /// The first active object of the loaded scenes with that name, or null.
        /// </summary>
        public static GameObject Find(string name) =>
            EngineLoop.LiveObjects.FirstOrDefault(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool Awoken;
        internal bool Started;
        internal bool EnableSent;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;

                _enabled = value;
                EngineLoop.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
    }

    /// <summary>
    /// Keeps its local values when it changes parent; rotation is not modelled.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> Children = new();
        private Transform _parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        public Vector3 position
        {
            // Only the parents' positions are summed and their localScale is ignored, while
            // Unity's world position also goes through the parents' scale.
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        public Transform root => _parent is null ? this : _parent.root;
        public int childCount => Children.Count;

        public Transform GetChild(int index) => Children[index];

        public void SetParent(Transform parent)
        {
            _parent?.Children.Remove(this);
            _parent = parent;
            _parent?.Children.Add(this);
        }

        public void SetAsFirstSibling()
        {
            // A root transform has no parent here, so this throws; Unity reorders root objects
            // within their scene instead.
            _parent.Children.Remove(this);
            _parent.Children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            _parent.Children.Remove(this);
            _parent.Children.Add(this);
        }
    }

    /// <summary>
    /// Plain geometry: the anchored position is the local position, the rect is the size; layout
    /// does not run.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 pivot;
        public Vector2 sizeDelta;

        internal RectTransform() { }

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>
        /// Always placed at the origin; Unity's rect starts at minus pivot times size, so its x and
        /// y are zero only for a pivot of (0, 0).
        /// </summary>
        public Rect rect => new(0f, 0f, sizeDelta.x, sizeDelta.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
                sizeDelta.x = size;
            else
                sizeDelta.y = size;
        }
    }
}
