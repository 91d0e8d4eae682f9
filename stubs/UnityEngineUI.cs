// Stand-in for Unity's UI package (UnityEngine.UI): the fields and calls the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite, overrideSprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Slider : Component
    {
        /// <summary>
        /// Stores any float, while Unity's Slider clamps value to its minValue–maxValue range.
        /// </summary>
        public float value;
    }

    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
        }
    }
}
