// The start: does Unity's part for the game's scripts on the stand-in engine. Reads commands from
// standard input, one a line, and runs one frame of 1/8 s after each (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame lasts 1/8 s, so "wait" turns seconds into a frame count by multiplying by 8.
    /// Every other command advances exactly one frame.
    /// </summary>
    const int FramesPerSecond = 8;

    /// <summary>
    /// The static constructor fills Engine.Scenes before Main or a test first calls Run, so "load"
    /// can find a scene by name.
    /// </summary>
    static Program() => Scenes.Register();

    public static void Main()
    {
        // Floats are interpolated with the current culture in Show, and Pref parses with
        // int.Parse, so the invariant culture fixes "." as the decimal mark for both.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string line;
        // The loop ends at end of input, or once a script sets Engine.Quit through
        // Application.Quit.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # run no frame at all.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "load": Application.LoadLevel(words[1]); break;
                case "click": Click(words[1]); break;
                case "touch": Touch(Named(words[1]), Named(words[2])); break;
                // Seconds times 8, rounded: "wait 1.25" gives 10 frames and "wait 0.75" gives 6. A
                // value below 1/16 s rounds to 0 frames.
                case "wait": frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * FramesPerSecond); break;
                case "pref": Pref(words); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
            for (int i = 0; i < frames && !Engine.Quit; i++)
                Engine.Frame(1f / FramesPerSecond);
        }
        catch (Exception e)
        {
            // A malformed command, such as a missing argument or an unparsable number, lands here
            // before its frames run. Main then goes on to the next line.
            Console.WriteLine("error: " + e.Message);
        }
    }

    static void Click(string name)
    {
        // Every object is searched, active or not. GetComponent gives null where an object has no
        // Button, hence the "?.". A Button's name is its object's name.
        var buttons = Engine.Objects.Select(g => g.GetComponent<Button>()).Where(b => b?.name == name).ToList();
        // An active match wins over inactive ones with the same name. Restart exists in three
        // dialogs, and only the open one is clicked.
        var button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy) ?? buttons.FirstOrDefault();
        if (button == null)
            Console.WriteLine("no button " + name);
        else if (!button.gameObject.activeInHierarchy)
            Console.WriteLine(name + " is not active");
        else if (!button.enabled)
            Console.WriteLine(name + " is disabled");
        else
            button.onClick();
    }

    /// <summary>
    /// The name is tried before the tag, and both searches see only active objects. So "touch
    /// Player Point1" reaches whichever car tagged Player is active.
    /// </summary>
    static GameObject Named(string name) => GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name);

    static void Touch(GameObject a, GameObject b)
    {
        if (a == null || b == null || !Engine.Touch(a, b))
            Console.WriteLine("no contact");
    }

    static void Pref(string[] words)
    {
        // Two words print the stored value. A third word containing "." stores a float ("pref
        // Music 0.5"), otherwise an int ("pref Cash 150"). The type matters, since GetInt of a
        // float key answers the default.
        if (words.Length < 3)
            Console.WriteLine(words[1] + ": " + (PlayerPrefs.values.TryGetValue(words[1], out var value) ? value : "unset"));
        else if (words[2].Contains('.'))
            PlayerPrefs.SetFloat(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
        else
            PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
    }

    static void Show()
    {
        Console.WriteLine($"scene {Engine.Scenes[Engine.Loaded].name} ({Engine.Loaded}), timeScale {Time.timeScale}");
        var active = Engine.Active().ToList();
        Console.WriteLine("active: " + string.Join(" ", active.Select(g => g.name)));
        foreach (var text in active.Select(g => g.GetComponent<Text>()).Where(t => t != null))
            Console.WriteLine($"text {text.name}: {text.text}");
        foreach (var image in active.Select(g => g.GetComponent<Image>()).Where(i => i != null))
            Console.WriteLine($"fill {image.name}: {image.fillAmount}");
    }
}
