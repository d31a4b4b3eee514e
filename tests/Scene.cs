using System;
using System.IO;
using EngineHost;
using UnityEngine;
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

    /// <summary>A tap on a planet's tile: it unlocks a locked planet that the cash covers, else opens its panel.</summary>
    public static void TapPlanet(int planet)
    {
        IntSelect.PlanetSelect(planet);
        Engine.Get<UIManager>().PlanetPanelOpen();
    }

    /// <summary>A press of the back key, which the next frame reads.</summary>
    public static void Back()
    {
        Input.PressKey(KeyCode.Escape);
        Engine.Frame(0.02f);
    }
}
