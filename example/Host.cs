// The start: stands in for the Unity player. It registers the scenes "Menu" and "Tutorial", loads
// "Menu", then plays the commands read from standard input, one a line, at 60 frames a second.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Input is read only while no quit is pending, because the quit check comes first in the
    /// condition. End of input also ends the loop, so "Application quit" is printed only when a
    /// frame requested it, not when the input simply ran out.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        if (Application.quitRequested)
        {
            Console.WriteLine("Application quit");
        }
    }

    /// <summary>
    /// Registers the scenes, loads "Menu" and runs its first frame.
    /// </summary>
    public static void Start()
    {
        SceneManager.Register("Menu", Scenes.Menu);
        SceneManager.Register("Tutorial", Scenes.Tutorial);
        // Clearing the quit flag and every held key, axis and button first lets Start run again
        // without state left from an earlier run.
        Application.quitRequested = false;
        Input.keys.Clear();
        Input.axes.Clear();
        Input.mouseHeld = false;
        SceneManager.LoadScene("Menu");
        Frames(1);
    }

    /// <summary>
    /// Plays one command line; a line starting with # is a comment.
    /// </summary>
    public static void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        // The command is the text before the first space, and rest is everything after it,
        // trimmed. For "hold Space 0.5", command is "hold", rest is "Space 0.5" and words is
        // ["Space", "0.5"].
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only parse and index failures count as a bad command: a missing word throws
        // IndexOutOfRangeException, an unknown key name gives ArgumentException, and a malformed
        // number gives FormatException. Any other exception leaves Run.
        try
        {
            if (!Play(command, rest, words))
            {
                Console.WriteLine("Unknown command: " + line);
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("Bad command: " + line);
        }
    }

    /// <summary>
    /// Returns false only when the command word matches no case. Each known command returns true
    /// even when its object is not found, since Target has already printed why.
    /// </summary>
    static bool Play(string command, string rest, string[] words)
    {
        switch (command)
        {
            case "press":
                Hold(Enum.Parse<KeyCode>(words[0]), 1);
                return true;
            // Seconds become frames at 60 a second, and at least one frame is held: "hold W 0.004"
            // rounds to 0 frames and is raised to 1.
            case "hold":
                Hold(Enum.Parse<KeyCode>(words[0]), Math.Max(1, Frames(words[1])));
                return true;
            case "axis":
                // The axis name may contain spaces, so the value and an optional duration are
                // taken from the end. "axis Mouse X 0.5 0.25" sets "Mouse X" to 0.5 for 15 frames.
                // "axis Mouse X 0.5" is untimed because "X" is not a number, so it lasts one
                // frame.
                int n = words.Length;
                bool timed = n >= 3 && Number(words[n - 1]) && Number(words[n - 2]);
                string axis = string.Join(" ", words.Take(n - (timed ? 2 : 1)));
                Input.axes[axis] = Parse(words[n - (timed ? 2 : 1)]);
                Frames(timed ? Math.Max(1, Frames(words[n - 1])) : 1);
                // The axis is removed afterward, so its value holds only for the frames just run.
                Input.axes.Remove(axis);
                return true;
            case "point":
                GameObject target = null;
                // The whole rest is first tried as a path, so a name that ends in two numbers
                // still resolves. Otherwise "point Canvas/Main Menu/Career 100 200" moves the
                // mouse to (100, 200, 0) and points at "Canvas/Main Menu/Career". "none" skips
                // both steps and stores null as the pointed object.
                if (rest != "none" && Find(rest) == null && words.Length >= 3 && Number(words[words.Length - 1]) && Number(words[words.Length - 2]))
                {
                    Input.mousePosition = new Vector3(Parse(words[words.Length - 2]), Parse(words[words.Length - 1]), 0);
                    rest = string.Join(" ", words.Take(words.Length - 2));
                }
                // A path that finds nothing leaves the pointed object unchanged and runs no frame,
                // though the mouse position may already have moved.
                if (rest != "none" && (target = Target(rest)) == null)
                {
                    return true;
                }
                Engine.pointed = target;
                Frames(1);
                return true;
            case "click":
                Click(rest);
                return true;
            case "down":
                // mouseDown lasts one frame because Frames clears it, while mouseHeld stays set
                // until "up".
                Input.mouseDown = Input.mouseHeld = true;
                Frames(1);
                return true;
            case "up":
                Input.mouseUp = true;
                Input.mouseHeld = false;
                Frames(1);
                return true;
            case "set":
                // The path is everything before the last space and the value is the last word, so
                // paths may contain spaces. With no space, LastIndexOf gives -1 and Substring
                // throws ArgumentOutOfRangeException, which is an ArgumentException and so is
                // reported as a bad command.
                Set(rest.Substring(0, rest.LastIndexOf(' ')), words[words.Length - 1]);
                return true;
            case "wait":
                // A duration of zero or less runs no frames, since the count is not raised to one
                // here.
                Frames(Frames(words[0]));
                return true;
            case "show":
                Show(rest);
                return true;
        }
        return false;
    }

    /// <summary>
    /// Runs frames; the keys and the button pressed in a frame count for that frame only.
    /// </summary>
    static void Frames(int count)
    {
        // The loop stops as soon as a frame requests quit. Clearing keysDown, mouseDown and
        // mouseUp after each frame makes a press visible in exactly one frame, while keys and
        // mouseHeld persist.
        for (int i = 0; i < count && !Application.quitRequested; i++)
        {
            Engine.Frame();
            Input.keysDown.Clear();
            Input.mouseDown = Input.mouseUp = false;
        }
    }

    /// <summary>
    /// Rounds seconds to the nearest frame at 60 a second: "0.5" gives 30 and "0.01" gives 1.
    /// </summary>
    static int Frames(string seconds)
    {
        return (int)Math.Round(Parse(seconds) * 60);
    }

    static float Parse(string number)
    {
        return float.Parse(number, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Decides whether trailing words are numbers. The invariant culture makes "." the decimal
    /// point.
    /// </summary>
    static bool Number(string word)
    {
        float value;
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// The key is in keysDown only for the first frame, because Frames clears that set after every
    /// frame. It stays in keys until all the frames have run.
    /// </summary>
    static void Hold(KeyCode key, int frames)
    {
        Input.keysDown.Add(key);
        Input.keys.Add(key);
        Frames(frames);
        Input.keys.Remove(key);
    }

    /// <summary>
    /// A UI button is clicked through its onClick; anything else gets the left button pressed and
    /// released over it.
    /// </summary>
    static void Click(string path)
    {
        // An empty path clicks whatever was last pointed at, which may be null. In that case there
        // is no button, and a plain press and release is played with nothing pointed.
        GameObject target = path.Length == 0 ? Engine.pointed : Target(path);
        if (path.Length > 0 && target == null)
        {
            return;
        }
        Button button = target != null ? target.GetComponent<Button>() : null;
        if (button != null)
        {
            if (!button.isActiveAndEnabled)
            {
                Console.WriteLine("Not active: " + path);
                return;
            }
            // The handler is invoked directly rather than through the mouse. An exception from it
            // goes to Engine.Report so the script keeps running, and one frame then lets the scene
            // react.
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Engine.Report(e, path + " onClick");
            }
            Frames(1);
            return;
        }
        // A press frame is followed by a release frame, so scripts see mouseDown and mouseUp in
        // separate frames.
        Engine.pointed = target;
        Input.mouseDown = Input.mouseHeld = true;
        Frames(1);
        Input.mouseUp = true;
        Input.mouseHeld = false;
        Frames(1);
    }

    static void Set(string path, string value)
    {
        GameObject target = Target(path);
        if (target == null)
        {
            return;
        }
        // Casting the last operand to Behaviour gives the whole ?? chain that type. When an object
        // has more than one of these controls, a Dropdown wins over a Toggle and a Toggle over a
        // Slider.
        Behaviour control = target.GetComponent<Dropdown>() ?? target.GetComponent<Toggle>() ?? (Behaviour)target.GetComponent<Slider>();
        if (control == null || !control.isActiveAndEnabled)
        {
            Console.WriteLine("Not an active Dropdown, Toggle or Slider: " + path);
            return;
        }
        if (control is Dropdown dropdown)
        {
            // A Dropdown takes an option index, a Toggle takes "true" or "false" in any case, and
            // a Slider takes a number with "." as the decimal point.
            dropdown.value = int.Parse(value, CultureInfo.InvariantCulture);
        }
        else if (control is Toggle toggle)
        {
            toggle.isOn = bool.Parse(value);
        }
        else
        {
            ((Slider)control).value = Parse(value);
        }
    }

    /// <summary>
    /// The object at a path of names from a root object of the scene, active or not.
    /// </summary>
    public static GameObject Find(string path)
    {
        // The first segment names a root object. Several roots may share a name, as both scenes
        // build a "Canvas", so each is tried in turn until one holds the rest of the path.
        int slash = path.IndexOf('/');
        string root = slash < 0 ? path : path.Substring(0, slash);
        foreach (GameObject go in Engine.objects)
        {
            if (go.transform.parent == null && go.name == root)
            {
                Transform found = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
                if (found != null)
                {
                    return found.gameObject;
                }
            }
        }
        return null;
    }

    static GameObject Target(string path)
    {
        GameObject found = Find(path);
        if (found == null)
        {
            Console.WriteLine("No such object: " + path);
        }
        return found;
    }

    static void Show(string what)
    {
        // Screen, QualitySettings and Cursor are shown through their public static fields, hence
        // the null owner passed to Fields.
        Type settings = new[] { typeof(Screen), typeof(QualitySettings), typeof(Cursor) }.FirstOrDefault(t => t.Name == what);
        if (settings != null)
        {
            Console.WriteLine(what + ": " + Fields(settings.GetFields(BindingFlags.Public | BindingFlags.Static), null));
            return;
        }
        if (what == "GUI")
        {
            foreach ((string kind, Rect rect, string content) in GUI.drawn)
            {
                Console.WriteLine("GUI " + kind + " " + rect + " " + content);
            }
            return;
        }
        GameObject go = Target(what);
        if (go == null)
        {
            return;
        }
        Console.WriteLine(what + (go.activeSelf ? string.Empty : " (inactive)") + ": position " + go.transform.position + ", rotation " + go.transform.rotation);
        if (go.transform.childCount > 0)
        {
            // Children are listed by name only; show a child's path to see its components.
            Console.WriteLine("  children: " + string.Join(", ", go.transform.Cast<Transform>().Select(t => t.name)));
        }
        foreach (Component c in go.GetComponents<Component>())
        {
            // Only public instance fields are listed, not properties, which is why position and
            // rotation are printed separately above.
            Console.WriteLine("  " + c.GetType().Name + ": " + Fields(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance), c));
        }
    }

    static string Fields(FieldInfo[] fields, object owner)
    {
        return string.Join(", ", fields.Select(f => f.Name + " = " + Format(f.GetValue(owner))));
    }

    /// <summary>
    /// Materials are expanded one level into their own public fields. Other engine objects print by
    /// name, collections print recursively, and strings print as text even though string is
    /// IEnumerable. Everything else uses the invariant culture, so decimals print with ".".
    /// </summary>
    static string Format(object value)
    {
        if (value is Material m && m != null)
        {
            return m.name + " (" + Fields(typeof(Material).GetFields(BindingFlags.Public | BindingFlags.Instance), m) + ")";
        }
        if (value is UnityEngine.Object o)
        {
            return o == null ? "null" : o.name;
        }
        if (value is IEnumerable items && !(value is string))
        {
            return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        }
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
