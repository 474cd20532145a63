// Stand-in for Unity's UI, events, event system and scene manager: only what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
    }

    public class Selectable : Behaviour
    {
        public Graphic targetGraphic;

        public Image image => targetGraphic as Image;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1;

        [SerializeField]
        private float _value;

        public float value
        {
            get { return _value; }
            set { _value = Math.Clamp(value, minValue, maxValue); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Answers what the host says of the pointer.
    /// </summary>
    public class EventSystem
    {
        /// <summary>
        /// This is never null, while Unity's current is null when no event system is active.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>
        /// The pointerId argument is ignored and every pointer gets the host's single flag, while
        /// Unity answers for the pointer that is passed in.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId = -1)
        {
            return Host.PointerOverUI;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// The scene is loaded at the start of the next frame, as in Unity.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host._pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host._activeScene };
        }
    }
}

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The min and max values are dropped here, while Unity keeps them as public fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}
