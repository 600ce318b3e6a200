// Stand-in for the Unity player, the host's part and no more: it loads the first scene, "startup",
// runs frames, and fills each scene that the game asks for with the game's components (there are no
// scene files; the table below says what each scene holds). It is also the input device and the
// screen: commands come on standard input, one a line. "--url URL" is the URL the app is started
// with (a link that opened it); another argument names the first scene. The commands:
//   click NAME    taps the shown GUI element (or immediate-mode button) of that name; "NAME N"
//                 the Nth of that name on the screen; else the scene object of that path's end
//                 (for example MOField/Slot3): a tk2d or collider button at or under it
//   spin NAME SECONDS  presses at the GUI element of that name and drags around its centre, two
//                 turns a second, then lets go (the fishing reel)
//   type TEXT     types the text into the text field shown in the next frame
//   key NAME      presses a key (for example F1) for one frame
//   wait SECONDS  lets the game run that long
//   screen        prints the shown GUI elements with their label text, then the scene's buttons
//   load SCENE    loads a scene by name
//   quit          stops the player
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using UnityEngine;

public static class Player
{
    const float FrameSeconds = 1f / 30f;

    /// <summary>A fishing location's scene (the scene bundles' names).</summary>
    static readonly string[][] FishingScene =
    {
        new[] { "Main Camera", "UnityEngine.Camera" }, new[] { "iGUI Root", "iGUICode_01_LohNess" }, new[] { "MiniGameLogicDirector", "MiniGameLogicDirector" },
        new[] { "Ambient", "AmbientStarter track.source=Sounds/ambient_lake" },
    };

    /// <summary>
    /// Scene name to its objects: an object's name ("Parent/Child" puts it under the object of
    /// that path), then its components. A component is its type, then the values a designer set on
    /// it, each "field=value" ("field.member=value" sets a member of a serializable field; a field
    /// holding a component names the child object that holds it; a vector or rectangle is its numbers,
    /// "x,y,z" or "x,y,width,height"). "UnityEngine.Transform localPosition=x,y,z" places the object.
    /// </summary>
    static readonly Dictionary<string, string[][]> Scenes = new Dictionary<string, string[][]>
    {
        // The first scene also holds the persistent objects whose Start must have run before the
        // login scene uses them; DontDestroyOnLoadObject keeps them.
        { "startup", new[] { new[] { "iGUI Root", "iGUICode_startup" }, new[] { "StartupLogicDirector", "StartupLogicDirector" },
            new[] { "UserSessionManager", "UserSessionManager", "DontDestroyOnLoadObject" }, new[] { "LogReport", "LogReport", "DontDestroyOnLoadObject" },
            new[] { "ProfileManager", "UserProfileManager", "DontDestroyOnLoadObject" },
            new[] { "AudioManager", string.Join(" ", new[] { "AudioManager" }.Concat(EffectClips())), "DontDestroyOnLoadObject" } } },
        { "login", new[] { new[] { "iGUI Root", "iGUICode_login" }, new[] { "AuthorizationLogicDirector", "AuthorizationLogicDirector" } } },
        { "managementBootstrap", new[] { new[] { "iGUI Root", "iGUICode_managementBootstrap" }, new[] { "ManagementBootstraper", "ManagementBootstraper" } } },
        // The fish farm: the camera with its pan and zoom behaviours, the field and the lakes with
        // the building slots the catalog's FieldMap and lakes number: the field's row of slots, the
        // lakes above it with their slots, all within the camera's bounds (-5,-4 to 27,20).
        { "management", new[] {
            new[] { "Main Camera", "UnityEngine.Camera", "CameraPan panBoundaries=-5,-4,32,24", "CameraZoom", "CameraMouseTouchPan", "CameraPinchZoom", "CameraMouseZoom", "CameraSetup" },
            new[] { "MOField", "MOField" }, new[] { "Music", "MusicStarter track.source=Sounds/music_farm" } }
            .Concat(Slots("MOField", "MOFieldBuildingSlot", 11))
            .Concat(Lake("MOLakeSmallPond", "lake.smallPond", 2, "0,10,0"))
            .Concat(Lake("MOLakeTropicalLake", "lake.tropicalLake", 3, "12,10,0"))
            .Concat(new[] { new[] { "iGUI Root", "iGUI.iGUIRoot", "iGUICode_management" }, new[] { "ManagementLogicDirector", "ZennoNix.ManagementLogicDirector" }, new[] { "DebugCheats", "DebugCheats enabledInRelease=true", "DebugSendLogs enabledInRelease=true" }, new[] { "iGUI Root/fps", "iGUI.iGUILabel", "HUDFPS" } })
            .ToArray() },
        { "minigameBootstrap", new[] { new[] { "iGUI Root", "iGUICode_minigameBootstrap" }, new[] { "MiniGameBootstraper", "MiniGameBootstraper" } } },
        { "bugReport", new[] { new[] { "iGUI Root", "iGUICode_bugReport" } } },
        // A test scene: a fishing scene with the test's own screen.
        { "tropico", FishingScene.Concat(new[] { new[] { "tropico Root", "iGUICode_tropico" } }).ToArray() },
    };

