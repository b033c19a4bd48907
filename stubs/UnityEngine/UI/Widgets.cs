// Stand-in for the Unity engine: the UI components (Canvas, UnityEngine.UI widgets, UnityEngine.EventSystems); nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    // A root canvas covers the screen: its RectTransform is sized to the screen in canvas units.
    public sealed class Canvas : UIBehaviour
    {
        public Camera worldCamera;
        public float planeDistance = 100f;
        public float scaleFactor = 1f;

        public bool isRootCanvas { get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; } }

        void Awake() { Fit(); }
        void OnEnable() { Fit(); }
        void Update() { Fit(); }

        internal void Fit()
        {
            if (!isRootCanvas) return;
            var scaler = GetComponent<CanvasScaler>();
            if (scaler != null) scaleFactor = scaler.ScaleFactor();
            gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height) / scaleFactor;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped in this stub; Unity's BaseEventData keeps it for
        /// its currentInputModule and selectedObject.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public sealed class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        GameObject selected;

        // The first enabled one, as in the engine.
        public static EventSystem current
        {
            get { systems.RemoveAll(x => x == null); return systems.Count > 0 ? systems[0] : null; }
        }

        /// <summary>
        /// Nothing in this stub sets selected, so this is always null, unlike Unity, where
        /// SetSelectedGameObject changes it.
        /// </summary>
        public GameObject currentSelectedGameObject { get { return selected != null ? selected : null; } }

        void OnEnable() { systems.Add(this); }
        void OnDisable() { systems.Remove(this); }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        // A UI element always has a RectTransform; one is put in place when missing.
        public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : Graphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Which pointer button clicked is not checked here; Unity's Button reacts only to the
            // left button.
            if (isActiveAndEnabled && interactable) m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        // Setting a new value raises onValueChanged with it.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // As with Button, the pointer button is ignored here, while Unity's Toggle reacts only
            // to the left button.
            if (isActiveAndEnabled && interactable) isOn = !isOn;
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    // Scales with the screen size against referenceResolution, the mode this game's canvases use.
    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
        [Range(0f, 1f)] public float matchWidthOrHeight;

        internal float ScaleFactor()
        {
            if (referenceResolution.x <= 0f || referenceResolution.y <= 0f) return 1f;
            double w = Math.Log(Screen.width / referenceResolution.x, 2), h = Math.Log(Screen.height / referenceResolution.y, 2);
            return (float)Math.Pow(2, w + (h - w) * Mathf.Clamp01(matchWidthOrHeight));
        }

        void OnEnable() { var canvas = GetComponent<Canvas>(); if (canvas != null) canvas.Fit(); }
    }
}
