using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh player: the game's statics as at launch, and what the scripts and stand-ins print captured.
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    StringWriter output = new StringWriter();

    /// <summary>
    /// Tests run one at a time because they share Console.Out and the game's statics.
    /// </summary>
    protected GameTest()
    {
        Console.SetOut(output);
        // Running each type initializer again puts statics back to their values at launch. Open
        // generic types are left out, because their initializers cannot run without type
        // arguments.
        foreach (Type type in typeof(CommonData).Assembly.GetTypes().Where(t => t.TypeInitializer != null && !t.ContainsGenericParameters))
        {
            type.TypeInitializer.Invoke(null, null);
        }
    }

    // The lines printed since the test began or since the last Clear.
    protected string[] Lines
    {
        // Empty lines are dropped, so Lines holds only what was printed.
        get { return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries); }
    }

    protected void Clear()
    {
        // A new writer is swapped in, so lines printed before Clear never come back.
        output = new StringWriter();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        // The console saved at construction is put back, so output after the test is not captured.
        Console.SetOut(console);
    }
}
