// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events), which can't be had here: the
// components src/ uses, plain, with the click events the example host fires.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray())
            {
                try { a(); } catch (Exception e) { Debug.LogError(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        /// <summary>Moves color to targetColor over duration seconds through the frame loop.</summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            // Unity tweens the CanvasRenderer's color and leaves color untouched; this stub
            // rewrites color itself and ignores ignoreTimeScale and useAlpha.
            Color from = color;
            float t = 0;
            UnityHost.tweens.Add(dt =>
            {
                t += dt;
                color = Color.Lerp(from, targetColor, duration <= 0 ? 1 : t / duration);
                return t < duration;
            });
        }
    }

    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public Sprite sprite; }
    public class RawImage : Graphic { public Texture texture; }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
        /// <summary>
        /// Unity's Toggle has no onClick; it raises onValueChanged with the new bool.
        /// </summary>
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        public float value;
        public UnityEvent onValueChanged = new UnityEvent();
    }
}
