/*
 * Start resets the engine and messenger, points Resources at the src folder that RepositoryRoot
 * finds, registers the builders and loads one scene. Run then takes one text command at a time.
 * The input helpers never touch objects directly: each sets the mouse through Engine.SetMouse and
 * steps Engine.Frame, so presses, moves and releases reach the game spread over frames. Call and
 * Look reach components through reflection and Engine.Objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Feeds frames, taps and drags to the engine stand-in and builds scenes by name.
public static class Host
{
    public static string RepositoryRoot
    {
        get
        {
            // Walks up from the running program's folder until one holds src/Game.csproj, so the
            // sources are found wherever the host is built.
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }

    public static void Start(string scene)
    {
        Engine.Reset();
        Messenger.Cleanup();
        Resources.root = Path.Combine(RepositoryRoot, "src");
        // Register has to run before LoadScene, which is given only a name that Register maps to a
        // builder.
        Scenes.Register();
        Engine.LoadScene(scene);
    }

    public static void Run(string line)
    {
        // A null separator splits on any whitespace and drops empty entries, so "tap   game_next"
        // gives two words. A missing argument throws at words[1], and the reading loop prints that
        // as an error.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(words[1]));
                break;
            case "tap":
                Tap(words[1]);
                break;
            case "drag":
                Drag(words[1], words[2]);
                break;
            case "down":
                Down(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "up":
                Up();
                break;
            case "call":
                Call(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    // Plays S seconds of game time, 30 frames to a second.
    public static void Wait(float seconds)
    {
        // Rounds to whole frames: 0.5 s gives 15 frames, 0.01 s gives none, and a negative time
        // runs nothing.
        for (int i = (int)Math.Round(seconds * 30); i > 0; i--)
        {
            Engine.Frame();
        }
    }

    public static Vector3 ScreenPoint(string name)
    {
        GameObject obj = GameObject.Find(name);
        // GameObject.Find gives null when no active object has that name, so a hidden object fails
        // here before any input is sent.
        if (obj == null)
        {
            throw new ArgumentException("no active object " + name);
        }
        return Camera.main.WorldToScreenPoint(obj.transform.position);
    }

    public static void Tap(string name)
    {
        Vector3 point = ScreenPoint(name);
        Engine.SetMouse(point, true);
        Engine.Frame();
        Engine.SetMouse(point, false);
        Engine.Frame();
    }

    public static void Drag(string name, string target)
    {
        Vector3 from = ScreenPoint(name);
        Vector3 to = ScreenPoint(target);
        Engine.SetMouse(from, true);
        Engine.Frame();
        // Fifteen pressed frames each move i / 15 of the way and land exactly on the target at i =
        // 15. From (0,0) to (150,0) the pointer passes 10, 20 ... 150, so a drag takes 17 frames.
        for (int i = 1; i <= 15; i++)
        {
            Engine.SetMouse(Vector3.LerpUnclamped(from, to, i / 15f), true);
            Engine.Frame();
        }
        Engine.SetMouse(to, false);
        Engine.Frame();
    }

    public static void Down(float x, float y)
    {
        Engine.SetMouse(new Vector3(x, y, 0), true);
        Engine.Frame();
    }

    public static void Up()
    {
        Engine.SetMouse(Input.mousePosition, false);
        Engine.Frame();
    }

    // Calls a public method of that component, static or not, with an optional argument, as a UI button does.
    public static void Call(string componentAndMethod, string arg)
    {
        string[] parts = componentAndMethod.Split('.');
        int count = arg == null ? 0 : 1;
        // The part before the dot picks the first Component type with that simple name in any
        // loaded assembly. The method is matched by name and parameter count: 0 without an
        // argument, 1 with one.
        Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == parts[0] && typeof(Component).IsAssignableFrom(t));
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .First(m => m.Name == parts[1] && m.GetParameters().Length == count);
        object target = null;
        if (!method.IsStatic)
        {
            // An instance method runs on the first object in Engine.Objects that carries the
            // component; First throws when none does.
            target = Engine.Objects.Select(o => o.GetComponent(type.Name)).First(c => c != null);
        }
        // The text argument is converted to the parameter's type, so "3" becomes 3 for an int.
        object[] args = count == 0 ? new object[0] : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType) };
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the method's own exception with its stack, so the loop prints that message
            // rather than the reflection wrapper's.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    // Each active object with its position, scale and sprite name (and its text, so that a question can be read).
    public static void Look()
    {
        foreach (GameObject obj in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
            UnityEngine.UI.Image image = obj.GetComponent<UnityEngine.UI.Image>();
            UnityEngine.UI.Text text = obj.GetComponent<UnityEngine.UI.Text>();
            Sprite sprite = renderer != null ? renderer.sprite : image != null ? image.sprite : null;
            Console.WriteLine(obj.name + " position " + obj.transform.position + " scale " + obj.transform.lossyScale
                + (sprite != null ? " sprite " + sprite.name : "") + (text != null ? " text " + text.text : ""));
        }
    }
}
