// Part of the stand-in for the Unity engine: the UnityEngine.UI components, kept as state; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    /// <summary>Marks the components that give their GameObject a RectTransform.</summary>
    internal interface IUIComponent { }

    public enum TextAnchor { MiddleCenter }

    public class Text : Behaviour, IUIComponent
    {
        public string text = string.Empty;
        public Font font;
        public int fontSize = 14;
        public Color color = Color.white;
        public TextAnchor alignment;
    }

    public class Shadow : Behaviour, IUIComponent
    {
        public Color effectColor = Color.black;
        public Vector2 effectDistance = new Vector2(1, -1);
    }

    public class Outline : Shadow { }

    public class Image : Behaviour, IUIComponent { }

    public class Button : Behaviour, IUIComponent
    {
        /// <summary>What a click runs; in Unity the scene attaches it.</summary>
        public event Action onClick;

        /// <summary>For the host: a click on the button.</summary>
        public void Click() => onClick?.Invoke();
    }
}
