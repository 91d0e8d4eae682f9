/*
 * Keeps the opened widget prefabs in a list, newest last, and lets callers close the top one or
 * look one up. Each read of nowStackSize first drops entries whose object has since been
 * destroyed, so Pop, GetWidget and GetTopWidget only see live widgets, even after a widget was
 * destroyed outside Pop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget
{
    public enum WidgetName
    {
        FirstPuechasePanel
    }

    /// <summary>
    /// A stack of widgets opened from "Widgets/NAME" prefabs.
    /// </summary>
    public class WidgetManager
    {
        public static readonly WidgetManager Instance = new WidgetManager();
        private readonly List<KeyValuePair<WidgetName, GameObject>> stack = new List<KeyValuePair<WidgetName, GameObject>>();

        public int nowStackSize
        {
            get
            {
                stack.RemoveAll(w => w.Value == null);
                return stack.Count;
            }
        }

        public void Push(WidgetName name)
        {
            GameObject obj = Object.Instantiate(Resources.Load("Widgets/" + name)) as GameObject;
            stack.Add(new KeyValuePair<WidgetName, GameObject>(name, obj));
        }

        /// <summary>
        /// Closes the top widget, destroying it or only hiding it; nothing when none is open.
        /// </summary>
        public void Pop(bool destroy)
        {
            if (nowStackSize == 0)
            {
                return;
            }
            GameObject top = stack[stack.Count - 1].Value;
            stack.RemoveAt(stack.Count - 1);
            if (destroy)
            {
                Object.Destroy(top);
            }
            else
            {
                // A hidden widget still leaves the list, so a later Push makes a fresh instance
                // instead of showing this one again.
                top.SetActive(false);
            }
        }

        public GameObject GetWidget(WidgetName name)
        {
            // When the name is not open, FindLast gives a default pair whose Value is null; when
            // the name is open more than once, the newest instance wins.
            return nowStackSize == 0 ? null : stack.FindLast(w => w.Key == name).Value;
        }

        public GameObject GetTopWidget()
        {
            return nowStackSize == 0 ? null : stack[stack.Count - 1].Value;
        }
    }
}
