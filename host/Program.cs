/*
 * Runs the game without a player window, driven by typed commands. Start resets the engine clock,
 * has Scenes register every scene builder and loads "mainMenu". Main then reads standard input one
 * line at a time: Execute turns each line into held keys, mouse movement, a widget value or a
 * reflected method call, followed by frames of 1/60 s. Print writes the active scene and its
 * visible labels after each command. Objects are found by exact name through a depth-first walk
 * that includes inactive ones, so the names that Scenes gives are what commands refer to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the Unity player's part. It registers the scenes, loads "mainMenu", runs frames
/// of 1/60 s and feeds the game the input of the typed commands.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        Print(Console.Out);
        string line;
        // The loop stops when the game has asked to quit, when input ends (ReadLine gives null),
        // or on a "quit" line.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Execute(line);
            Print(Console.Out);
        }
    }

    public static void Start()
    {
        Engine.ResetClock();
        Scenes.Register();
        SceneManager.LoadScene("mainMenu");
        // LoadScene only queues the scene, so frames must run before mainMenu's objects exist for
        // the first Print.
        Frames(2);
    }

    public static void Frames(int count)
    {
        // The quit check comes before each frame, so a quit during a command skips the remaining
        // frames.
        for (int i = 0; i < count && !Application.quitRequested; i++) Engine.Frame();
    }

    /// <summary>
    /// Seconds become whole frames at 60 per second: 0.5 gives 30 and 2 gives 120. Anything under
    /// about 0.0083 s gives 0 frames.
    /// </summary>
    public static void Wait(float seconds) => Frames((int)Math.Round(seconds * 60f));

    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // These are the words after the second, rejoined by single spaces: "set nameInput Big Bob"
        // gives "Big Bob". The value is null with fewer than three words, and set turns that into
        // "".
        string rest = words.Length > 2 ? string.Join(" ", words, 2, words.Length - 2) : null;
        switch (words[0])
        {
            case "press": Hold(words[1], 1); break;
            case "hold": Hold(words[1], (int)Math.Round(Number(words[2]) * 60f)); break;
            case "click": Hold("Mouse0", 1); break;
            case "mouse": Input.SetMouseMove(Number(words[1]), Number(words[2]), 0f); Frames(1); break;
            case "scroll": Input.SetMouseMove(0f, 0f, Number(words[1])); Frames(1); break;
            case "point": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f); Frames(1); break;
            case "wait": Wait(Number(words[1])); break;
            // The method's argument starts at the fourth word. Two frames follow before printing.
            case "call": Call(words[1], words[2], words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : null); Frames(2); break;
            case "set": SetValue(words[1], rest ?? ""); Frames(1); break;
            // "show" runs no frames; it only lets Main reprint the current state.
            case "show": break;
            default: Console.Error.WriteLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>
    /// InvariantCulture, so "0.5" parses with a dot whatever the locale. Malformed text throws
    /// FormatException.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static KeyCode Key(string name)
    {
        // "0"–"9" map to number-row keys by offset from Alpha0, so "7" gives Alpha7. This relies
        // on Alpha0 to Alpha9 being consecutive KeyCode values.
        if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
        if (name == "+") return KeyCode.Plus;
        if (string.Equals(name, "esc", StringComparison.OrdinalIgnoreCase)) return KeyCode.Escape;
        if (string.Equals(name, "shift", StringComparison.OrdinalIgnoreCase)) return KeyCode.LeftShift;
        // Any other name parses case-insensitively as a KeyCode member: "w" gives W and "space"
        // gives Space. An unknown name throws ArgumentException.
        return Enum.Parse<KeyCode>(name, true);
    }

    /// <summary>Holds a key, or keys joined by '+' (Shift+W), for a number of frames, then releases them for one.</summary>
    static void Hold(string keys, int frames)
    {
        // Only text longer than one character is split. A lone "+" stays the Plus key, while
        // "Shift+W" presses Shift and W together.
        string[] names = keys.Length > 1 ? keys.Split('+') : new[] { keys };
        foreach (string name in names) Input.SetKey(Key(name), true);
        // At least one frame, so "hold W 0" still presses W once.
        Frames(Math.Max(1, frames));
        foreach (string name in names) Input.SetKey(Key(name), false);
        Frames(1);
    }

    /// <summary>Every object of the active scene, inactive ones too, each before its children.</summary>
    static IEnumerable<Transform> All()
    {
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
            foreach (var t in Below(root.transform)) yield return t;
    }

    static IEnumerable<Transform> Below(Transform t)
    {
        // Preorder traversal: a parent comes before its children, and children come in index
        // order, to any depth.
        yield return t;
        for (int i = 0; i < t.childCount; i++)
            foreach (var child in Below(t.GetChild(i))) yield return child;
    }

    /// <summary>An object of the active scene by exact name, inactive ones too.</summary>
    public static GameObject FindAny(string name)
    {
        // With duplicate names, the first object in that order wins.
        foreach (var t in All())
            if (t.name == name) return t.gameObject;
        return null;
    }

    /// <summary>What a UI event does: calls the method on that object's component.</summary>
    public static void Call(string objectName, string method, string arg)
    {
        GameObject go = FindAny(objectName);
        if (go == null) { Console.Error.WriteLine("no object " + objectName); return; }
        foreach (var c in go.GetComponents<Component>())
        {
            // Components are tried in GetComponents order. Only the first one with a public
            // instance method of that name is called.
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
            if (m == null) continue;
            ParameterInfo[] ps = m.GetParameters();
            // A method with no parameters gets no argument. Otherwise it gets one: if that
            // parameter is a TextMeshProUGUI, the text names an object whose label is passed (null
            // if absent); otherwise the text itself is passed.
            object[] args = ps.Length == 0 ? new object[0]
                : new object[] { ps[0].ParameterType == typeof(TextMeshProUGUI) ? FindAny(arg ?? "")?.GetComponent<TextMeshProUGUI>() : arg ?? "" };
            // Invoke wraps an exception from the called method; it is logged and the run goes on.
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return;
        }
        Console.Error.WriteLine("no method " + method + " on " + objectName);
    }

    /// <summary>A dropdown index, slider value or input text.</summary>
    public static void SetValue(string objectName, string value)
    {
        GameObject go = FindAny(objectName);
        // Widgets are tried as dropdown, then slider, then input field, and the first kind found
        // takes the value. A dropdown needs an integer index.
        if (go?.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown) dropdown.value = int.Parse(value);
        else if (go?.GetComponent<Slider>() is Slider slider) slider.value = Number(value);
        else if (go?.GetComponent<TMP_InputField>() is TMP_InputField input) input.text = value;
        else Console.Error.WriteLine("no widget " + objectName);
    }

    /// <summary>The active scene and every visible label as "object: text".</summary>
    public static void Print(TextWriter output)
    {
        output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (string label in Labels()) output.WriteLine(label);
    }

    public static List<string> Labels()
    {
        var labels = new List<string>();
        foreach (var t in All())
        {
            var text = t.GetComponent<TextMeshProUGUI>();
            // A label counts only if its component is enabled, it has text, it is active in the
            // hierarchy and the nearest Canvas at or above it is not disabled. With no Canvas at
            // all, ?. gives null, which is not false, so the label still counts.
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text) && t.gameObject.activeInHierarchy
                && t.GetComponentInParent<Canvas>()?.enabled != false)
                labels.Add(t.name + ": " + text.text);
        }
        return labels;
    }
}
