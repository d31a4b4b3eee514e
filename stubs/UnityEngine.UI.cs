// Stand-in for the Unity engine's UI and event API (namespaces UnityEngine.UI and UnityEngine.Events):
// only the members that the game's scripts call. It is not Unity; nothing is drawn, but texts, values
// and states change as they would on screen.
using System.Collections;
using System.Collections.Generic;
using EngineHost;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        CanvasRenderer renderer;
        public Color color;
        public CanvasRenderer canvasRenderer => renderer ??= new CanvasRenderer();

        /// <summary>Fades the alpha to targetAlpha over duration seconds on the frame loop.</summary>
        public void CrossFadeAlpha(float targetAlpha, float duration, bool ignoreTimeScale)
        {
            Engine.Run(Fade(targetAlpha, duration, ++fadeId));
        }

        int fadeId;

        IEnumerator Fade(float targetAlpha, float duration, int id)
        {
            float start = canvasRenderer.GetAlpha();
            for (float elapsed = 0f; elapsed < duration && id == fadeId; elapsed += Time.deltaTime)
            {
                canvasRenderer.SetAlpha(start + (targetAlpha - start) * elapsed / duration);
                yield return null;
            }
            if (id == fadeId)
            {
                canvasRenderer.SetAlpha(targetAlpha);
            }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float> { }

        float current;
        public SliderEvent onValueChanged { get; } = new SliderEvent();

        /// <summary>Setting a different value calls the onValueChanged listeners, as a drag does.</summary>
        public float value
        {
            get => current;
            set
            {
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class ScrollRect : Behaviour { }
}
