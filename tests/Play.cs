// Test helper: starts a scene of the host with its own save folder, runs host commands and
// keeps what the game printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static StringWriter output;

    /// <summary>A fresh world and save folder, then the scene loaded.</summary>
    public static void Start(string scene)
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Scenes.Register();
        EngineLoop.Reset(1);
        output = new StringWriter();
        Console.SetOut(output);
        EngineLoop.Load(scene);
    }

    /// <summary>Runs host commands, one a line.</summary>
    public static void Run(string commands)
    {
        foreach (string line in commands.Split('\n')) Commands.Run(line);
        Assert.Empty(EngineLoop.Errors);
    }

    public static string Output { get { return output.ToString(); } }

    public static T Get<T>(string objectName) where T : Component
    {
        return GameObject.Find(objectName).GetComponent<T>();
    }
}
