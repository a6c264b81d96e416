/*
 * Builds the menu scene from the player file named by the first argument, or player.json when
 * there is none, and steps StartFrames frames so the wave menu is ready. It then reads commands
 * one line at a time until input ends, "quit" is typed or the game asks to quit. An exception from
 * any command is printed and the loop goes on.
 */
using System;
using UnityEngine;

/// <summary>
/// The start: builds the menu scene, loads the player's data from the JSON file named on the
/// command line, runs the player loop and takes typed commands (see README.md).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        MenuScene.Build(args.Length > 0 ? args[0] : "player.json");
        PlayerLoop.Step(MenuScene.StartFrames);
        Console.WriteLine("Menu ready. Commands: send <object> <Method> [arg], type <object> <text>, frames <n>, show <object>, log on|off, quit");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // At most four words are kept, so everything after the method name stays one argument:
            // "send A B x y" passes "x y".
            string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                switch (words[0])
                {
                    case "send":
                        // The count is taken before the call, so the loop below reports only the
                        // scenes that this command asked for.
                        int scenes = Application.requestedLevels.Count;
                        object result = Host.Send(words[1], words[2], words.Length > 3 ? words[3] : null);
                        // One frame is stepped after the call, so the scene reacts to it before
                        // the result is printed.
                        PlayerLoop.Step();
                        Console.WriteLine(result == null ? "ok" : "ok: " + result);
                        for (int i = scenes; i < Application.requestedLevels.Count; i++) Console.WriteLine("The game asked for the scene " + Application.requestedLevels[i] + ".");
                        break;
                    case "type":
                        // The line is split again into three parts so the typed text keeps its
                        // inner spaces: "type Menu/Name big world" sets "big world".
                        Host.Type(words[1], words.Length > 2 ? line.Trim().Split(' ', 3)[2] : string.Empty);
                        Console.WriteLine("ok");
                        break;
                    case "frames":
                        // A count that is not a number throws FormatException, and the catch below
                        // prints it.
                        PlayerLoop.Step(int.Parse(words[1]));
                        Console.WriteLine("ok");
                        break;
                    case "show":
                        Console.Write(Host.Show(words[1]));
                        break;
                    case "log":
                        // Any word other than "on" turns logging off.
                        Debug.verbose = words[1] == "on";
                        break;
                    case "quit":
                        return 0;
                    default:
                        Console.WriteLine("unknown command " + words[0]);
                        break;
                }
            }
            catch (Exception e)
            {
                // A missing word, as in "show" on its own, lands here as an index error.
                Console.WriteLine("error: " + e.Message);
            }
        }
        if (Application.quitRequested) Console.WriteLine("The game asked to quit.");
        return 0;
    }
}
