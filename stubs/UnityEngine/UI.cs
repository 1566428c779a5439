// Stand-in for the Unity engine: the UI components (state and events only; nothing is drawn or laid out).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField]
        string m_Text = "";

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
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // A click on an active, interactable button invokes onClick.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable
    {
        /// <summary>
        /// In Unity, setting isOn fires onValueChanged and updates a ToggleGroup; here it is a bare
        /// field with no event.
        /// </summary>
        public bool isOn;
    }

    public class InputField : Selectable
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        string m_Text = "";

        public OnChangeEvent onValueChanged = new OnChangeEvent();

        // Called for typed characters only (not when text is set).
        public OnValidateInput onValidateInput { get; set; }

        // Setting a new value fires onValueChanged.
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (value != m_Text)
                {
                    m_Text = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow
    {
    }
}
