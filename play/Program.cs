// The console player: does the engine's part. Loads the title scene, then reads commands from
// standard input (see README) and prints what happens.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Registers the scene builders, loads "Cover" and runs one frame so it starts. It then reads
    /// one command per line until Host.Quit is set, input ends or a line is "quit". Blank lines are
    /// skipped, so Run always gets at least one word.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene("Cover");
        Host.Frame();
        string line;
        // Host.Quit is checked before each read, so a command that sets it ends the loop without
        // reading another line.
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            if (line.Trim().Length > 0) Run(line);
        }
    }

    /// <summary>Runs one command; a failure prints one line and the game goes on.</summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces never make empty words. A missing argument
        // throws IndexOutOfRangeException, which the catch below prints.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Console.WriteLine("> " + line.Trim());
        try
        {
            switch (words[0])
            {
                case "scene": Host.LoadScene(words[1]); Host.Frame(); break;
                case "click": Click(words); break;
                // The key name is matched ignoring case, so "key escape" gives KeyCode.Escape. An
                // unknown name throws and is printed as an error.
                case "key": Host.Press(Enum.Parse<KeyCode>(words[1], true)); Host.Frame(); break;
                // Runs one frame per 0.1 seconds asked for, rounded. "wait 1" gives Round(10) = 10
                // frames; "wait 0.04" gives Round(0.4) = 0 frames.
                case "wait": for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.1f); i > 0; i--) Host.Frame(); break;
                case "show": foreach (var root in Host.Roots) Show(root.transform, 0); break;
                case "pref": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            // Only the exception's type name and message are printed. The loop in Main then goes
            // on with the next line.
            Console.WriteLine("[error] " + e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>What a tap does: SendMessage METHOD [ARG] to the object, or without a method its Button's
    /// listeners; then one frame. ARG is an int, float, bool, @OBJECT (its children) or text.</summary>
    static void Click(string[] words)
    {
        // Find gives null when no active object matches, so nothing is sent.
        var target = Find(words[1]);
        if (target == null)
        {
            Console.WriteLine("no active object " + words[1]);
            return;
        }
        if (words.Length == 2) target.GetComponent<Button>().onClick.Invoke();
        else target.SendMessage(words[2], words.Length > 3 ? Arg(string.Join(" ", words.Skip(3))) : null);
        Host.Frame();
    }

    static object Arg(string text)
    {
        int i;
        float f;
        bool b;
        if (int.TryParse(text, out i)) return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (bool.TryParse(text, out b)) return b;
        if (!text.StartsWith("@")) return text;
        // If no active object has that name, Find returns null and .transform throws; Run prints
        // the error.
        var parent = Find(text.Substring(1)).transform;
        // Gives a Transform[] of the direct children only, in child order.
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
    }

    /// <summary>NAME, PARENT/NAME (NAME somewhere under PARENT), and #K for the K-th such (from 0);
    /// a clone answers to its prefab's name too.</summary>
    public static GameObject Find(string path)
    {
        int k = 0;
        int hash = path.IndexOf('#');
        if (hash >= 0)
        {
            // Splits off "#K". For "Panel/Label#1", k becomes 1 and path becomes "Panel/Label". A
            // non-number after '#' makes int.Parse throw.
            k = int.Parse(path.Substring(hash + 1));
            path = path.Substring(0, hash);
        }
        var names = path.Split('/');
        // An object matches if it is active in the hierarchy and has the last name, and if every
        // earlier name matches some ancestor at any depth, in any order. Matches are counted in
        // the pre-order of All across the roots, and ElementAtOrDefault gives null past the end.
        return Host.Roots.SelectMany(r => All(r.transform)).Where(t => t.gameObject.activeInHierarchy && Named(t, names.Last())
            && names.Take(names.Length - 1).All(n => Above(t).Any(a => Named(a, n)))).Select(t => t.gameObject).ElementAtOrDefault(k);
    }

    /// <summary>
    /// "(Clone)" is the suffix Object.Instantiate adds to a copy's name.
    /// </summary>
    static bool Named(Transform t, string name) { return t.gameObject.name == name || t.gameObject.name == name + "(Clone)"; }

    static System.Collections.Generic.IEnumerable<Transform> All(Transform t)
    {
        // Pre-order: the node first, then each child's subtree in child order. This is the order
        // in which #K counts.
        return new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => All(t.GetChild(i))));
    }

    static System.Collections.Generic.IEnumerable<Transform> Above(Transform t)
    {
        // Yields the ancestors nearest first, not counting t itself.
        for (t = t.parent; t != null; t = t.parent) yield return t;
    }

    static void Show(Transform t, int depth)
    {
        var obj = t.gameObject;
        // Checks activeSelf and returns before recursing, so an inactive object hides its whole
        // subtree.
        if (!obj.activeSelf) return;
        string line = new string(' ', depth * 2) + obj.name;
        var text = obj.GetComponent<Text>();
        var slider = obj.GetComponent<Slider>();
        var image = obj.GetComponent<Image>();
        var animator = obj.GetComponent<Animator>();
        var renderer = obj.GetComponent<Renderer>();
        // Newlines are escaped so that each object stays on one output line.
        if (text != null) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
        if (slider != null) line += " value=" + slider.value.ToString("0.###", CultureInfo.InvariantCulture);
        if (image != null && image.fillAmount != 1) line += " fill=" + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture);
        // Colours are compared as formatted strings, so a white image adds no colour.
        if (image != null && image.color.ToString() != Color.white.ToString()) line += " color=" + image.color;
        // overrideSprite wins over sprite when both are set.
        if (image != null && (image.overrideSprite ?? image.sprite) != null) line += " sprite=" + (image.overrideSprite ?? image.sprite).name;
        if (animator != null) line += " animator=" + animator.state;
        if (renderer != null) line += " color=" + renderer.material.color;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
