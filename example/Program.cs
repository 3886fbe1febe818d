// The host: loads the scene named by the first argument (default Level1), then plays it from
// commands read one a line from standard input, printing the state after each wait.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // An unknown scene name is not checked here; Array.IndexOf gives its index in
        // Scenes.names, and Engine.Load builds the scene at that index.
        Scenes.Start(args.Length > 0 ? args[0] : "Level1");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting with RemoveEmptyEntries lets several spaces count as one, and a blank or
            // all-space line gives zero words, which the check below skips.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // Everything after the command word, inner spaces kept, so "click Start Game" sets the
            // whole text "Start Game", which GUILayout.Button compares with its full button text.
            string rest = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "wait":
                    // Run plays round(S / 0.02) frames, so "wait 1" plays 50 frames; Touch() with
                    // no arguments then lifts every finger, so a touch command holds only for the
                    // next wait.
                    Engine.Run(Number(words[1]));
                    Engine.Touch();
                    Print();
                    break;
                case "key":
                    // Enum.Parse is case-sensitive here; the key stays in Input.keys for one frame
                    // only, since Frame clears that list.
                    Engine.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "axis":
                    // Frame never clears Input.axes, so the value holds until the next axis
                    // command for that name.
                    Engine.SetAxis(words[1], Number(words[2]));
                    break;
                case "touch":
                    Engine.Touch(Touches(words));
                    break;
                case "click":
                    // Only the next OnGUI pass sees this text; Frame resets clicked to null right
                    // after that pass.
                    Engine.clicked = rest;
                    break;
                case "send":
                    GameObject target = GameObject.Find(words[1]);
                    if (target == null)
                    {
                        Console.WriteLine("No object " + words[1]);
                        break;
                    }
                    // The optional fourth word is passed as a float; without it the argument is
                    // null.
                    target.SendMessage(words[2], words.Length > 3 ? Number(words[3]) : null);
                    break;
                default:
                    Console.WriteLine("Commands: wait S, key K, axis NAME VALUE, touch tap N | swipe DX DY | two Y1 Y2, click TEXT, send OBJECT METHOD [NUMBER]");
                    break;
            }
        }
    }

    /// <summary>
    /// With the invariant culture, "0.5" parses the same on any machine; a malformed or missing
    /// number throws, and nothing in Main catches it.
    /// </summary>
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// "tap N": one finger that began with N taps; "swipe DX DY": one finger moving by that delta
    /// each frame; "two Y1 Y2": two fingers at those heights.
    /// </summary>
    static Touch[] Touches(string[] words)
    {
        switch (words[1])
        {
            case "tap":
                // The cast drops the fraction, so "tap 2.7" gives a tap count of 2.
                return new[] { new Touch { phase = TouchPhase.Began, tapCount = (int) Number(words[2]) } };
            case "swipe":
                return new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(words[2]), Number(words[3])) } };
            // Any word other than tap or swipe lands here, and both fingers are centred
            // horizontally at Screen.width / 2, which is 512 with the width that Scenes.Start
            // sets.
            default:
                return new[]
                {
                    new Touch { phase = TouchPhase.Stationary, position = new Vector2(Screen.width / 2, Number(words[2])) },
                    new Touch { phase = TouchPhase.Stationary, position = new Vector2(Screen.width / 2, Number(words[3])) }
                };
        }
    }

    static void Print()
    {
        Console.WriteLine("== " + Application.loadedLevelName + " at " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " s");
        // Newlines become " | " so that each text stays on one output line.
        foreach (GUIText text in Engine.objects.Select(o => o.guiText).Where(t => t != null))
        {
            Console.WriteLine(text.name + ": " + text.text.Replace("\n", " | "));
        }
        foreach (string drawn in Engine.drawn)
        {
            Console.WriteLine("  " + drawn);
        }
        GameObject plane = GameObject.FindGameObjectWithTag("Avion");
        if (plane != null)
        {
            // avion.life is read from the class rather than from the plane object.
            Console.WriteLine("plane at " + plane.transform.position + ", z angle " + plane.transform.rotation.eulerAngles.z.ToString("F1") + ", lives " + avion.life);
        }
        // Counts the scene objects per tag, leaving out Untagged, e.g. "CheckPoint 5" for the five
        // gates of a level.
        Console.WriteLine("tags: " + string.Join(", ", Engine.objects.Where(o => o.tag != "Untagged").GroupBy(o => o.tag).Select(g => g.Key + " " + g.Count())));
    }
}
