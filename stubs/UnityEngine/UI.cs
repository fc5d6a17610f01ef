// Stand-in of Unity's UI, events, event systems, scene management, serialization and TextMeshPro
// namespaces: plain data with the members that src/ and host/ call. Not Unity's or TextMeshPro's
// code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new();

        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void RemoveListener(UnityAction call) => _listeners.Remove(call);

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray())
                listener();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new();

        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (var listener in _listeners.ToArray())
                listener(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Nothing here reacts to pointer clicks, so onClick runs only when invoked directly; Unity's
    /// Button invokes it on a click while interactable.
    /// </summary>
    public sealed class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new();
    }

    /// <summary>
    /// Setting value clamps it and notifies listeners when it changes.
    /// </summary>
    public sealed class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1f;
        [SerializeField] private float _value;

        public UnityEvent<float> onValueChanged { get; } = new();

        public float value
        {
            get => _value;
            set
            {
                float clamped = System.Math.Clamp(value, minValue, maxValue);
                if (clamped == _value)
                    return;

                _value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }

        public void SetValueWithoutNotify(float input)
        {
            _value = System.Math.Clamp(input, minValue, maxValue);
        }
    }

    public sealed class Image : Behaviour
    {
        public Sprite sprite;
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Does nothing; Unity recalculates the layout under that root at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene registered for that build index replaces the loaded one at the end of the
        /// frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.RequestLoad(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.Serialization
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
    }
}
