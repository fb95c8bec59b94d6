// A plain stand-in for the Unity engine: the frame loop, in messages sent by reflection as Unity
// does, with game time, input, coroutines, trigger physics and scene loads. It is no renderer and
// plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// What the start needs to hold the scenes and drive frames.
/// </summary>
public static class Engine
{
    /// <summary>
    /// The builders of the scenes, by build index.
    /// </summary>
    public static Action[] scenes;
    /// <summary>
    /// Told the index of each scene that is loaded.
    /// </summary>
    public static Action<int> loaded;
    public static int scene;
    public static bool quit;
    /// <summary>
    /// The live objects of the loaded scene, children among them.
    /// </summary>
    public static List<GameObject> objects = new List<GameObject>();
    internal static double clock;
    static int frame;
    static int? pending;
    static List<Routine> routines = new List<Routine>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public int frame;
        public double time;
    }

    /// <summary>
    /// Starts afresh: game time 0, no input, scene 0 loaded.
    /// </summary>
    public static void Begin(Action[] builders)
    {
        scenes = builders;
        clock = 0;
        frame = 0;
        quit = false;
        Input.Clear(true);
        Load(0);
    }

    /// <summary>
    /// The scene's objects go and scene i is built.
    /// </summary>
    public static void Load(int i)
    {
        objects.Clear();
        routines.Clear();
        touching.Clear();
        pending = null;
        scene = i;
        scenes[i]();
        loaded?.Invoke(i);
    }

    internal static void Request(int i) => pending = i;

    /// <summary>
    /// Keeps an object and its children out of the scene, to be copied by Instantiate.
    /// </summary>
    public static GameObject Prefab(GameObject o)
    {
        objects.Remove(o);
        foreach (Transform child in o.transform.children)
        {
            Prefab(child.gameObject);
        }
        return o;
    }

    /// <summary>
    /// One frame: Start, physics, Update, coroutines, destroys, a pending scene load.
    /// </summary>
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        clock += deltaTime;
        frame++;
        Input.Next();
        List<GameObject> live = objects.Where(o => !o.dying).ToList();
        List<MonoBehaviour> scripts = live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour script in scripts.Where(s => !s.started))
        {
            script.started = true;
            Send(script, "Start");
        }
        Physics(live, deltaTime);
        foreach (MonoBehaviour script in scripts.Where(s => !s.gameObject.dying))
        {
            Send(script, "Update");
        }
        foreach (Routine routine in routines.ToList())
        {
            if (routine.frame <= frame && routine.time <= clock && !Resume(routine))
            {
                routines.Remove(routine);
            }
        }
        objects.RemoveAll(o => o.dying);
        routines.RemoveAll(r => r.owner.gameObject.dying);
        Input.Clear();
        if (pending is int next)
        {
            Load(next);
        }
    }

    static void Physics(List<GameObject> live, float deltaTime)
    {
        foreach (Rigidbody2D body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
        {
            body.transform.position += new Vector3(body.velocity.x * deltaTime, body.velocity.y * deltaTime, 0);
            body.transform.rotation *= Quaternion.Euler(0, 0, body.angularVelocity * deltaTime);
        }
        List<Collider2D> boxes = live.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < boxes.Count; i++)
        {
            for (int j = i + 1; j < boxes.Count; j++)
            {
                (Collider2D a, Collider2D b) = (boxes[i], boxes[j]);
                Vector3 d = a.transform.position - b.transform.position;
                if (Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2)
                {
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Trigger(a, b);
                        Trigger(b, a);
                    }
                }
            }
        }
        touching = now;
    }

    /// <summary>
    /// An object that is already destroyed in this frame is told nothing more.
    /// </summary>
    static void Trigger(Collider2D self, Collider2D other)
    {
        foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
        {
            if (!self.gameObject.dying)
            {
                Send(script, "OnTriggerEnter2D", other);
            }
        }
    }

    /// <summary>
    /// As in Unity, an exception in a script is logged and the frame goes on.
    /// </summary>
    static void Send(MonoBehaviour script, string message, params object[] args)
    {
        if (!methods.TryGetValue((script.GetType(), message), out MethodInfo method))
        {
            method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            methods[(script.GetType(), message)] = method;
        }
        try
        {
            method?.Invoke(script, args);
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
        }
    }

    internal static void Run(MonoBehaviour owner, IEnumerator steps)
    {
        var routine = new Routine { owner = owner, steps = steps };
        if (Resume(routine))
        {
            routines.Add(routine);
        }
    }

    static bool Resume(Routine routine)
    {
        try
        {
            if (!routine.steps.MoveNext())
            {
                return false;
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
            return false;
        }
        routine.frame = frame + 1;
        routine.time = routine.steps.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
        return true;
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public enum TouchPhase
{
    Began,
    Ended
}

public enum KeyCode
{
    Escape = 27
}

public struct Touch
{
    public Vector2 position;
    public TouchPhase phase;
}

/// <summary>
/// Input lasts the one frame that it is fed to.
/// </summary>
public static class Input
{
    static List<Touch> comingTouches = new List<Touch>();
    static List<Touch> laterTouches = new List<Touch>();
    static HashSet<KeyCode> comingKeys = new HashSet<KeyCode>();
    static HashSet<KeyCode> keys = new HashSet<KeyCode>();

    public static Touch[] touches { get; private set; } = new Touch[0];

    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

    /// <summary>
    /// A touch at screen pixel x, y that begins in the next frame and ends in the one after.
    /// </summary>
    public static void Tap(float x, float y)
    {
        var position = new Vector2(x, y);
        comingTouches.Add(new Touch { position = position, phase = TouchPhase.Began });
        laterTouches.Add(new Touch { position = position, phase = TouchPhase.Ended });
    }

    /// <summary>
    /// A key pressed for the next frame.
    /// </summary>
    public static void Press(KeyCode key) => comingKeys.Add(key);

    internal static void Next()
    {
        touches = comingTouches.ToArray();
        keys = comingKeys;
        (comingTouches, laterTouches, comingKeys) = (laterTouches, new List<Touch>(), new HashSet<KeyCode>());
    }

    /// <summary>
    /// The end of a frame; with all, what was fed for the coming frames goes too.
    /// </summary>
    internal static void Clear(bool all = false)
    {
        touches = new Touch[0];
        keys = new HashSet<KeyCode>();
        if (all)
        {
            comingTouches.Clear();
            laterTouches.Clear();
            comingKeys.Clear();
        }
    }
}

public static class Screen
{
    public static int width => 1080;
    public static int height => 1920;
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}
