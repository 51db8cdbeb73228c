// A stand-in for the Unity engine: the UI components that the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        private Color ownColor = Color.white;
        internal bool colorSet;

        public Color color
        {
            get { return ownColor; }
            set { ownColor = value; colorSet = true; }
        }
    }

    public class Text : Graphic
    {
        public string text;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public virtual void OnSelect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// Invokes onClick on any click, whatever the pointer button or interactable state, unlike
        /// Unity, which reacts only to the left button of an active, interactable Button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        private string ownText = "";

        public int characterLimit;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();

        // текст держится в пределах characterLimit, изменение вызывает onValueChanged
        public string text
        {
            get { return ownText; }
            set
            {
                string newText = value ?? "";
                if (characterLimit > 0 && newText.Length > characterLimit) { newText = newText.Substring(0, characterLimit); }
                if (newText == ownText) { return; }
                ownText = newText;
                onValueChanged.Invoke(ownText);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (EventSystem.current != null) { EventSystem.current.SetSelectedGameObject(gameObject); }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        private bool on;

        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (value == on) { return; }
                on = value;
                onValueChanged.Invoke(on);
            }
        }

        public void OnPointerClick(PointerEventData eventData) { isOn = !isOn; }
    }

    public class Dropdown : Selectable
    {
        private int ownValue;

        internal List<string> options = new List<string>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get { return ownValue; }
            set
            {
                int newValue = Math.Clamp(value, 0, Math.Max(options.Count - 1, 0));
                if (newValue == ownValue) { return; }
                ownValue = newValue;
                onValueChanged.Invoke(ownValue);
            }
        }

        public void ClearOptions() { options.Clear(); ownValue = 0; }

        public void AddOptions(List<string> newOptions) { options.AddRange(newOptions); }

        // подпись выбранного варианта: экран показывает варианты и номер выбранного
        public void RefreshShownValue() { }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// A plain field in this stub: setting it neither clamps the value to a range nor raises an
        /// onValueChanged event, unlike Unity's Slider.
        /// </summary>
        public float value;
    }
}
