// Stand-in of Unity's runtime statics and attributes (Time, Input, Debug, Application,
// AudioListener, coroutines, serialization attributes). Plain data driven by EngineLoop; the
// host sets the input through the members marked as the stand-in's own. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new();
        private static bool _mouseDown;
        private static KeyCode _keyDown;

        public static Vector3 mousePosition { get; private set; }

        public static float GetAxisRaw(string axisName) => _axes.TryGetValue(axisName, out var value) ? value : 0f;
        public static bool GetMouseButtonDown(int button) => button == 0 && _mouseDown;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == _keyDown;

        /// <summary>
        /// The stand-in's own: holds an axis until it is set again.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            _axes[axisName] = value;
        }

        /// <summary>
        /// The stand-in's own: the left button goes down at a screen point for the next frame.
        /// </summary>
        public static void PressMouseButton(Vector3 screenPosition)
        {
            mousePosition = screenPosition;
            _mouseDown = true;
        }

        /// <summary>
        /// The stand-in's own: the key goes down for the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            _keyDown = key;
        }

        internal static void EndFrame()
        {
            _mouseDown = false;
            _keyDown = KeyCode.None;
        }

        internal static void Reset()
        {
            EndFrame();
            _axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    /// <summary>
    /// A running coroutine: a stack of enumerators, the innermost stepped first.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour Owner;
        internal readonly Stack<IEnumerator> Stack = new();
        internal int LastStepFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Stack.Push(routine);
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MinAttribute : Attribute
    {
        public MinAttribute(float min) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    /// <summary>
    /// Lower orders get Awake, Start and Update first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }

        public int order { get; }
    }
}
