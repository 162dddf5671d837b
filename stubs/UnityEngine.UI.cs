// Stand-in for Unity UI (UnityEngine.UI, UnityEngine.Events): buttons, images and texts as plain components, for running the game's scripts in a console host.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var l in listeners.ToArray())
            {
                l();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public struct SpriteState
    {
        public Sprite pressedSprite, disabledSprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        Image img;
        public ButtonClickedEvent onClick = new();
        public SpriteState spriteState;

        public Image image
        {
            get => img ?? GetComponent<Image>();
            set => img = value;
        }

        internal override Component Clone(GameObject g)
        {
            var b = (Button)base.Clone(g);
            b.onClick = new();
            return b;
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;

        public RectTransform rectTransform => transform as RectTransform;

        /// <summary>
        /// Always sets the size to 1 by 1, whereas Unity sets it to the sprite's native pixel size.
        /// </summary>
        public void SetNativeSize() => rectTransform.sizeDelta = new Vector2(1, 1);
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    internal class Placeholder
    {
    }
}
