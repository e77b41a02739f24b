using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the menu as the start command does, with an empty save folder of its own.
public abstract class GameTest : IDisposable
{
    protected readonly string save = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        PaymentSDK.paidAnswersForTests = 0;
        Program.Start(save);
    }

    // A typed command, as the start command takes it; it must reach its object and method.
    protected static void Tap(string command)
    {
        Assert.True(Program.Command(command), command);
    }

    // Log lines that tell of an exception in the game's code.
    protected static string Exceptions()
    {
        return string.Join("\n", PlayerLoop.log.FindAll(l => l.StartsWith("Exception")));
    }

    public void Dispose()
    {
        PlayerLoop.Reset();
        PaymentSDK.paidAnswersForTests = 0;
        try { Directory.Delete(save, true); } catch (IOException) { }
    }
}
