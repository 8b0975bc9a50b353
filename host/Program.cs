// The start: plays the engine's part. It registers the scenes, loads the first one (0 unless
// given) and hands typed commands to the engine as a device would, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.path = Path.Combine(Environment.CurrentDirectory, "playerprefs.txt");
        Scenes.Register();
        Engine.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        Engine.Run(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            Func<int, float> num = i => float.Parse(w[i], CultureInfo.InvariantCulture);
            switch (w[0])
            {
                case "wait": Engine.RunSeconds(num(1)); break;
                case "tap": Input.Tap(num(1), num(2)); Engine.Run(2); break;
                case "drag": Input.Drag(num(1), num(2)); Engine.Run(12); break;
                case "axis": Input.SetAxis(w[1], num(2)); break;
                case "press": Press(w[1], w.Length > 2 ? (int)num(2) : 1); Engine.Run(1); break;
                case "show": Show(); break;
                case "quit": return;
                default: Console.WriteLine("Commands: wait S, tap X Y, drag DX DY, axis NAME V, press NAME [N], show, quit"); break;
            }
        }
    }

    /// <summary>Clicks the n-th active Button or Toggle of that object name.</summary>
    static void Press(string name, int n)
    {
        var button = UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.name == name).Skip(n - 1).FirstOrDefault();
        var toggle = UnityEngine.Object.FindObjectsOfType<Toggle>().Where(t => t.name == name).Skip(n - 1).FirstOrDefault();
        if (button) button.onClick.Invoke();
        else if (toggle) toggle.isOn = !toggle.isOn;
        else Console.WriteLine("No active button " + name);
    }

    static void Show()
    {
        var active = SceneManager.GetActiveScene().name;
        Console.WriteLine("Scenes: " + string.Join(", ", SceneManager.GetAllScenes().Select(s => s.name == active ? "*" + s.name : s.name)));
        Console.WriteLine("  Buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Selectable>().Select(b => b.name)));
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine("  " + t.name + ": " + t.text);
        foreach (var a in UnityEngine.Object.FindObjectsOfType<Animator>().Where(a => a.parameters.Count > 0))
            Console.WriteLine("  " + a.transform.root.name + "/" + a.name + " animator: " + string.Join(", ", a.parameters.Select(p => p.Key + "=" + p.Value)));
        foreach (var r in UnityEngine.Object.FindObjectsOfType<SkinnedMeshRenderer>())
            Console.WriteLine("  " + r.transform.root.name + " wears " + r.materials[0]);
        foreach (var c in UnityEngine.Object.FindObjectsOfType<Camera>())
            Console.WriteLine("  " + c.name + " at " + c.transform.position);
        if (Player.Instance)
            Console.WriteLine("  Player at " + Player.Instance.transform.position + ", facing " + Player.Instance.transform.rotation.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture)
                + ", camera pitch " + Player.IdleCamera.transform.rotation.eulerAngles.x.ToString("0", CultureInfo.InvariantCulture) + ", speed " + Player.Instance.Velocity);
    }
}
