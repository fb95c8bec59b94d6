// The start: does the engine's part for the game's scripts. It holds the scenes, loads scene 0,
// reads typed commands, one a line, runs frames at 60 a second and prints what the screen would
// show.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the command loop; every line it prints goes through output, so pointing that field at
/// another writer captures the whole session.
/// </summary>
public static class Program
{
    public static TextWriter output = Console.Out;

    static void Main()
    {
        Start();
        string line;
        // Stops at the end of input, or as soon as Do returns false because the game has quit.
        while ((line = Console.ReadLine()) != null && Do(line))
        {
        }
    }

    public static void Start()
    {
        // Uses the invariant culture so that "tap 1.5 2" parses, and the 0.## formats print, with
        // a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Set before Begin because Begin loads scene 0, and that first load should be reported
        // too.
        Engine.loaded = i => output.WriteLine("scene " + i + " loaded");
        Engine.Begin(Scenes.All);
    }

    /// <summary>
    /// Carries out one command; false once the game has quit.
    /// </summary>
    public static bool Do(string line)
    {
        // Repeated spaces are ignored; a blank line gives no words, matches no branch and prints
        // nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x = 0, y = 0;
        if (words.Length == 3 && words[0] == "tap" && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
        {
            // The touch only begins in the next frame, so it has no effect until a following
            // "run".
            Input.Tap(x, y);
        }
        else if (words.Length == 2 && words[0] == "key" && words[1] == "escape")
        {
            Input.Press(KeyCode.Escape);
        }
        else if (words.Length == 2 && words[0] == "click")
        {
            Click(words[1]);
        }
        else if (words.Length == 2 && words[0] == "run" && float.TryParse(words[1], out x))
        {
            // Runs seconds × 60 frames, rounded: "run 2" gives 120 frames of 1/60 s. It stops
            // early once a script quits.
            for (int frame = 0; frame < Math.Round(x * 60) && !Engine.quit; frame++)
            {
                Engine.Step(1 / 60f);
            }
        }
        else if (words.Length == 1 && words[0] == "show")
        {
            Show();
        }
        else if (words.Length > 0)
        {
            output.WriteLine("can't read: " + line);
        }
        if (Engine.quit)
        {
            output.WriteLine("quit");
        }
        return !Engine.quit;
    }

    static void Click(string name)
    {
        // Find returns the first live object with that name. Prefabs are not live, so they can't
        // be clicked.
        Selectable selectable = GameObject.Find(name)?.GetComponent<Selectable>();
        if (selectable == null || !selectable.interactable)
        {
            output.WriteLine("no interactable button or toggle " + name);
            return;
        }
        // Runs the click handler at once, between frames, not inside a Step.
        selectable.onClick();
    }

    static void Show()
    {
        output.WriteLine("scene " + Engine.scene);
        foreach (GameObject o in Engine.objects)
        {
            Vector3 p = o.transform.position;
            // Prints one line per object: the name and position to two decimals, then each
            // component's description. Empty descriptions are left out, e.g. "hero (0, -7) …".
            output.WriteLine(string.Join(" ", o.Components.Select(Describe).Where(s => s != "").Prepend($"{o.name} ({p.x:0.##}, {p.y:0.##})")));
        }
    }

    /// <summary>
    /// The first matching case wins, so the specific cases come before the MonoBehaviour fallback.
    /// That fallback lists public instance fields that are primitive or arrays of primitives. A
    /// plain Transform or Collider2D gives "".
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text t => $"text \"{t.text.Replace("\n", "\\n")}\"",
        RectTransform r => $"width {r.sizeDelta.x:0.#}",
        Selectable s => c.GetType().Name + (s.interactable ? " on" : " off"),
        Animator a => "animator " + (a.state ?? "idle"),
        SpriteRenderer s => $"colour ({s.color.r:0.##}, {s.color.g:0.##}, {s.color.b:0.##})",
        MonoBehaviour => c.GetType().Name + string.Concat(c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
            .Where(f => (f.FieldType.GetElementType() ?? f.FieldType).IsPrimitive)
            .Select(f => " " + f.Name + "=" + Number(f.GetValue(c)))),
        _ => ""
    };

    /// <summary>
    /// Arrays recurse: a float[] { 2, 4, 5, 8 } prints as "[2, 4, 5, 8]", and 1.5 prints as "1.5".
    /// </summary>
    static string Number(object value) => value is IEnumerable list
        ? "[" + string.Join(", ", list.Cast<object>().Select(Number)) + "]"
        : string.Format("{0:0.##}", value);
}
