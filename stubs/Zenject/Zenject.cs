// Stand-in of Zenject: a small working container (bindings, constructor and [Inject] member
// injection, singletons per concrete type, a parent container) and its contexts and installers,
// with the members that src/ and host/ call. Not Zenject's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class InjectAttribute : Attribute { }

    public interface IInitializable
    {
        void Initialize();
    }

    public interface ITickable
    {
        void Tick();
    }

    /// <summary>
    /// One binding: the contract types it answers and the instance or concrete type behind them.
    /// </summary>
    public sealed class Binding
    {
        internal readonly List<Type> Contracts;
        internal Type Concrete;
        internal object Instance;

        internal Binding(IEnumerable<Type> contracts, Type concrete)
        {
            Contracts = contracts.ToList();
            Concrete = concrete;
        }

        public Binding To<TConcrete>()
        {
            Concrete = typeof(TConcrete);
            return this;
        }

        public Binding FromInstance(object instance)
        {
            Instance = instance;
            Concrete = instance.GetType();
            return this;
        }

        /// <summary>
        /// Every binding of this stand-in is single: one instance per concrete type and container.
        /// </summary>
        public void AsSingle() { }
    }

    public class DiContainer
    {
        private const BindingFlags Members =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly DiContainer _parent;
        private readonly List<Binding> _bindings = new();
        private readonly Dictionary<Type, object> _singletons = new();

        public DiContainer(DiContainer parent = null)
        {
            _parent = parent;
        }

        public Binding Bind<TContract>() => Add(new[] { typeof(TContract) }, typeof(TContract));

        public Binding BindInterfacesTo<T>() => Add(typeof(T).GetInterfaces(), typeof(T));

        public Binding BindInterfacesAndSelfTo<T>() => Add(typeof(T).GetInterfaces().Append(typeof(T)), typeof(T));

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type contract)
        {
            if (contract == typeof(DiContainer))
                return this;

            var binding = _bindings.LastOrDefault(b => b.Contracts.Contains(contract));
            if (binding != null)
                return Instance(binding);

            return _parent != null
                ? _parent.Resolve(contract)
                : throw new InvalidOperationException($"Zenject: nothing is bound to {contract.Name}");
        }

        /// <summary>
        /// The instances of this container's own bindings with that contract, in binding order.
        /// </summary>
        internal List<T> ResolveAll<T>() =>
            _bindings.Where(b => b.Contracts.Contains(typeof(T))).Select(Instance).Distinct().Cast<T>().ToList();

        /// <summary>
        /// Fills the [Inject] fields and properties, then calls the [Inject] methods, base classes
        /// first.
        /// </summary>
        public void Inject(object target)
        {
            var types = new List<Type>();
            for (var type = target.GetType(); type != null; type = type.BaseType)
                types.Insert(0, type);

            foreach (var type in types)
            {
                foreach (var field in type.GetFields(Members).Where(f => f.IsDefined(typeof(InjectAttribute))))
                    field.SetValue(target, Resolve(field.FieldType));

                foreach (var property in type.GetProperties(Members).Where(p => p.IsDefined(typeof(InjectAttribute))))
                    property.SetValue(target, Resolve(property.PropertyType));
            }

            foreach (var type in types)
            {
                foreach (var method in type.GetMethods(Members).Where(m => m.IsDefined(typeof(InjectAttribute))))
                    method.Invoke(target, method.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            }
        }

        /// <summary>
        /// Clones the prefab at the position, injects its MonoBehaviours, then wakes it.
        /// </summary>
        public T InstantiatePrefabForComponent<T>(UnityEngine.Object prefab, Vector3 position, Quaternion rotation)
        {
            var clone = EngineLoop.Clone(prefab, null, false);
            var gameObject = clone as GameObject ?? ((Component)clone).gameObject;
            gameObject.transform.position = position;
            InjectHierarchy(gameObject.transform);
            EngineLoop.WakeTree(gameObject);
            return gameObject.GetComponent<T>();
        }

        internal void InjectHierarchy(Transform root)
        {
            foreach (var behaviour in root.gameObject.GetComponents<MonoBehaviour>())
                Inject(behaviour);

            for (int i = 0; i < root.childCount; i++)
                InjectHierarchy(root.GetChild(i));
        }

        private Binding Add(IEnumerable<Type> contracts, Type concrete)
        {
            var binding = new Binding(contracts, concrete);
            _bindings.Add(binding);
            return binding;
        }

        private object Instance(Binding binding)
        {
            if (binding.Instance != null)
                return binding.Instance;

            if (_singletons.TryGetValue(binding.Concrete, out var singleton))
                return singleton;

            var constructor = binding.Concrete.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var instance = constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            _singletons[binding.Concrete] = instance;
            Inject(instance);
            return instance;
        }
    }

    public abstract class InstallerBase
    {
        [Inject] private DiContainer _container;

        protected DiContainer Container => _container;

        public abstract void InstallBindings();
    }

    public abstract class Installer : InstallerBase { }

    public abstract class MonoInstaller : MonoBehaviour
    {
        [Inject] private DiContainer _container;

        protected DiContainer Container => _container;

        public virtual void InstallBindings() { }
    }

    /// <summary>
    /// Installs its MonoInstallers into a new container whose parent is the given one.
    /// </summary>
    public abstract class Context : MonoBehaviour
    {
        [SerializeField] private List<MonoInstaller> _monoInstallers = new();

        public DiContainer Container { get; private set; }

        protected void Install(DiContainer parent)
        {
            Container = new DiContainer(parent);
            foreach (var installer in _monoInstallers)
            {
                Container.Inject(installer);
                installer.InstallBindings();
            }
        }

        protected void InitializeAll()
        {
            foreach (var initializable in Container.ResolveAll<IInitializable>())
                initializable.Initialize();
        }
    }

    /// <summary>
    /// The container that both scenes share; kept on load and parent of each scene's container.
    /// </summary>
    [DefaultExecutionOrder(-9999)]
    public sealed class ProjectContext : Context
    {
        private static ProjectContext _instance;

        public static ProjectContext Instance => _instance;

        private void Awake()
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            Install(null);
            Container.InjectHierarchy(transform);
            InitializeAll();
        }
    }

    /// <summary>
    /// Installs and injects the scene before the other objects wake, initializes in binding order
    /// before any other Start, ticks each frame and disposes when the scene unloads.
    /// </summary>
    [DefaultExecutionOrder(-9999)]
    public sealed class SceneContext : Context
    {
        private List<ITickable> _tickables = new();
        private List<IDisposable> _disposables = new();

        private void Awake()
        {
            Install(ProjectContext.Instance != null ? ProjectContext.Instance.Container : null);
            foreach (var sceneObject in EngineLoop.SceneObjects(gameObject.Scene))
            {
                foreach (var behaviour in sceneObject.GetComponents<MonoBehaviour>().Where(b => b is not Context))
                    Container.Inject(behaviour);
            }
        }

        private void Start()
        {
            InitializeAll();
            _tickables = Container.ResolveAll<ITickable>();
            _disposables = Container.ResolveAll<IDisposable>();
        }

        private void Update()
        {
            foreach (var tickable in _tickables)
                tickable.Tick();
        }

        private void OnDestroy()
        {
            foreach (var disposable in _disposables)
                disposable.Dispose();
        }
    }
}
