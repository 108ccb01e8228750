// Stand-in for Unity's UI widgets (engine not available here): nothing is drawn; a Button clicked through Host.Click invokes onClick, a Slider's new value raises onValueChanged.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float v;
        public float value
        {
            get { return v; }
            set { value = Math.Clamp(value, 0f, 1f); if (value == v) return; v = value; onValueChanged.Invoke(v); }
        }
    }

    public class Text : MonoBehaviour { public string text = ""; }
    public class RawImage : MonoBehaviour { public Texture texture; }
    public class Image : MonoBehaviour { public Sprite sprite; }
}
