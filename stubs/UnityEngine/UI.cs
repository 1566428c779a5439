// Stand-in for the Unity engine: the UI components (state and events only; nothing is drawn or laid out).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        Color m_Color = Color.white;

        public bool raycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public virtual void SetNativeSize()
        {
        }

        public virtual void SetAllDirty()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField]
        string m_Text = "";

        public int fontSize = 14;
        public TextAnchor alignment;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField]
        float m_FillAmount = 1f;

        public Sprite sprite;

        // Kept between 0 and 1.
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        [SerializeField]
        bool m_Interactable = true;

        public Graphic targetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        // Interactable, and no CanvasGroup above turns interaction off.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled)
                {
                    if (!g.interactable)
                    {
                        return false;
                    }
                    if (g.ignoreParentGroups)
                    {
                        break;
                    }
                }
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // A left click on an active, interactable button invokes onClick.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField]
        bool m_IsOn;

        [SerializeField]
        ToggleGroup m_Group;

        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();

        // Setting a new value fires onValueChanged.
        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group?.UnregisterToggle(this);
                m_Group = value;
                if (value != null && isActiveAndEnabled)
                {
                    value.RegisterToggle(this);
                    if (m_IsOn)
                    {
                        value.NotifyToggleOn(this);
                    }
                }
            }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value)
            {
                return;
            }
            m_IsOn = value;
            if (value && m_Group != null && isActiveAndEnabled)
            {
                m_Group.NotifyToggleOn(this, sendCallback);
            }
            if (sendCallback)
            {
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
            {
                return;
            }
            if (m_IsOn && m_Group != null && !m_Group.allowSwitchOff)
            {
                return;
            }
            isOn = !m_IsOn;
        }

        protected override void OnEnable()
        {
            m_Group?.RegisterToggle(this);
        }

        protected override void OnDisable()
        {
            m_Group?.UnregisterToggle(this);
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff;

        public void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
            {
                m_Toggles.Add(toggle);
            }
        }

        public void UnregisterToggle(Toggle toggle)
        {
            m_Toggles.Remove(toggle);
        }

        // The other toggles of the group go off.
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (!ReferenceEquals(t, toggle))
                {
                    if (sendCallback)
                    {
                        t.isOn = false;
                    }
                    else
                    {
                        t.SetIsOnWithoutNotify(false);
                    }
                }
            }
        }

        public bool AnyTogglesOn()
        {
            return m_Toggles.Any(t => t.isOn);
        }
    }

    public class InputField : Selectable
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        string m_Text = "";

        public int characterLimit;
        public Text textComponent;
        public Graphic placeholder;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        // Called for typed characters only (not when text is set).
        public OnValidateInput onValidateInput { get; set; }

        public bool isFocused { get; private set; }

        // Setting a new value (cut to characterLimit) fires onValueChanged.
        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string value)
        {
            SetText(value, false);
        }

        void SetText(string value, bool sendCallback)
        {
            value = value ?? "";
            if (characterLimit > 0 && value.Length > characterLimit)
            {
                value = value.Substring(0, characterLimit);
            }
            if (value == m_Text)
            {
                return;
            }
            m_Text = value;
            if (textComponent != null)
            {
                textComponent.text = value;
            }
            if (sendCallback)
            {
                onValueChanged.Invoke(value);
            }
        }

        public void ActivateInputField()
        {
            isFocused = true;
        }

        public void DeactivateInputField()
        {
            isFocused = false;
        }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);
        public bool useGraphicAlpha = true;
    }

    public class Outline : Shadow
    {
    }
}
