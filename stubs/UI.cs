// Stand-in for UnityEngine.UI, UnityEngine.Events and CanvasGroup: the widgets' state and events;
// the host draws them as text and delivers clicks (see EventSystem.Reaches for the raycast rules).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    /// <summary>A widget with a value; setting a new value tells the listeners.</summary>
    public class ValueControl<T> : MonoBehaviour
    {
        [SerializeField] private T current;
        public UnityEvent<T> onValueChanged { get; } = new UnityEvent<T>();

        public T value
        {
            get => current;
            set
            {
                if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(current, value))
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : ValueControl<float> { }

    /// <summary>The value is the index of the option picked.</summary>
    public class Dropdown : ValueControl<int> { }
}
