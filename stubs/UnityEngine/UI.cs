// Stand-in for Unity's UI, events and event system (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems), which can't be had here: plain values, nothing drawn; a press is the
// host's Invoke on a button's onClick.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            Listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction Call in Listeners.ToArray())
            {
                Call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>UI objects are made with a RectTransform.</summary>
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A cloned button has its own listeners.</summary>
        internal override Component Clone()
        {
            Button Copy = (Button)base.Clone();
            Copy.onClick = new ButtonClickedEvent();
            return Copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable()
        {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}
