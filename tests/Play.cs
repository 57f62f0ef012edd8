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

    /// <summary>A fresh world and save folder, what the player saved before, then the scene loaded.</summary>
    public static void Start(string scene, Action saved = null)
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        if (saved != null) saved();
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

    /// <summary>Loads a scene as the game does, at the next frame.</summary>
    public static void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Run("wait 0.1");
    }

    public static string Output { get { return output.ToString(); } }

    public static int Count(string text)
    {
        return output.ToString().Split(text).Length - 1;
    }

    /// <summary>A battle with the enemy's awake animation over, so the player can act.</summary>
    public static void Battle(int stage, Action saved = null)
    {
        Start("Battle" + stage, saved);
        Run("wait 0.1\nsend Enemy BePlayable\nwait 0.1");
    }

    public static bool InState(string objectName, string state)
    {
        return Get<Animator>(objectName).GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    /// <summary>A serialized field that the scene set, for parts that start switched off.</summary>
    public static T Field<T>(object owner, string field)
    {
        var f = owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        return (T)f.GetValue(owner);
    }

    public static T Get<T>(string objectName) where T : Component
    {
        return GameObject.Find(objectName).GetComponent<T>();
    }
}
