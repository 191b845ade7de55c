// Test helper: starts the host's main scene afresh for each test and runs input lines through it, as the start does.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class HostScene
{
    // Resets the engine, gives the run its own persistentDataPath and loads the main scene.
    public static void Start()
    {
        Engine.Reset();
        string dataPath = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("STANDIN_DATA_PATH", dataPath);
        Engine.DataPath = dataPath;
        Host.Start();
    }

    // Starts as the start does from the given working folder.
    public static void StartIn(string aFolder)
    {
        string current = Directory.GetCurrentDirectory();
        try
        {
            Directory.SetCurrentDirectory(aFolder);
            Start();
        }
        finally
        {
            Directory.SetCurrentDirectory(current);
        }
    }

    // Runs the lines as the start reads them from standard input, lets pending work finish and returns what was printed.
    public static string Run(params string[] aLines)
    {
        TextWriter original = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in aLines)
            {
                Host.Execute(line);
            }
            Engine.RunUntilIdle(30f);
        }
        finally
        {
            Console.SetOut(original);
        }
        return output.ToString();
    }

    // The start's line that moves the pointer over a world point, as the main camera shows it.
    public static string MouseOver(Vector3 aWorld)
    {
        Vector3 point = Camera.main.WorldToScreenPoint(aWorld);
        return FormattableString.Invariant($"mouse {point.x} {point.y}");
    }

    public static GameObject Find(string aPath)
    {
        return GameObject.Find(aPath);
    }
}
