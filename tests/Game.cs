using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the example does: its scene, frames and presses.
static class Game
{
    // A new install; the network is off unless a test turns it on.
    public static void Install(bool offline = true)
    {
        Environment.SetEnvironmentVariable("OFFLINE", offline ? "1" : null);
        PlayerPrefs.DeleteAll();
    }

    // Starts the game, or restarts it with what was saved, and waits out the splash.
    public static List<string> Start() => Scene.Load().Concat(Scene.Do("wait 4")).ToList();

    public static List<string> Do(params string[] lines) => lines.SelectMany(Scene.Do).ToList();

    // What the game writes to standard output (the browser, the ads) while the lines are carried out.
    public static string Out(params string[] lines)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { Do(lines); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static T Get<T>() => Scene.camera.GetComponent<T>();
    public static GameManager Manager => Get<GameManager>();
}
