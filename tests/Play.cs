using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The frame loop and the game's statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game on Level1 as the example does, with no input held, and keeps what it prints.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter printed = new StringWriter();

    protected Play()
    {
        Input.axes.Clear();
        Input.held.Clear();
        Console.SetOut(printed);
        Program.Start();
    }

    protected static void Do(params string[] actions)
    {
        foreach (string action in actions)
        {
            Program.Do(action);
        }
    }

    protected static Car car { get { return Car.Static; } }
    protected static Ace_IngameUiControl ui { get { return Ace_IngameUiControl.Static; } }

    // The lines printed so far that start with the prefix, without it: "sound: " or "ad: ".
    protected string[] Printed(string prefix)
    {
        return printed.ToString().Split('\n').Where(line => line.StartsWith(prefix)).Select(line => line.Substring(prefix.Length).Trim()).ToArray();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
