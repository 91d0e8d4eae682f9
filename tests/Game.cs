/*
 * Load resets the engine and enters a scene, Run feeds commands to the program in order, and
 * Shown, Get and User read back the resulting objects and user data.
 */
using GameDataEditor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene as the player does, from a blank engine, and runs its commands.</summary>
static class Game
{
    public static void Load(string scene, System.Action before = null)
    {
        Host.Reset();
        Scenes.Register();
        // Runs before the scene loads, so its set-up is in place when the scene starts.
        before?.Invoke();
        Host.LoadScene(scene);
        Host.Frame();
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    public static bool Shown(string name) { return Program.Find(name) != null; }

    public static T Get<T>(string name) { return Program.Find(name).GetComponent<T>(); }

    public static GDEUserData User { get { return Main.Sington().GetUserData(); } }
}
