/*
 * Gives tests one way to begin a run and read its results. Start resets the engine and save, then
 * starts a scene with output going to Log, and the helpers find objects by name and search Log
 * line by line.
 */
using System;
using System.IO;
using System.Linq;
using SaveGame;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh from a scene, as the start program does, on an empty save
/// kept in memory, with the output captured.</summary>
static class Play
{
    public static StringWriter Log;

    public static void Start(int scene, int money = 0)
    {
        Engine.Reset();
        PlayerPrefs.path = null;
        PlayerPrefs.SetInt("SkinData", 1);
        SaveProfileManager.LoadTrigger();
        SaveProfileManager.Money.Value = money;
        SaveProfileManager.skin.Number = 0;
        Scenes.Register();
        // Output is captured only from here, so Log holds what the scene start and later frames
        // print, not the setup above.
        Console.SetOut(Log = new StringWriter());
        Engine.Start(scene);
        Engine.Run(10);
    }

    public static GameObject Find(string name) => Engine.objects.First(g => g.name == name);
    public static string[] Loaded => UnityEngine.SceneManagement.SceneManager.GetAllScenes().Select(s => s.name).ToArray();
    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;
    /// <summary>
    /// Lines are trimmed before the exact match, so a trailing \r or spaces do not matter.
    /// </summary>
    public static bool Said(string line) => Log.ToString().Split('\n').Select(l => l.Trim()).Contains(line);
    public static void Tap(Vector3 world, Camera cam)
    {
        var p = cam.WorldToScreenPoint(world);
        Input.Tap(p.x, p.y);
        Engine.Run(2);
    }
    public static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < .05f, expected + " != " + actual);
    public static object Field(object o, string name) => o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
}
