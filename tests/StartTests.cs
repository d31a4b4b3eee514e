/*
 * Checks that tapping the first planet after a fresh load pays its price, unlocks it and sends its
 * ship out.
 */
using System;
using EngineHost;
using Xunit;

public class StartTests
{
    [Fact]
    public void ATapOnTheFirstPlanetsTileUnlocksItAndStartsItsShip()
    {
        Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        Planets planets = Engine.Get<Planets>();
        float price = planets.planetUnlockPrice[0];
        float cash = homebase.cash;

        Scene.TapPlanet(0);
        Engine.Run(1f);

        Assert.Equal(cash - price, homebase.cash);
        Assert.True(planets.planetUnlocked[0]);
        // After 1 s of frames, the trip's end lies between 1 s and the full trip time ahead.
        Assert.InRange((planets.tripEndDate[0] - DateTime.Now).TotalSeconds, 1, planets.secondsToCompleteTripTotal[0]);
        Assert.Empty(Engine.Exceptions);
    }
}
