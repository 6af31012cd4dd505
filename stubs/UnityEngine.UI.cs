// Stand-in for Unity's UnityEngine.UI components that the scripts in src/ use: they hold their
// values and draw nothing. A click is delivered by calling the button's handler.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        Color value = Color.white;
        public Sprite sprite;

        /// <summary>Setting the colour of a destroyed image throws, as in Unity.</summary>
        public Color color
        {
            get => value;
            set => this.value = destroyed ? throw new MissingReferenceException("The Image has been destroyed.") : value;
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class InputField : Behaviour
    {
        public enum ContentType { Standard, Password }
        public class OnChangeEvent : UnityEvent<string> { }

        string value = "";
        public ContentType contentType;
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        /// <summary>Setting a new value raises onValueChanged, as Unity does.</summary>
        public string text
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
