/*
 * Checks two per-frame effects by running the engine for set times. The spin turns 20 degrees in a
 * second, and the glow's alpha rises near 1 within about a second, then falls near 0.
 */
using EngineHost;
using UnityEngine;
using Xunit;

public class EngineTests
{
    [Fact]
    public void ObjectSpinTurnsItsObjectEveryFrame()
    {
        Scene.Load();
        ObjectSpin spin = Engine.Get<ObjectSpin>();
        Engine.Run(1f);
        Assert.Equal(20f, spin.transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void GlowFadesItsImageInThenOut()
    {
        Scene.Load();
        CanvasRenderer glow = Engine.Get<Glow>().img.canvasRenderer;
        Engine.Run(0.5f);
        Assert.InRange(glow.GetAlpha(), 0.3f, 0.7f);
        Engine.Run(0.45f);
        Assert.InRange(glow.GetAlpha(), 0.9f, 1f);
        Engine.Run(1f);
        Assert.InRange(glow.GetAlpha(), 0f, 0.1f);
    }
}
