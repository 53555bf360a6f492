// A plain stand-in for Unity's uGUI and TextMesh Pro, not the engine: graphics, buttons and sliders that hold
// their values and call their listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke() => listeners.ForEach(l => l());
    }

    public class UnityEvent<T0>
    {
        private readonly List<Action<T0>> listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg) => listeners.ForEach(l => l(arg));
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            // Sets the color at once and ignores the duration and both flags, whereas Unity fades
            // toward the target over the duration.
            color = targetColor;
        }

        internal override string Show() => $"{(enabled ? "" : "off ")}{color}";
    }

    public class Image : Graphic
    {
        internal override string Show() => "image " + base.Show();
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();

        internal override string Show() => interactable ? "button" : "button not interactable";
    }

    public class Slider : Selectable
    {
        private float current;
        public float minValue = 0;
        public float maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                float v = Math.Clamp(value, minValue, maxValue);
                if (v != current)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }

        internal override string Show() => $"slider {current:F2}";
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";

        internal override string Show() => $"text \"{text}\" {base.Show()}";
    }
}
