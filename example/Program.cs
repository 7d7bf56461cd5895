/*
 * Sets the language, platform, a 1280x720 screen and the scene from the arguments, then drives the
 * game from standard input, one command per line. Run dispatches each command. Tap and Drag turn
 * names into screen points through Find and send them through Touch. Every command moves time on
 * only through Frames, at 1/30 second a step, and Frames stops once Engine.QuitRequested is set.
 * Run calls Engine.ApplicationQuit itself before it returns false, so Main quits on its own only
 * when input runs out.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the scene at 30 frames a second, driven by one command a line on standard input:
/// wait SECONDS, tap NAME, drag NAME to NAME, back, background, foreground, show NAME, quit.
/// </summary>
public static class Program
{
    const int FramesPerSecond = 30;

    public static int Main(string[] args)
    {
        SystemLanguage language = SystemLanguage.English;
        RuntimePlatform platform = RuntimePlatform.Android;
        // Each recognised flag consumes the next argument as its value. Any other argument, or a
        // flag whose value is missing or not a member name, prints usage and exits with 2.
        for (int i = 0; i < args.Length; i++)
        {
            string value = i + 1 < args.Length ? args[i + 1] : "";
            if (args[i] == "--language" && Parse(value, out language)
                || args[i] == "--platform" && Parse(value, out platform))
            {
                i++;
                continue;
            }
            Console.Out.WriteLine("usage: Example [--language SystemLanguage] [--platform RuntimePlatform]");
            return 2;
        }
        Application.systemLanguage = language;
        Application.platform = platform;
        Screen.width = 1280;
        Screen.height = 720;
        Scene.Build();

        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            if (!Run(line))
            {
                return 0;
            }
        }
        Engine.ApplicationQuit();
        return 0;
    }

    /// <summary>Runs one command; false when the program should end.</summary>
    public static bool Run(string line)
    {
        // Splitting at the first space only keeps the argument whole, so "drag Item to BoxFruit"
        // gives drag and "Item to BoxFruit".
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "":
                return true;
            case "wait":
                float seconds;
                // Seconds are read in the invariant culture and rounded to whole frames: 0.5 gives
                // 15 frames, while 0.01 gives 0.3 and so no frame at all.
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
                {
                    Frames((int)Math.Round(seconds * FramesPerSecond));
                }
                else
                {
                    Console.Out.WriteLine("wait: not a number of seconds: " + arg);
                }
                break;
            case "tap":
                Tap(arg);
                break;
            case "drag":
                Drag(arg);
                break;
            case "back":
                // The key is set before the frame is stepped, so the scripts see it during that
                // one frame.
                Engine.SetKeyDown(KeyCode.Escape);
                Frames(1);
                break;
            case "background":
            case "foreground":
                Engine.ApplicationPause(words[0] == "background");
                Frames(1);
                break;
            case "show":
                Show(arg);
                break;
            case "quit":
                Engine.ApplicationQuit();
                return false;
            default:
                Console.Out.WriteLine("unknown command: " + line.Trim());
                break;
        }
        // A quit that a script requests during this command's frames also ends the loop, once the
        // quit is delivered.
        if (Engine.QuitRequested)
        {
            Engine.ApplicationQuit();
            return false;
        }
        return true;
    }

    static void Tap(string name)
    {
        Vector2 point;
        if (Find(name, out point))
        {
            // Began and Ended each get a frame of their own, and two more frames follow, four in
            // all. A name that is not on screen sends no touch.
            Touch(TouchPhase.Began, point);
            Touch(TouchPhase.Ended, point);
            Frames(2);
        }
    }

    static void Drag(string arg)
    {
        // The first " to " splits the argument, so the first name cannot contain it; the second
        // name starts 4 characters after it.
        int to = arg.IndexOf(" to ", StringComparison.Ordinal);
        if (to < 0)
        {
            Console.Out.WriteLine("drag: use drag NAME to NAME");
            return;
        }
        Vector2 from, end;
        if (Find(arg.Substring(0, to).Trim(), out from) && Find(arg.Substring(to + 4).Trim(), out end))
        {
            Touch(TouchPhase.Began, from);
            const int steps = 10;
            // Ten moves at t = 0.1 .. 1.0 end exactly on the target, one frame each, so a drag
            // takes 15 frames in all. From (100, 200) to (300, 200) the first move lands at (120,
            // 200).
            for (int i = 1; i <= steps; i++)
            {
                float t = (float)i / steps;
                Touch(TouchPhase.Moved, new Vector2(from.x + (end.x - from.x) * t, from.y + (end.y - from.y) * t));
            }
            Touch(TouchPhase.Ended, end);
            Frames(3);
        }
    }

    static void Touch(TouchPhase phase, Vector2 point)
    {
        Engine.SetTouch(phase, point);
        Frames(1);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            Engine.Frame(1f / FramesPerSecond);
        }
    }

    /// <summary>The screen point of an active object's collider centre (or of its position).</summary>
    static bool Find(string name, out Vector2 point)
    {
        point = new Vector2(0, 0);
        GameObject obj = OnScreen(name);
        if (obj == null)
        {
            return false;
        }
        // The collider offset is scaled by the world scale before it is added: position (1, 2, 0)
        // with offset (0.5, 0) and lossy scale (2, 1) gives centre (2, 2, 0). Without a collider
        // the position is used as it is.
        Vector3 centre = obj.transform.position;
        BoxCollider2D box = obj.GetComponent<BoxCollider2D>();
        if (box != null)
        {
            Vector3 scale = obj.transform.lossyScale;
            centre = new Vector3(centre.x + box.offset.x * scale.x, centre.y + box.offset.y * scale.y, centre.z);
        }
        Vector3 screen = Camera.main.WorldToScreenPoint(centre);
        point = new Vector2(screen.x, screen.y);
        return true;
    }

    /// <summary>The active object of this name, or null after printing that it is not on screen.</summary>
    static GameObject OnScreen(string name)
    {
        // An empty name is never looked up and prints ": not on screen".
        GameObject obj = name.Length > 0 ? GameObject.Find(name) : null;
        if (obj == null)
        {
            Console.Out.WriteLine(name + ": not on screen");
        }
        return obj;
    }

    static void Show(string name)
    {
        GameObject obj = OnScreen(name);
        if (obj == null)
        {
            return;
        }
        string line = name + ": position " + V(obj.transform.position) + " scale " + V(obj.transform.localScale);
        SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
        if (renderer != null)
        {
            line += " sprite " + (renderer.sprite != null ? renderer.sprite.name : "none") + " alpha " + F(renderer.color.a);
        }
        Text text = obj.GetComponent<Text>();
        if (text != null)
        {
            line += " text \"" + text.text + "\"";
        }
        Slider slider = obj.GetComponent<Slider>();
        if (slider != null)
        {
            line += " slider " + F(slider.value);
        }
        Image image = obj.GetComponent<Image>();
        if (image != null)
        {
            line += " fill " + F(image.fillAmount);
        }
        string children = "";
        // Only children active in themselves are listed, in child order.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            GameObject child = obj.transform.GetChild(i).gameObject;
            if (child.activeSelf)
            {
                children += (children.Length > 0 ? ", " : "") + child.name;
            }
        }
        Console.Out.WriteLine(line + " children [" + children + "]");
    }

    static bool Parse<T>(string value, out T result) where T : struct
    {
        // Case is ignored. IsDefined drops numbers that name no member, and the digit check drops
        // numbers that do, so only names pass. With && first, value[0] is never read on an empty
        // string.
        return Enum.TryParse(value, true, out result) && Enum.IsDefined(typeof(T), result) && !char.IsDigit(value[0]);
    }

    static string V(Vector3 v)
    {
        return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
    }

    static string F(float f)
    {
        // Rounds to two places, turns -0 into 0 and drops trailing zeros: 1.504 prints 1.5 and
        // -0.004 prints 0.
        double rounded = Math.Round(f, 2);
        return (rounded == 0 ? 0 : rounded).ToString("0.##", CultureInfo.InvariantCulture);
    }
}
