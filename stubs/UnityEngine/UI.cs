// Stand-in for Unity's UI (UnityEngine.UI: Graphic, Image, Text, Button, Slider) and UnityEvent
// (UnityEngine.Events): state only, shown by the host's text screen; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        float current;
        /// <summary>Clamped to 0..1.</summary>
        public float value { get => current; set => current = Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> persistent = new List<UnityAction>();
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        /// <summary>For the host: a call wired in the inspector; Instantiate points it at the clone.</summary>
        public void AddPersistentListener(UnityAction call) => persistent.Add(call);

        public void Invoke()
        {
            foreach (var call in persistent.ToArray()) call();
            foreach (var call in listeners.ToArray()) call();
        }

        internal UnityEvent Clone(Func<object, object> map)
        {
            var copy = new UnityEvent();
            foreach (var call in persistent)
                copy.persistent.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map(call.Target), call.Method));
            return copy;
        }
    }
}
