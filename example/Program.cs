// The start: boots the game, then plays one typed line at a time (click, send, key, wait, push, show) and prints what a player sees.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The optional first argument is a preferences file path; with none, Boot falls back to
        // the PLAYERPREFS variable.
        Scenes.Boot(args.Length > 0 ? args[0] : null);
        Player.Run(Console.In);
    }
}

public static class Player
{
    /// <summary>
    /// Reads commands until input runs out or Engine.QuitRequested turns true. Each line is echoed
    /// with "&gt; " before it runs, so the printed transcript pairs every command with its output.
    /// </summary>
    public static void Run(TextReader input)
    {
        string line;
        // The quit flag is tested before the read, so a command that asks to quit ends the loop
        // without consuming another line.
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                // Any exception from a command is printed whole and the loop goes on, so one
                // failing command does not end a scripted run.
                Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e);
            }
        }
    }

    // One action, then one frame; blank lines and lines starting with # do nothing.
    public static void Do(string line)
    {
        // The line splits into at most four fields, and the fourth keeps the rest of the line,
        // spaces included: "send Car SetName big red" gives the argument "big red".
        string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        CultureInfo inv = CultureInfo.InvariantCulture;
        switch (w[0])
        {
            case "click":
            case "send":
                GameObject go = w.Length > 1 ? GameObject.Find(w[1]) : null;
                // A missing object prints a message and returns before Engine.Frame, so no frame
                // passes.
                if (go == null)
                {
                    Console.WriteLine("No such object: " + (w.Length > 1 ? w[1] : ""));
                    return;
                }
                // A send argument is tried as int, then float, then bool, and finally as text,
                // with invariant culture for the numbers. So "3" goes as int 3, "3.5" as float
                // 3.5, "true" as bool and "fast" as a string.
                if (w[0] == "click")
                    Engine.Click(go);
                else if (w.Length < 3)
                {
                    Console.WriteLine("Usage: send OBJECT METHOD [ARG]");
                    return;
                }
                else if (w.Length == 3)
                    go.SendMessage(w[2]);
                else if (int.TryParse(w[3], NumberStyles.Integer, inv, out int i))
                    go.SendMessage(w[2], i);
                else if (float.TryParse(w[3], NumberStyles.Float, inv, out float f))
                    go.SendMessage(w[2], f);
                else if (bool.TryParse(w[3], out bool b))
                    go.SendMessage(w[2], b);
                else
                    go.SendMessage(w[2], w[3]);
                // Click and every send form that gets this far end with exactly one frame.
                Engine.Frame();
                return;
            case "key":
                // Ignoring case, Enum.TryParse would also accept any number as a KeyCode value, so
                // numeric text such as "5" is refused; "space" and "Space" both pass.
                if (w.Length < 2 || !Enum.TryParse(w[1], true, out KeyCode key) || int.TryParse(w[1], out _))
                {
                    Console.WriteLine("No such key: " + (w.Length > 1 ? w[1] : ""));
                    return;
                }
                Engine.PressKey(key);
                Engine.Frame();
                return;
            case "wait":
                if (w.Length < 2 || !float.TryParse(w[1], NumberStyles.Float, inv, out float s))
                {
                    Console.WriteLine("Usage: wait SECONDS");
                    return;
                }
                // Unlike the other actions, no Engine.Frame call follows here.
                Engine.Wait(s);
                return;
            case "push":
                if (w.Length < 2)
                {
                    Console.WriteLine("Usage: push BODY [URL]");
                    return;
                }
                // The body is a single word because fields split on spaces; the optional next
                // field becomes launchURL.
                OneSignal.Deliver(new OSNotification { payload = new OSNotificationPayload { body = w[1], launchURL = w.Length > 2 ? w[2] : null } });
                Engine.Frame();
                return;
            case "show":
                // Only prints; no frame passes.
                foreach (string l in Engine.Describe())
                    Console.WriteLine(l);
                return;
            default:
                Console.WriteLine("Unknown command: " + line.Trim());
                return;
        }
    }
}