    /// <summary>A lake on the farm: its catalog id, the collider button it is clicked by, its centre and its slots.</summary>
    static IEnumerable<string[]> Lake(string name, string lakeId, int slots, string position)
    {
        return new[] { new[] { name, "UnityEngine.Transform localPosition=" + position, "MOLake lakeReference.id=" + lakeId }, new[] { name + "/Button", "UnityEngine.Collider", "ColliderButton" }, new[] { name + "/LakeCenter" } }
            .Concat(Slots(name, "MOLakeBuildingSlot", slots));
    }

    /// <summary>Building slots 1..count in a row under a field or above a lake, each with its background and selection frame sprites.</summary>
    static IEnumerable<string[]> Slots(string parent, string slotType, int count)
    {
        return Enumerable.Range(1, count).SelectMany(i => new[]
        {
            new[] { parent + "/Slot" + i + "/background", "tk2dSprite" },
            new[] { parent + "/Slot" + i + "/selectionFrame", "tk2dSprite" },
            new[] { parent + "/Slot" + i, "UnityEngine.Transform localPosition=" + 2 * i + (parent == "MOField" ? ",0,0" : ",3,0"),
                slotType + " index=" + i + " background=background selectionFrame=selectionFrame" },
        });
    }

    /// <summary>The audio manager's effect slots, each with a blank clip named after its slot (the art is not here).</summary>
    static IEnumerable<string> EffectClips()
    {
        return typeof(ZennoNix.Audio.AudioClips).GetFields().Select(f => "clips." + f.Name + ".source=Sounds/" + f.Name.Replace("m_sound_", ""));
    }

    /// <summary>Per scene, the GUI element over the 3D view where no panel covers it: scene objects are tapped through it.</summary>
    static readonly Dictionary<string, string> SceneViews = new Dictionary<string, string> { { "management", "containerSiteView" } };

    static readonly BlockingCollection<string> Commands = new BlockingCollection<string>();

    /// <summary>The mouse's steps in the coming frames, one a frame; the next command waits for them.</summary>
    static readonly Queue<Action> Gesture = new Queue<Action>();

