using System;
using System.Collections.Generic;
using UnityEngine;

public enum GameWindow
{
    Shop,
    DailyBonus,
    LevelSelect
}

/// <summary>
/// Opens windows from "Windows/NAME" prefabs, newest on top; closeOthers closes the open ones first.
/// </summary>
public static class GameWindowInterface
{
    private static readonly List<KeyValuePair<GameObject, Action>> windows = new List<KeyValuePair<GameObject, Action>>();

    public static void OpenWindow(GameWindow window, bool closeOthers = true, Action onOpen = null, Action onClose = null)
    {
        if (closeOthers)
        {
            while (CloseLastWindow())
            {
            }
        }
        GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("Windows/" + window)) as GameObject;
        windows.Add(new KeyValuePair<GameObject, Action>(obj, onClose));
        if (onOpen != null)
        {
            onOpen();
        }
    }

    /// <summary>
    /// Closes the newest open window; false when none is open.
    /// </summary>
    public static bool CloseLastWindow()
    {
        windows.RemoveAll(w => w.Key == null);
        if (windows.Count == 0)
        {
            return false;
        }
        KeyValuePair<GameObject, Action> last = windows[windows.Count - 1];
        windows.RemoveAt(windows.Count - 1);
        UnityEngine.Object.Destroy(last.Key);
        if (last.Value != null)
        {
            last.Value();
        }
        return true;
    }
}
