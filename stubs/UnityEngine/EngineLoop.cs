// Stand-in of the Unity player loop, the stand-in's own class: it keeps the loaded objects, sends
// the messages by name (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnTriggerEnter2D),
// steps coroutines and tweens, reports 2D trigger overlaps, destroys at the end of the frame and
// loads the scenes that the host registers. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Seconds of game time in one frame at time scale 1.
        /// </summary>
        public const float FixedStep = 0.02f;

        private const BindingFlags Members =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<GameObject> _objects = new();
        private static readonly Dictionary<int, Action> _scenes = new();
        private static readonly List<GameObject> _pendingDestroy = new();
        private static readonly List<Coroutine> _coroutines = new();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new();
        private static readonly Dictionary<Type, int> _orders = new();
        private static HashSet<(Collider2D, Collider2D)> _overlaps = new();
        private static bool _loading;
        private static int? _pendingScene;
        private static int _loadingScene = -1;

        internal static IEnumerable<GameObject> LiveObjects => _objects.ToList();

        /// <summary>
        /// The root objects of the loaded scenes, those kept on load included, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> RootObjects => _objects.Where(g => g.transform.parent is null).ToList();

        public static void RegisterScene(int buildIndex, Action build)
        {
            _scenes[buildIndex] = build;
        }

        /// <summary>
        /// Builds objects the way a loading scene holds them: they all exist before any of them
        /// gets Awake and OnEnable, Zenject's contexts first.
        /// </summary>
        public static void Build(Action build)
        {
            int first = _objects.Count;
            _loading = true;
            try
            {
                build();
            }
            finally
            {
                _loading = false;
            }

            foreach (var component in Ordered(_objects.Skip(first).SelectMany(g => g.Components)))
            {
                if (component.gameObject.Live && component.gameObject.activeInHierarchy)
                    Wake(component);
            }
        }

        /// <summary>
        /// Takes a built object out of the scene as a prefab: it gets no messages, and its clones do.
        /// </summary>
        public static void MakePrefab(GameObject prefab)
        {
            foreach (var gameObject in Hierarchy(prefab))
            {
                gameObject.Live = false;
                _objects.Remove(gameObject);
            }
        }

        /// <summary>
        /// One frame: Start, Update, coroutines, tweens, trigger enters, destroys, then a requested
        /// scene load.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            // Every frame lasts exactly FixedStep scaled by timeScale, unlike Unity, whose
            // deltaTime follows the real time the frame took.
            Time.deltaTime = FixedStep * Time.timeScale;
            Time.time += Time.deltaTime;

            // Only Start and Update are sent in a frame; this loop sends no FixedUpdate or
            // LateUpdate, which Unity also calls.
            foreach (var component in LiveComponents().OfType<MonoBehaviour>())
            {
                if (component.Awoken && !component.Started && !component.Destroyed && component.isActiveAndEnabled)
                {
                    component.Started = true;
                    Send(component, "Start");
                }
            }

            foreach (var component in LiveComponents().OfType<MonoBehaviour>())
            {
                if (component.Started && !component.Destroyed && component.isActiveAndEnabled)
                    Send(component, "Update");
            }

            foreach (var coroutine in _coroutines.ToList())
                Step(coroutine);

            DG.Tweening.DOTween.Step(Time.deltaTime);
            // Triggers are found after Update, coroutines and tweens, whereas Unity reports them
            // from its physics step, which runs before Update.
            ReportTriggers();

            foreach (var gameObject in _pendingDestroy.ToList())
                Kill(gameObject);
            _pendingDestroy.Clear();

            Input.EndFrame();

            if (_pendingScene is int buildIndex)
            {
                _pendingScene = null;
                foreach (var root in RootObjects.Where(g => !g.KeptOnLoad))
                    Kill(root);

                _loadingScene = buildIndex;
                Build(_scenes[buildIndex]);
            }
        }

        /// <summary>
        /// Destroys every object, those kept on load too, and sets time, input, tweens and scenes back
        /// to a new player's.
        /// </summary>
        public static void Reset()
        {
            foreach (var root in RootObjects)
                Kill(root);

            _objects.Clear();
            _scenes.Clear();
            _pendingDestroy.Clear();
            _coroutines.Clear();
            _overlaps.Clear();
            _pendingScene = null;
            _loadingScene = -1;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            AudioListener.pause = false;
            Input.Reset();
            DG.Tweening.DOTween.Clear();
        }

        internal static void RequestLoad(int buildIndex)
        {
            _pendingScene = buildIndex;
        }

        internal static void Register(GameObject gameObject)
        {
            gameObject.Live = true;
            gameObject.Scene = _loadingScene;
            _objects.Add(gameObject);
        }

        internal static IEnumerable<GameObject> SceneObjects(int scene) => _objects.Where(g => g.Scene == scene).ToList();

        internal static void Added(Component component)
        {
            if (!_loading && component.gameObject.Live && component.gameObject.activeInHierarchy)
                Wake(component);
        }

        internal static void SetActive(GameObject gameObject, bool value)
        {
            if (gameObject.ActiveSelf == value)
                return;

            var wasActive = Hierarchy(gameObject).Where(g => g.activeInHierarchy).ToList();
            gameObject.ActiveSelf = value;

            if (_loading || !gameObject.Live)
                return;

            if (value)
            {
                WakeTree(gameObject);
                return;
            }

            foreach (var component in wasActive.SelectMany(g => g.Components).ToList())
                Disable(component);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!behaviour.gameObject.Live || !behaviour.gameObject.activeInHierarchy || !behaviour.Awoken)
                return;

            if (behaviour.enabled)
                Wake(behaviour);
            else
                Disable(behaviour);
        }

        internal static void WakeTree(GameObject gameObject)
        {
            foreach (var child in Hierarchy(gameObject))
            {
                foreach (var component in child.Components.ToList())
                {
                    if (child.activeInHierarchy)
                        Wake(component);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            // Destroying a component queues its whole GameObject, unlike Unity, where Destroy on a
            // component removes only that component.
            var gameObject = obj as GameObject ?? (obj as Component)?.gameObject;
            if (gameObject != null && !_pendingDestroy.Contains(gameObject))
                _pendingDestroy.Add(gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Clones the object with its children and components; serialized fields that point inside
        /// the original point at the clone's parts.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, bool wake) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = _loading;
            _loading = true;
            var clone = CloneTree(source, map);
            _loading = wasLoading;

            clone.name = source.name + "(Clone)";
            clone.transform.SetParent(parent);
            // Only fields holding Objects, or arrays of them, are remapped to the clone's parts;
            // lists, other arrays and [Serializable] class instances stay shared with the
            // original, unlike Unity's Instantiate, which gives the clone its own copies.
            foreach (var pair in map.Where(pair => pair.Key is Component))
                CopySerializedFields(pair.Key, pair.Value, map);

            if (wake && !_loading)
                WakeTree(clone);

            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var types = source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes;
            var clone = new GameObject(source.name, types) { tag = source.tag, ActiveSelf = source.ActiveSelf };
            map[source] = clone;
            map[source.transform] = clone.transform;

            foreach (var component in source.Components.Skip(1))
                map[component] = clone.AddComponent(component.GetType());

            foreach (var child in source.transform.Children)
                CloneTree(child.gameObject, map).transform.SetParent(clone.transform);

            return clone;
        }

        private static void CopySerializedFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(Members))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                    if (serialized && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && IsSerializable(field.FieldType))
                        field.SetValue(target, Remap(field.GetValue(source), map));
                }
            }
        }

        private static bool IsSerializable(Type type) =>
            type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsArray
            || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            || type.IsDefined(typeof(SerializableAttribute));

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.TryGetValue(obj, out var clone) ? clone : obj;

            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }

            return value;
        }

        private static void Wake(Component component)
        {
            if (!component.Awoken)
            {
                component.Awoken = true;
                Send(component, "Awake");
            }

            if (component is Behaviour { enabled: true } && !component.EnableSent && component.gameObject.activeInHierarchy)
            {
                component.EnableSent = true;
                Send(component, "OnEnable");
            }
        }

        private static void Disable(Component component)
        {
            if (!component.EnableSent)
                return;

            component.EnableSent = false;
            Send(component, "OnDisable");
        }

        private static void Kill(GameObject gameObject)
        {
            if (gameObject.Destroyed)
                return;

            foreach (var child in Hierarchy(gameObject))
            {
                foreach (var component in child.Components.ToList())
                {
                    Disable(component);
                    if (component.Awoken)
                        Send(component, "OnDestroy");
                    component.Destroyed = true;
                }

                child.Destroyed = true;
                child.Live = false;
                _objects.Remove(child);
            }

            gameObject.transform.SetParent(null);
        }

        private static void Step(Coroutine coroutine)
        {
            if (coroutine.Owner == null || !coroutine.Owner.gameObject.activeInHierarchy)
            {
                _coroutines.Remove(coroutine);
                return;
            }

            if (coroutine.LastStepFrame == Time.frameCount)
                return;

            coroutine.LastStepFrame = Time.frameCount;
            while (coroutine.Stack.Count > 0)
            {
                var top = coroutine.Stack.Peek();
                if (top.MoveNext())
                {
                    if (top.Current is IEnumerator inner)
                    {
                        coroutine.Stack.Push(inner);
                        continue;
                    }

                    return;
                }

                coroutine.Stack.Pop();
            }

            _coroutines.Remove(coroutine);
        }

        /// <summary>
        /// OnTriggerEnter2D reaches both objects of each pair of active boxes that began to overlap
        /// this frame.
        /// </summary>
        private static void ReportTriggers()
        {
            // Any two active BoxCollider2Ds on different objects trigger, with no isTrigger flag
            // or Rigidbody2D needed as in Unity, and only entering is reported: there is no
            // OnTriggerStay2D or OnTriggerExit2D.
            var colliders = LiveComponents().OfType<BoxCollider2D>().Where(c => c.isActiveAndEnabled).ToList();
            var overlaps = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();

            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b))
                        continue;

                    var pair = a.Id < b.Id ? (a, b) : (b, a);
                    overlaps.Add(pair);
                    if (!_overlaps.Contains(pair))
                        entered.Add(pair);
                }
            }

            _overlaps = overlaps;
            foreach (var (a, b) in entered)
            {
                SendTrigger(a, b);
                SendTrigger(b, a);
            }
        }

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            // The boxes are axis-aligned at position plus offset, ignoring the transform's
            // rotation and scale, which Unity applies; edges that only touch do not count, as the
            // test is strict.
            Vector2 delta = (Vector2)a.transform.position + a.offset - ((Vector2)b.transform.position + b.offset);
            return Math.Abs(delta.x) < (a.size.x + b.size.x) * 0.5f && Math.Abs(delta.y) < (a.size.y + b.size.y) * 0.5f;
        }

        private static void SendTrigger(Collider2D receiver, Collider2D other)
        {
            foreach (var component in receiver.gameObject.Components.ToList())
            {
                if (receiver.gameObject.activeInHierarchy && !component.Destroyed)
                    Send(component, "OnTriggerEnter2D", other);
            }
        }

        private static List<Component> LiveComponents() => Ordered(_objects.SelectMany(g => g.Components));

        private static List<Component> Ordered(IEnumerable<Component> components) =>
            components.OrderBy(c => Order(c.GetType())).ToList();

        private static int Order(Type type)
        {
            if (!_orders.TryGetValue(type, out int order))
                _orders[type] = order = type.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;
            return order;
        }

        private static List<GameObject> Hierarchy(GameObject root)
        {
            var list = new List<GameObject> { root };
            foreach (var child in root.transform.Children.ToList())
                list.AddRange(Hierarchy(child.gameObject));
            return list;
        }

        /// <summary>
        /// Calls the named method of any visibility, as Unity does; an exception is logged and the
        /// frame goes on.
        /// </summary>
        private static void Send(Component component, string message, params object[] args)
        {
            var key = (component.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                for (var type = component.GetType(); method == null && type != null; type = type.BaseType)
                    method = type.GetMethods(Members).FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                _messages[key] = method;
            }

            try
            {
                method?.Invoke(component, args);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogException(exception.InnerException);
            }
        }
    }
}
