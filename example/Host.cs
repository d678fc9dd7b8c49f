/*
 * Boots the game the way Unity would start it and reads the typed commands:
 * wait S · click PATH · send PATH METHOD [ARG] · type PATH TEXT · key KEY · mouse · tap PATH ·
 * drag PATH X Y · call TYPE.METHOD ARGS · show PATH · dialogs · quit.
 * PATH is a hierarchy path from a root object ("MainMenu/formCreatePlayer/btOk").
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

public class Host
{
    public const string FirstScene = "loading";

    public static Publisher Publisher = Publisher.Default;
    public static string Language = "";
    public static bool Cheat;

    /// <summary>Resets the engine, reads the options, registers every scene and prefab and loads the first scene.</summary>
    public void Boot(string[] args)
    {
        Engine.Reset();
        Publisher = Publisher.Default;
        Language = "";
        Cheat = false;
        Application.isEditor = false;
        Application.isMobilePlatform = false;
        string scene = FirstScene;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--publisher": Publisher = (Publisher)Enum.Parse(typeof(Publisher), args[++i], true); break;
                case "--language": Language = args[++i]; break;
                case "--cheat": Cheat = true; break;
                case "--mobile": Application.isMobilePlatform = true; break;
                case "--editor": Application.isEditor = true; break;
                default: scene = args[i]; break;
            }
        }
        Scenes.RegisterAll();
        if (scene != FirstScene)
        {
            // A scene opened directly still has the persistent Main that the first scene builds.
            Engine.Build(StartScenes.BuildMain);
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.Step();
    }

    public void RunCommands(TextReader input)
    {
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>Runs one typed command; the frames it needs run before it returns.</summary>
    public void Execute(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "wait":
                Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Find(w[1]).GetComponent<tk2dUIItem>().SimulateClick();
                Frames();
                break;
            case "send":
                Send(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                Frames();
                break;
            case "type":
                Find(w[1]).GetComponent<TMP_InputField>().text = string.Join(" ", w.Skip(2));
                Frames();
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                Frames();
                break;
            case "mouse":
                Input.ClickMouse(0);
                Frames();
                break;
            case "call":
                Call(w[1], w.Skip(2).ToArray());
                Frames();
                break;
            case "show":
                Show(Find(w[1]).transform, "");
                break;
            case "dialogs":
                Console.WriteLine("dialogs: " + string.Join(", ", GameUtils.ModalDialogs.Select(d => d.name))
                    + " | " + string.Join(", ", Dialogs.Modals.Select(d => d.name)));
                break;
            default:
                if (!ExtraCommand(w)) throw new ArgumentException("unknown command " + w[0]);
                Frames();
                break;
        }
    }

    /// <summary>Commands that scenes add (tap, drag): a scene registers its handler here.</summary>
    public static Dictionary<string, Action<Host, string[]>> Commands = new Dictionary<string, Action<Host, string[]>>();

    bool ExtraCommand(string[] w)
    {
        Action<Host, string[]> handler;
        if (!Commands.TryGetValue(w[0], out handler)) return false;
        handler(this, w);
        return true;
    }

    static void Frames()
    {
        Engine.Step();
        Engine.Step();
    }

    /// <summary>
    /// A hierarchy path from a root object of any loaded scene, inactive objects included.
    /// "NAME#N" picks the Nth child of that name (from 1) where siblings share a name.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split(new[] { '/' }, 2);
        foreach (GameObject root in Engine.RootObjects())
        {
            if (root.name != parts[0]) continue;
            if (parts.Length == 1) return root;
            Transform t = parts[1].Contains("#") ? Walk(root.transform, parts[1]) : root.transform.Find(parts[1]);
            if (t != null) return t.gameObject;
        }
        throw new ArgumentException("no object at " + path);
    }

    static Transform Walk(Transform t, string path)
    {
        foreach (string segment in path.Split('/'))
        {
            string[] nameAndIndex = segment.Split('#');
            int index = nameAndIndex.Length > 1 ? int.Parse(nameAndIndex[1]) : 1;
            t = t.Cast<Transform>().Where(c => c.name == nameAndIndex[0]).Skip(index - 1).FirstOrDefault();
            if (t == null) return null;
        }
        return t;
    }

    /// <summary>Calls the method a wired button would message, on whichever component of the object has it.</summary>
    public static void Send(GameObject target, string method, string arg)
    {
        foreach (Component c in target.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.Name == method && x.GetParameters().Length <= 1)
                .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            if (m == null) continue;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0] : new[] { Convert(arg, ps[0].ParameterType, target) };
            m.Invoke(c, args);
            return;
        }
        throw new ArgumentException("no method " + method + " on " + target.name);
    }

    static void Call(string typeAndMethod, string[] args)
    {
        int dot = typeAndMethod.LastIndexOf('.');
        Type type = typeof(Main).Assembly.GetType(typeAndMethod.Substring(0, dot), true);
        MethodInfo m = type.GetMethods(BindingFlags.Static | BindingFlags.Public)
            .First(x => x.Name == typeAndMethod.Substring(dot + 1) && x.GetParameters().Length == args.Length);
        var ps = m.GetParameters();
        m.Invoke(null, ps.Select((p, i) => Convert(args[i], p.ParameterType, null)).ToArray());
    }

    /// <summary>Turns a typed word into an argument: numbers, words, enums, vectors "x,y,z" and objects by path.</summary>
    public static object Convert(string text, Type type, GameObject self)
    {
        if (text == null)
        {
            if (typeof(Component).IsAssignableFrom(type) && self != null) return self.GetComponent(type);
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text, true);
        if (type == typeof(Vector3) || type == typeof(Vector2))
        {
            float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            Vector3 r = new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
            return type == typeof(Vector3) ? (object)r : (Vector2)r;
        }
        if (type == typeof(GameObject)) return Find(text);
        if (typeof(Component).IsAssignableFrom(type)) return Find(text).GetComponent(type);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Prints what a person would see of the object: active state, text, sprite, position, then its children.</summary>
    public static void Show(Transform t, string indent)
    {
        var parts = new List<string> { t.name, t.gameObject.activeInHierarchy ? "active" : "inactive" };
        var text = t.GetComponent<TMP_Text>();
        if (text != null) parts.Add("text=\"" + text.text + "\"");
        var input = t.GetComponent<TMP_InputField>();
        if (input != null) parts.Add("input=\"" + input.text + "\"");
        var sprite = t.GetComponent<tk2dBaseSprite>();
        if (sprite != null) parts.Add("sprite=" + sprite.CurrentSprite.name + " color=" + sprite.color);
        var sliced = t.GetComponent<tk2dSlicedSprite>();
        if (sliced != null) parts.Add("size=" + sliced.dimensions);
        var renderer = t.GetComponent<SpriteRenderer>();
        if (renderer != null) parts.Add((renderer.sprite != null ? "sprite=" + renderer.sprite.name + " " : "") + "color=" + renderer.color);
        var anyRenderer = t.GetComponent<Renderer>();
        if (anyRenderer != null && !anyRenderer.enabled) parts.Add("renderer off");
        var collider = t.GetComponent<Collider>();
        if (collider != null && !collider.enabled) parts.Add("collider off");
        parts.Add("pos=" + t.position);
        if (t.localScale != Vector3.one) parts.Add("scale=" + t.localScale);
        Console.WriteLine(indent + string.Join(" ", parts));
        if (indent.Length < 8)
        {
            foreach (Transform child in t) Show(child, indent + "  ");
        }
    }
}
