/*
 * Checks that progress survives a quit and reload, that offline earnings are credited when the
 * game resumes, and what a galaxy sale resets and keeps. The first test passes the folder returned
 * by Scene.Load back into the second load, which is how its saved state carries over. The other
 * tests each start from a fresh folder.
 */
using System;
using EngineHost;
using Xunit;

public class SaveLoadTests
{

    [Fact]
    public void QuittingSavesAndTheNextStartLoadsTheProgress()
    {
        string folder = Scene.Load();
        Engine.Get<Homebase>().GDPRAccept();
        // The cash of 99 and planet 0's state after the reload are what this tap left behind.
        Scene.TapPlanet(0);
        Engine.Get<Homebase>().darkMatter = 12;
        Engine.Get<Projects>().projectUnlockedBool[1] = true;
        Engine.Get<Projects>().projectUnlockedBool[58] = true;
        // Quitting writes the save, and loading the same folder reads it back.
        Engine.Quit();

        Scene.Load(folder);
        Assert.True(Engine.Get<Planets>().planetUnlocked[0]);
        Assert.Equal(99f, Engine.Get<Homebase>().cash);
        Assert.Equal(12f, Engine.Get<Homebase>().darkMatter);
        Assert.True(Engine.Get<Homebase>().gdprAcceptedBool);
        Assert.True(Engine.Get<Spaceships>().shipSliderObject[0].activeSelf);
        Assert.True(Engine.Get<UIManager>().planetObject[4].activeSelf);
        Assert.Equal(115, Engine.Get<Planets>().planetResourceYield[0, 0]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TimeAwayCreditsThePlanetsShipmentsUpToTheMaxIdleTime()
    {
        Scene.Load();
        Scene.TapPlanet(0);
        SaveLoad saveLoad = Engine.Get<SaveLoad>();
        Homebase homebase = Engine.Get<Homebase>();
        // The pause, the close date moved back five hours and the resume make the game work out
        // time away from that date.
        Engine.Pause(true);
        saveLoad.oldDate = DateTime.Now.AddHours(-5);
        Engine.Pause(false);

        // Five hours is more than the cap, so the idle seconds equal maxIdleTime exactly.
        Assert.Equal(homebase.maxIdleTime, saveLoad.secondsSinceClose);
        Assert.True(saveLoad.idleNumberOfPlanetShipments[0] > 100);
        Assert.True(homebase.resourceCount[0] > 100);
        Assert.True(Engine.Get<UIManager>().welcomeBackPanel.activeSelf);
        Engine.Get<UIManager>().WelcomePanelClose();
        Assert.False(Engine.Get<UIManager>().welcomeBackPanel.activeSelf);
    }

    [Fact]
    public void SellingTheGalaxyStartsItAgainAndKeepsWhatLasts()
    {
        Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        Prestige prestige = Engine.Get<Prestige>();
        Scene.TapPlanet(0);
        homebase.darkMatter = 30;
        homebase.resourceGatheredTotal[0] = 500;
        prestige.prestigePointsGalaxyCurrent = 4;

        // The sale resets planets and cash, keeps dark matter and lifetime gathered totals, and
        // turns the galaxy's 4 points into 4 prestige currency.
        prestige.SellGalaxyButtonFunction();

        Assert.False(Engine.Get<Planets>().planetUnlocked[0]);
        Assert.Equal(0, homebase.planetsUnlocked);
        Assert.Equal(199f, homebase.cash);
        Assert.Equal(30f, homebase.darkMatter);
        Assert.Equal(500f, homebase.resourceGatheredTotal[0]);
        Assert.Equal(4f, homebase.prestigeCurrency);
        Assert.Equal(1, prestige.galaxiesSold);
        Assert.False(Engine.Get<Spaceships>().shipSliderObject[0].activeSelf);
        Assert.True(Engine.Get<UIManager>().planetUnlockPriceObject[0].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
