using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the player program does: a fresh save folder, MenuScene, then typed commands.
/// </summary>
internal static class Play
{
    public static string DataPath { get; private set; }

    public static void Start(params string[] commands)
    {
        DataPath = Path.Combine(Path.GetTempPath(), "cardgame-tests", Guid.NewGuid().ToString("N"));
        Program.Start(DataPath);
        Do(commands);
    }

    /// <summary>Starts again on the same save folder, as a restart of the program.</summary>
    public static void Restart()
    {
        Program.Start(DataPath);
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Program.Command(command);
        }
    }

    /// <summary>What `show` prints.</summary>
    public static string Screen()
    {
        var previous = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try
        {
            Program.Show();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return text.ToString();
    }

    public static GameObject Find(string name)
    {
        return Program.Walk().Select(x => x.go).FirstOrDefault(go => go.name == name);
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
