/*
 * Keeps a list of observer components for each notification name. AddObserver adds each observer
 * at most once per name. PostNotification drops destroyed observers, then sends the method named
 * like the notification to each one, passing a Notification with the sender, name and data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Posts a named notification to every live observer of that name, by SendMessage.
/// </summary>
public class NotificationCenter
{
    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();
    private readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        if (!observers[name].Contains(observer))
        {
            observers[name].Add(observer);
        }
    }

    public void PostNotification(Component sender, string name, Hashtable data = null)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        // Unity's == null is true for destroyed components, so dead observers are dropped before
        // sending.
        list.RemoveAll(o => o == null);
        Notification note = new Notification { sender = sender, name = name, data = data };
        // Walks a copy, so an observer that adds observers while handling the message does not
        // change the list being iterated.
        foreach (Component observer in list.ToArray())
        {
            observer.SendMessage(name, note);
        }
    }
}
