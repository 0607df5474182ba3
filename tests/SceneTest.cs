using System;
using System.IO;
using Xunit;

// The game's singletons are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The farm scene as example/ builds it, with a save folder of the test's own.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "farm-test-" + Guid.NewGuid());
    protected FarmScene scene;
    protected GameData data;

    protected SceneTest()
    {
        Directory.CreateDirectory(folder);
        Restart();
    }

    /// <summary>Starts the scene anew and reads the save file back, as a restart of the game would.</summary>
    protected void Restart()
    {
        scene = new FarmScene(folder);
        scene.Start();
        GameData.Load();
        data = GameData.GetInstance();
    }

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }
}
