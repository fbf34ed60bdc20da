// Plain stand-in for Unity's UI module, which can't be had here: only the members that the scripts,
// the example and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour { public Sprite sprite; public Color color = new Color(1, 1, 1, 1); }
    public class Text : Behaviour { public string text = ""; public Color color = new Color(0, 0, 0, 1); }
    public class Button : Behaviour { public bool interactable = true; public Events.UnityEvent onClick = new Events.UnityEvent(); }

    public class Slider : Behaviour
    {
        float current;
        public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();
        // A new value calls onValueChanged, as a drag of the handle does.
        public float value
        {
            get => current;
            set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T arg) => listeners.ForEach(l => l(arg));
    }
}
