// Stand-in for Unity's UI package (UnityEngine.UI) and the UnityEvent that a button's onClick is,
// written from what src/ and the example call. Not Unity: the components only keep their values.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        /// <summary>Calls every listener; an exception is printed and the next listener still runs.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float maxValue = 1f;

        /// <summary>Kept between 0 and maxValue, as a slider does.</summary>
        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, 0f, maxValue); }
        }
    }
}
