// Stand-in for the Unity player, the host's part and no more: it loads the first scene, "startup",
// runs frames, and fills each scene that the game asks for with the game's components (there are no
// scene files; the table below says what each scene holds). It is also the input device and the
// screen: commands come on standard input, one a line:
//   click NAME    taps the shown GUI element (or immediate-mode button) of that name
//   key NAME      presses a key (for example F1) for one frame
//   wait SECONDS  lets the game run that long
//   screen        prints the shown GUI elements with their label text
//   load SCENE    loads a scene by name
//   quit          stops the player
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Player
{
    const float FrameSeconds = 1f / 30f;

    /// <summary>Scene name to its objects: an object's name, then its component types.</summary>
    static readonly Dictionary<string, string[][]> Scenes = new Dictionary<string, string[][]>
    {
        // The first scene also holds the persistent objects whose Start must have run before the
        // login scene uses them; DontDestroyOnLoadObject keeps them.
        { "startup", new[] { new[] { "iGUI Root", "iGUICode_startup" }, new[] { "StartupLogicDirector", "StartupLogicDirector" },
            new[] { "UserSessionManager", "UserSessionManager", "DontDestroyOnLoadObject" }, new[] { "LogReport", "LogReport", "DontDestroyOnLoadObject" } } },
        { "login", new[] { new[] { "iGUI Root", "iGUICode_login" }, new[] { "AuthorizationLogicDirector", "AuthorizationLogicDirector" } } },
        { "managementBootstrap", new[] { new[] { "iGUI Root", "iGUICode_managementBootstrap" }, new[] { "ManagementBootstraper", "ManagementBootstraper" } } },
        { "management", new[] { new[] { "Main Camera", "UnityEngine.Camera" }, new[] { "iGUI Root", "iGUICode_management" }, new[] { "ManagementLogicDirector", "ZennoNix.ManagementLogicDirector" } } },
        { "minigameBootstrap", new[] { new[] { "iGUI Root", "iGUICode_minigameBootstrap" }, new[] { "MiniGameBootstraper", "MiniGameBootstraper" } } },
        { "bugReport", new[] { new[] { "iGUI Root", "iGUICode_bugReport" } } },
    };

    /// <summary>A fishing location's scene (any other name).</summary>
    static readonly string[][] FishingScene =
    {
        new[] { "Main Camera", "UnityEngine.Camera" }, new[] { "iGUI Root", "iGUICode_01_LohNess" }, new[] { "MiniGameLogicDirector", "MiniGameLogicDirector" },
    };

    static readonly BlockingCollection<string> Commands = new BlockingCollection<string>();

    static int Main(string[] args)
    {
        Host.SceneBuilder += BuildScene;
        new Thread(ReadCommands) { IsBackground = true }.Start();
        Application.LoadLevel(args.Length > 0 ? args[0] : "startup");
        float waitUntil = 0;
        var clock = Stopwatch.StartNew();
        while (!Host.QuitRequested)
        {
            string command;
            while (Time.time >= waitUntil && Commands.TryTake(out command))
            {
                waitUntil = Run(command);
                if (Host.QuitRequested) break;
            }
            Host.Frame(FrameSeconds);
            var ahead = Time.time - clock.Elapsed.TotalSeconds;
            if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }
        return 0;
    }

    static void ReadCommands()
    {
        string line;
        while ((line = Console.ReadLine()) != null) Commands.Add(line);
        Commands.Add("quit");
    }

    /// <summary>Runs one command; returns the game time before which no further command runs.</summary>
    static float Run(string line)
    {
        var parts = line.Trim().Split(new[] { ' ' }, 2);
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        Console.WriteLine("> " + line.Trim());
        switch (parts[0])
        {
            case "click":
                if (!iGUI.iGUIHost.Click(arg)) GUI.QueueClick(arg);
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                break;
            case "wait":
                return Time.time + float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
            case "screen":
                PrintScreen();
                break;
            case "load":
                Application.LoadLevel(arg);
                break;
            case "quit":
                Application.Quit();
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + parts[0]);
                break;
        }
        return Time.time;
    }

    static void PrintScreen()
    {
        Console.WriteLine("--- screen: " + Application.loadedLevelName);
        foreach (var e in iGUI.iGUIHost.ShownElements())
            Console.WriteLine(e.name + (e.label != null && !string.IsNullOrEmpty(e.label.text) ? ": " + e.label.text : ""));
        foreach (var text in GUI.DrawnLastFrame) Console.WriteLine(text);
        Console.WriteLine("---");
    }

    public static void BuildScene(string scene)
    {
        string[][] objects;
        if (!Scenes.TryGetValue(scene, out objects))
            objects = FindType("iGUICode_" + scene) != null ? new[] { new[] { "iGUI Root", "iGUICode_" + scene } } : FishingScene;
        foreach (var obj in objects)
        {
            var go = new GameObject(obj[0]);
            foreach (var typeName in obj.Skip(1))
            {
                var type = FindType(typeName);
                if (type == null) Console.WriteLine("player: " + typeName + " is not in the build");
                else go.AddComponent(type);
            }
        }
    }

    static Type FindType(string name)
    {
        return typeof(ApiWrapper).Assembly.GetType(name) ?? typeof(Camera).Assembly.GetType(name);
    }
}
