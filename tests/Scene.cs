using System;
using System.IO;
using EngineHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the game's scene as the example does, with its save folder in a new temporary folder.</summary>
static class Scene
{
    public static string Load(string dataPath = null)
    {
        dataPath ??= Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Engine.LoadScene(typeof(Glow).Assembly, Path.Combine(AppContext.BaseDirectory, "scene.txt"));
        return dataPath;
    }
}
