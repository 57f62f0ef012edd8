// The start: plays the part of the Unity player. Loads a scene (Title unless named) and runs
// the commands read from standard input, one a line.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string save = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
        if (string.IsNullOrEmpty(save)) save = Path.Combine(Path.GetTempPath(), "game-save-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = save;
        Scenes.Register();
        EngineLoop.Reset(Environment.TickCount);
        EngineLoop.Load(args.Length > 0 ? args[0] : "Title");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}
