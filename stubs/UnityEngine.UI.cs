// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: the UI components
// the game's scripts read and write, with no rendering. Clicks come from the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }
        public int pixelDragThreshold = 10;

        /// <summary>
        /// Nothing clears current when this is disabled, unlike Unity, where a disabled event
        /// system stops being current.
        /// </summary>
        void OnEnable() { current = this; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float _fillAmount = 1f;

        public float fillAmount { get { return _fillAmount; } set { _fillAmount = System.Math.Clamp(value, 0f, 1f); } }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : UIBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : UIBehaviour
    {
        public string text = string.Empty;
    }

    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// Setting this scrolls nothing here, unlike Unity, where it moves the content to that
        /// position.
        /// </summary>
        public Vector2 normalizedPosition;
    }
}
