using System;
using System.IO;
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

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
