// The start: does the host's part of the Unity player on the stand-in engine. It loads a scene,
// then reads one command a line from standard input and runs frames with the touches, shakes and
// keys that the command makes. No game logic of its own.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds of empty frames run after each action, so that its effects play out before the next
    /// command is read; Main waits twice this, half a second, after the first scene loads.
    /// </summary>
    private const float settle = 0.25f;

    public static void Main(string[] args)
    {
        // Set before the first scene loads, so that the scene's scripts read and write this file;
        // the tests point GUNSIM_PREFS at a fresh temporary file for each test.
        PlayerPrefs.file = Environment.GetEnvironmentVariable("GUNSIM_PREFS") ?? Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GunSimulator", "PlayerPrefs.txt");
        Load(args.Length > 0 ? int.Parse(args[0]) : 0);
        Wait(2 * settle);
        string line;
        // Stops at the end of input or once quitRequested is set, either by the quit command or by
        // a script. Splitting drops empty entries, so extra spaces between words change nothing.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (FormatException)
            {
                Console.WriteLine("error: a number was expected in '" + line + "'");
            }
            catch (InvalidCastException)
            {
                // Reached through send: text that names no object is passed as a string, and
                // SendMessage's conversion of it to a parameter of an object type fails with this
                // exception.
                Console.WriteLine("error: no object for the argument in '" + line + "'");
            }
        }
    }

    private static void Load(int scene)
    {
        if (scene < 0 || scene >= Scenes.all.Length)
        {
            Console.WriteLine("error: no scene " + scene);
            // Resetting the request matters because AfterFrame loads whenever levelToLoad is zero
            // or more; without it, the same bad number would be retried after every frame.
            Engine.levelToLoad = -1;
            return;
        }
        Console.WriteLine("scene " + scene + " loaded");
        Engine.Load(Scenes.all[scene]);
    }

    private static void Run(string[] words)
    {
        if (words.Length == 0)
            return;
        string command = words[0];
        if (command == "quit")
        {
            Engine.quitRequested = true;
            return;
        }
        if (command == "wait")
        {
            Wait(Number(words, 1));
            return;
        }
        if (command == "shake" || command == "back")
        {
            Frame(new Touch[0], command == "shake" ? new Vector3(0, 0, 3) : new Vector3(), command == "back");
            Wait(settle);
            return;
        }
        GameObject target = null;
        int next = words.Length;
        // Finds the longest run of words after the command that names an object, since names hold
        // spaces and arguments trail them. For "hold parts/magazine 1.5" the loop tries
        // "parts/magazine 1.5", then "parts/magazine", and stops with next at 1; the increment
        // below makes it 2, the index of "1.5".
        for (; next > 1 && target == null; next--)
            target = Engine.Find(string.Join(" ", words, 1, next - 1));
        next++;
        if (target == null)
        {
            // Only commands that need an object report a missing one, and any other word is an
            // unknown command; an unknown word whose arguments do name an object reaches the
            // default case below.
            Console.WriteLine(new[] { "tap", "hold", "drag", "send", "toggle", "look" }.Contains(command)
                ? "error: no object " + string.Join(" ", words.Skip(1)) : "error: unknown command " + command);
            return;
        }
        Vector3 at = target.transform.position;
        float amount = command == "hold" || command == "drag" ? Number(words, next) : 0;
        switch (command)
        {
            case "tap":
                Touch(at, TouchPhase.Began);
                Touch(at, TouchPhase.Ended);
                break;
            case "hold":
                Touch(at, TouchPhase.Began);
                // The Began frame counts as the first frame time, so with amount equal to three
                // frame times, two Stationary frames follow before Ended.
                for (float held = Engine.frameTime; held < amount; held += Engine.frameTime)
                    Touch(at, TouchPhase.Stationary);
                Touch(at, TouchPhase.Ended);
                break;
            case "drag":
                Touch(at, TouchPhase.Began);
                Touch(at, TouchPhase.Moved, amount);
                Touch(at, TouchPhase.Ended);
                break;
            case "send":
                if (next >= words.Length)
                {
                    Console.WriteLine("error: send needs a method");
                    return;
                }
                string argument = next + 1 < words.Length ? string.Join(" ", words.Skip(next + 1)) : null;
                // Text after the method name goes as the object it names when one exists, and
                // otherwise as the text, which SendMessage converts to the parameter type.
                // AfterFrame then loads any scene that the method requested before a frame of the
                // old scene runs.
                target.transform.SendMessage(words[next], (object) Engine.Find(argument ?? "") ?? argument);
                AfterFrame();
                break;
            case "toggle":
                Toggle toggle = target.GetComponent<Toggle>();
                if (toggle == null)
                {
                    Console.WriteLine("error: no toggle on " + target.path);
                    return;
                }
                // Any last word but on turns the toggle off; isOn is set outside a frame, and the
                // settle frames below follow it.
                toggle.isOn = words.Last() == "on";
                break;
            case "look":
                Look(target);
                return;
            default:
                Console.WriteLine("error: unknown command " + command);
                return;
        }
        Wait(settle);
    }

    private static float Number(string[] words, int index)
    {
        if (index >= words.Length)
            throw new FormatException();
        return float.Parse(words[index], CultureInfo.InvariantCulture);
    }

    private static void Touch(Vector3 at, TouchPhase phase, float dy = 0)
    {
        Frame(new[] { new Touch { position = new Vector2(at.x, at.y), deltaPosition = new Vector2(0, dy), phase = phase } },
            new Vector3(), false);
    }

    private static void Wait(float seconds)
    {
        // The 1e-4 margin keeps summed float error from adding one frame when the frame times add
        // up to a hair under seconds. Zero or less runs no frame, and the loop stops early once
        // quit is requested.
        for (float waited = 0; waited < seconds - 1e-4f && !Engine.quitRequested; waited += Engine.frameTime)
            Frame(new Touch[0], new Vector3(), false);
    }

    private static void Frame(Touch[] touches, Vector3 acceleration, bool escape)
    {
        if (Engine.quitRequested)
            return;
        Engine.Frame(touches, acceleration, escape);
        AfterFrame();
    }

    private static void AfterFrame()
    {
        // Runs after each frame and after send, so a scene requested by a script loads as soon as
        // the call that requested it returns; nothing loads once quit is requested.
        if (Engine.levelToLoad >= 0 && !Engine.quitRequested)
            Load(Engine.levelToLoad);
    }

    private static void Look(GameObject target)
    {
        // Builds one line per object: path, active state, world position and z rotation to one
        // decimal, then a part for each component type below that the object carries, in this
        // fixed order.
        string line = target.path + ": " + (target.activeInHierarchy ? "active" : "inactive") + " position "
            + target.transform.position + " rotation " + target.transform.rotation.eulerAngles.z.ToString("0.0", CultureInfo.InvariantCulture);
        Camera camera = target.GetComponent<Camera>();
        if (camera != null)
            line += " camera size " + camera.orthographicSize.ToString("0.00", CultureInfo.InvariantCulture);
        Label text = target.GetComponent<Label>();
        if (text != null)
            line += " text \"" + text.text + "\"";
        Toggle toggle = target.GetComponent<Toggle>();
        if (toggle != null)
            line += " toggle " + (toggle.isOn ? "on" : "off");
        Button button = target.GetComponent<Button>();
        if (button != null)
            line += " interactable " + (button.interactable ? "on" : "off");
        SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
        if (sprite != null)
            line += " sprite " + (sprite.enabled ? "on" : "off") + " " + sprite.sprite?.name + " " + sprite.color;
        Image image = target.GetComponent<Image>();
        if (image != null)
            line += " image " + image.sprite?.name;
        UnityEngine.UI.Scrollbar scrollbar = target.GetComponent<UnityEngine.UI.Scrollbar>();
        if (scrollbar != null)
            line += " scrollbar " + scrollbar.value.ToString(CultureInfo.InvariantCulture);
        Console.WriteLine(line);
    }
}
