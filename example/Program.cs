// Host example: does the engine's part for the game. It loads the first scene, runs frames of 1/60 s in
// real time and delivers the commands read from standard input, one a line (see the README).
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static TimeSpan due;

    public static void Main(string[] args)
    {
        Application.isEditor = args.Contains("--editor");
        Scenes.Register();
        Application.LoadLevel(0);
        // The first frame loads scene 0 at its end; the second starts and draws it.
        Frame();
        Frame();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0 || word[0].StartsWith("#"))
            {
                continue;
            }
            try
            {
                // Each input applies to the next frame, which runs at once.
                switch (word[0])
                {
                    case "wait":
                        for (int frames = (int)Math.Round(Number(word[1]) * 60); frames > 0 && !Application.quitRequested; frames--)
                        {
                            Frame();
                        }
                        continue;
                    case "show":
                        Show();
                        continue;
                    case "click":
                        Engine.click = new Vector2(Number(word[1]), Number(word[2]));
                        break;
                    case "touch":
                        TouchPhase phase = Enum.Parse<TouchPhase>(word[1], true);
                        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(Number(word[2]), Number(word[3])) } };
                        break;
                    case "press":
                        Input.buttonsDown.Add(word[1]);
                        break;
                    case "release":
                        Input.buttonsUp.Add(word[1]);
                        break;
                    case "key":
                        Input.keysDown.Add(Enum.Parse<KeyCode>(word[1]));
                        break;
                    case "mouse":
                        Input.mousePosition = new Vector3(Number(word[2]), Number(word[3]), 0f);
                        Input.mouseDown = word[1] == "down";
                        Input.mouseUp = word[1] == "up";
                        break;
                    case "hoop":
                        // The newest ball shot, and so under gravity, that is still there.
                        GameObject ball = Engine.objects.Last(o => o.rigidbody != null && o.rigidbody.useGravity);
                        GameObject.Find("Hoop").SendMessage("OnTriggerEnter", ball.collider);
                        break;
                    case "bounce":
                        GameObject.Find("Floor").SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0f, Number(word[1]), 0f) });
                        break;
                    case "rim":
                        GameObject.Find("Rim").SendMessage("OnCollisionEnter", new Collision());
                        break;
                    default:
                        Console.WriteLine("unknown command: " + line);
                        continue;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot do '" + line + "': " + e.Message);
                continue;
            }
            Frame();
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// One frame, then a wait until its 1/60 s of real time is over.
    /// </summary>
    static void Frame()
    {
        Engine.Frame();
        if (Application.openedURL != null)
        {
            Console.WriteLine("OpenURL " + Application.openedURL);
            Application.openedURL = null;
        }
        due += TimeSpan.FromSeconds(1.0 / 60.0);
        TimeSpan rest = due - clock.Elapsed;
        if (rest > TimeSpan.Zero)
        {
            Thread.Sleep(rest);
        }
    }

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (string element in GUI.drawn)
        {
            Console.WriteLine("  " + element);
        }
        foreach (string sound in AudioSource.played)
        {
            Console.WriteLine("  sound " + sound);
        }
        AudioSource.played.Clear();
    }
}