    static int Main(string[] args)
    {
        Host.SceneBuilder += BuildScene;
        Host.SceneExists = SceneExists;
        Host.FieldInitializer = SetDesignerValues;
        new Thread(ReadCommands) { IsBackground = true }.Start();
        var rest = args.ToList();
        int urlFlag = rest.IndexOf("--url");
        if (urlFlag >= 0 && urlFlag + 1 < rest.Count) { AndroidJavaObject.StartupUrl = rest[urlFlag + 1]; rest.RemoveRange(urlFlag, 2); }
        Application.LoadLevel(rest.Count > 0 ? rest[0] : "startup");
        float waitUntil = 0;
        var clock = Stopwatch.StartNew();
        while (!Host.QuitRequested)
        {
            string command;
            // One command a frame, as taps come: what a tap destroys is gone before the next.
            if (Gesture.Count > 0) Gesture.Dequeue()();
            else if (Time.time >= waitUntil && Commands.TryTake(out command)) waitUntil = Run(command);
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
                Click(arg);
                break;
            case "spin":
                var spin = arg.Split(' ');
                Spin(spin[0], float.Parse(spin[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "type":
                GUI.QueueText(arg);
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

    /// <summary>
    /// A GUI element of that name (the Nth shown) is tapped: the pointer goes over it, and its
    /// click handler runs, or, with none, the mouse goes down and up at its centre.
    /// </summary>
    static void Click(string arg)
    {
        int index = 0;
        var space = arg.LastIndexOf(' ');
        var name = space > 0 && int.TryParse(arg.Substring(space + 1), out index) ? arg.Substring(0, space) : arg;
        var named = iGUI.iGUIHost.ShownElements().Where(e => e.name == name);
        var element = index > 0 ? named.Skip(index - 1).FirstOrDefault() : named.LastOrDefault();
        if (element != null) iGUI.iGUIRoot.mouseOverElement = element;
        if (iGUI.iGUIHost.Click(name, index)) return;
        if (element != null)
        {
            var centre = element.getAbsoluteRect().center;
            var point = new Vector2(centre.x, Screen.height - centre.y);
            Input.Mouse(EventType.MouseDown, point);
            Gesture.Enqueue(() => Input.Mouse(EventType.MouseUp, point));
        }
        else if (!TapSceneObject(name)) GUI.QueueClick(name, index);
    }

    /// <summary>
    /// Taps the first enabled tk2d or collider button at or under the shown scene object of that
    /// path: the mouse goes down over it in the coming frame and up in the next, where the toolkit
    /// presses a tk2d button. The mouse is over the scene's view element, or over the modal window
    /// shown above it.
    /// </summary>
    static bool TapSceneObject(string path)
    {
        var target = SceneButtons(((Transform[])UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
            .Where(t => ("/" + PathOf(t)).EndsWith("/" + path))
            .SelectMany(t => t.GetComponentsInChildren<MonoBehaviour>())).FirstOrDefault();
        if (target == null) return false;
        string view;
        var shown = iGUI.iGUIHost.ShownElements();
        iGUI.iGUIRoot.mouseOverElement = iGUI.iGUIHost.ModalWindow(shown)
            ?? (SceneViews.TryGetValue(Application.loadedLevelName, out view) ? shown.FirstOrDefault(e => e.name == view) : null);
        Vector2 point = Camera.main.WorldToScreenPoint(target.transform.position);
        Input.Mouse(EventType.MouseDown, point);
        Gesture.Enqueue(() =>
        {
            Input.Mouse(EventType.MouseUp, point);
            if (target is tk2dButton) ((tk2dButton)target).Press();
        });
        return true;
    }

    /// <summary>The scene's buttons among these scripts: the enabled tk2d and collider buttons on shown objects.</summary>
    static IEnumerable<MonoBehaviour> SceneButtons(IEnumerable<MonoBehaviour> scripts)
    {
        return scripts.Where(b => (b is tk2dButton || b is ColliderButton) && b.enabled && b.gameObject.activeInHierarchy);
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
    }

    /// <summary>
    /// Presses 50 pixels right of the centre of the element's place (shown or not: the mouse goes
    /// to the screen), circles it two turns a second, and lets go.
    /// </summary>
    static void Spin(string name, float seconds)
    {
        var element = ((iGUI.iGUIElement[])UnityEngine.Object.FindObjectsOfType(typeof(iGUI.iGUIElement))).LastOrDefault(e => e.name == name);
        if (element == null) { Console.WriteLine("spin: no element " + name); return; }
        var centre = element.getAbsoluteRect().center;
        Func<float, Vector2> at = turns => new Vector2(centre.x + 50 * (float)Math.Cos(turns * 2 * Math.PI),
            Screen.height - (centre.y + 50 * (float)Math.Sin(turns * 2 * Math.PI)));
        Input.Mouse(EventType.MouseDown, at(0));
        int frames = (int)(seconds / FrameSeconds);
        for (int i = 1; i <= frames; i++)
        {
            var turns = 2 * i * FrameSeconds;
            Gesture.Enqueue(() => Input.Mouse(EventType.MouseDrag, at(turns)));
        }
        Gesture.Enqueue(() => Input.Mouse(EventType.MouseUp, at(2 * frames * FrameSeconds)));
    }

    static void PrintScreen()
    {
        Console.WriteLine("--- screen: " + Application.loadedLevelName);
        foreach (var e in iGUI.iGUIHost.ShownElements())
            Console.WriteLine(e.name + (e.label != null && !string.IsNullOrEmpty(e.label.text) ? ": " + e.label.text : ""));
        foreach (var text in GUI.DrawnLastFrame) Console.WriteLine(text);
        foreach (var button in SceneButtons(UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()))
            Console.WriteLine("scene: " + PathOf(button.transform));
        Console.WriteLine("---");
    }

    /// <summary>The scenes of the build: the table's, the test scenes (a screen script of their name) and the fishing places' bundles.</summary>
    static bool SceneExists(string scene)
    {
        return Scenes.ContainsKey(scene) || FindType("iGUICode_" + scene) != null
            || System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bundles", "scene" + scene + ".unity3d"));
    }

    public static void BuildScene(string scene)
    {
        string[][] objects;
        if (!Scenes.TryGetValue(scene, out objects))
            objects = FindType("iGUICode_" + scene) != null ? new[] { new[] { "iGUI Root", "iGUICode_" + scene } } : FishingScene;
        // As from a scene file: every object is there before the first Awake, and a component has
        // its designer-set values (a reference to a component of a row above) before its Awake.
        var made = new Dictionary<string, GameObject>();
        foreach (var obj in objects) Made(made, obj[0]);
        foreach (var obj in objects)
            foreach (var component in obj.Skip(1))
            {
                var parts = component.Split(' ');
                var type = FindType(parts[0]);
                if (type == null) { Console.WriteLine("player: " + parts[0] + " is not in the build"); continue; }
                s_values = parts.Skip(1).ToArray();
                if (type == typeof(Transform)) { SetDesignerValues(made[obj[0]].transform); s_values = null; continue; }
                try { made[obj[0]].AddComponent(type); }
                finally { s_values = null; }
            }
    }

    /// <summary>The object of that path, made (with its parents) when first named.</summary>
    static GameObject Made(Dictionary<string, GameObject> made, string path)
    {
        GameObject go;
        if (made.TryGetValue(path, out go)) return go;
        var slash = path.LastIndexOf('/');
        go = new GameObject(path.Substring(slash + 1));
        if (slash >= 0) go.transform.parent = Made(made, path.Substring(0, slash)).transform;
        return made[path] = go;
    }

    /// <summary>The values the scene table gives the component being added, "field=value" each.</summary>
    static string[] s_values;

    /// <summary>Restores the designer-set values of a new component (before its Awake), then the engine's blank elements.</summary>
    public static void SetDesignerValues(Component c)
    {
        // The values are the scene's component's own, not those of components its Awake adds.
        var values = s_values ?? new string[0];
        s_values = null;
        foreach (var assignment in values)
        {
            var eq = assignment.IndexOf('=');
            var path = assignment.Substring(0, eq).Split('.');
            var text = assignment.Substring(eq + 1);
            object target = c;
            for (int i = 0; i < path.Length; i++)
            {
                var field = target.GetType().GetField(path[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (i < path.Length - 1)
                {
                    var inner = field.GetValue(target);
                    if (inner == null) field.SetValue(target, inner = field.FieldType.GetConstructor(Type.EmptyTypes) != null
                        ? Activator.CreateInstance(field.FieldType) : FormatterServices.GetUninitializedObject(field.FieldType));
                    target = inner;
                }
                else field.SetValue(target, Parse(c, field.FieldType, text));
            }
        }
        Host.FillDesignerFields(c);
    }

    static object Parse(Component c, Type type, string text)
    {
        if (typeof(Component).IsAssignableFrom(type))
        {
            var t = c.transform;
            foreach (var name in text.Split('/')) t = t.FindChild(name);
            return t.GetComponent(type);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return Resources.Load(text, type);
        if (type.IsEnum) return Enum.Parse(type, text);
        // A vector or rectangle: its constructor's numbers, "x,y,z" or "x,y,width,height".
        if (text.Contains(","))
            return Activator.CreateInstance(type, text.Split(',').Select(v => (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray());
        return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    static Type FindType(string name)
    {
        return typeof(ApiWrapper).Assembly.GetType(name) ?? typeof(Camera).Assembly.GetType(name) ?? typeof(tk2dSprite).Assembly.GetType(name)
            ?? typeof(iGUI.iGUIRoot).Assembly.GetType(name);
    }
}
