/*
 * Tests of the dark matter boosts. The constructor builds a game with planet 0 bought and one
 * second run; each test then sets dark matter or free uses, calls a boost handler and checks
 * rates, costs and flags. Timed boosts are ended by moving their start date back and running the
 * engine just past a second. The last two tests edit the save file between quit and load, to check
 * boosts that were running while the game was closed.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using EngineHost;
using Xunit;

public class BoostsTests
{
    readonly Boosts boosts;
    readonly Homebase homebase;
    readonly Planets planets;
    readonly UIManager uimanager;

    // A new game with the first planet unlocked by its tap.
    public BoostsTests()
    {
        Scene.Load();
        boosts = Engine.Get<Boosts>();
        homebase = Engine.Get<Homebase>();
        planets = Engine.Get<Planets>();
        uimanager = Engine.Get<UIManager>();
        Scene.TapPlanet(0);
        uimanager.PlanetPanelClose();
        Engine.Run(1);
    }

    // Project 0 (the smelter) unlocked through its handler, with the resources it asks for.
    void UnlockSmelter()
    {
        Projects projects = Engine.Get<Projects>();
        // Adds only the first required resource of project 0, by exactly the amount asked.
        homebase.resourceCount[projects.resourceNumber[0, 0]] += projects.resourceCountRequired[0, 0];
        IntSelect.ProjectSelect(0);
        projects.ProjectUnlock();
    }

    [Fact]
    public void PlanetBoostMultipliesTheTappedPlanetsRatesUntilItsTimeIsOver()
    {
        float mine = planets.miningSpeed[0], speed = planets.speed[0], cargo = planets.cargo[0];
        homebase.darkMatter = 15;
        uimanager.BoostPanelOpen();
        // Selecting closes the boost panel and leaves the boost waiting for a planet. Opening the
        // planet panel with planet 0 selected applies it, and that closes the planet panel
        // instead.
        boosts.PlanetBoostSelect();
        Assert.False(uimanager.boostPanelOpenBool);
        uimanager.PlanetPanelOpen();

        Assert.False(uimanager.planetPanelOpenBool);
        // 15 dark matter is exactly the price. Mining goes up 8 times, and speed and cargo 4 times
        // each.
        Assert.Equal(0, homebase.darkMatter);
        Assert.Equal(mine * 8, planets.miningSpeed[0], 3);
        Assert.Equal(speed * 4, planets.speed[0], 3);
        Assert.Equal(cargo * 4, planets.cargo[0], 3);

        // Moving the start back 300 seconds puts the boost past its end, and the run just over a
        // second lets the update notice it and restore the rates.
        boosts.planetBoostStartDate = boosts.planetBoostStartDate.AddSeconds(-300);
        Engine.Run(1.1f);
        Assert.False(boosts.planetBoostActive);
        Assert.Equal(mine, planets.miningSpeed[0], 3);
        Assert.Equal(speed, planets.speed[0], 3);
    }

    [Fact]
    public void ProductionBoostMakesSmeltsTenTimesShorterUntilItsTimeIsOver()
    {
        Smelting smelting = Engine.Get<Smelting>();
        UnlockSmelter();
        float seconds = smelting.secondsRequiredAfterBonus[0];
        homebase.darkMatter = 20;
        uimanager.BoostPanelOpen();
        boosts.ProductionBoostStart();

        // The production boost takes the 20 dark matter and divides the smelt time by 10.
        Assert.Equal(seconds / 10, smelting.secondsRequiredAfterBonus[0], 3);
        Assert.Equal(0, homebase.darkMatter);
        Engine.Run(1.1f);
        // After 1.1 seconds of a 300 second boost, the timer reads 4m 59s.
        Assert.Equal("4m 59s", uimanager.productionBoostTimerText.text);

        boosts.productionBoostStartDate = boosts.productionBoostStartDate.AddSeconds(-300);
        Engine.Run(1.1f);
        Assert.False(boosts.productionBoostActive);
        Assert.Equal(seconds, smelting.secondsRequiredAfterBonus[0], 3);
    }

    [Fact]
    public void AdBoostRaisesMiningAfterTheWatchedAdForAnHour()
    {
        float mine = planets.miningSpeed[0];
        uimanager.BoostPanelOpen();
        // Mining goes up 1.2 times, the top-right button shows, and boost button 4 is disabled
        // while the boost runs.
        boosts.AdBoostStart();

        Assert.True(boosts.adBoostActive);
        Assert.Equal(mine * 1.2f, planets.miningSpeed[0], 3);
        Assert.True(boosts.adBoostTopRightButtonObject.activeSelf);
        Assert.False(uimanager.boostButton[4].interactable);

        // An hour back ends the ad boost, and its button hides again.
        boosts.adBoostStartDate = boosts.adBoostStartDate.AddSeconds(-3600);
        Engine.Run(1.1f);
        Assert.False(boosts.adBoostActive);
        Assert.Equal(mine, planets.miningSpeed[0], 3);
        Assert.False(boosts.adBoostTopRightButtonObject.activeSelf);
    }

    [Fact]
    public void CashWindfallPaysTheAmountThePanelShows()
    {
        homebase.darkMatter = 25;
        uimanager.BoostPanelOpen();
        // The amount is read after the panel opens. The windfall then costs 20 of the 25 dark
        // matter and pays exactly that amount.
        float cash = homebase.cash, amount = boosts.cashWindfallAmount;
        boosts.CashWindfallBoost();

        Assert.True(amount > 0);
        Assert.Equal(cash + amount, homebase.cash);
        Assert.Equal(5, homebase.darkMatter);
    }

    [Fact]
    public void TimeWarpCreditsAnHourOfShipmentsWithoutTheWelcomeBackPanel()
    {
        Engine.Run(5);
        float ore = homebase.resourceCount[0];
        // Ore arrives at the smaller of planet 0's mining and shipping rates. For example, rates
        // of 2 and 1.5 give 1.5 per second, so the warp must add 5400 ore, within 4860 to 5940.
        float perSecond = Math.Min(planets.planetResourcePerSec[0, 0], planets.planetShippingValuePerSec[0]);
        homebase.darkMatter = 40;
        boosts.TimeWarpBoost();

        Assert.InRange(homebase.resourceCount[0] - ore, perSecond * 3600 * 0.9f, perSecond * 3600 * 1.1f);
        Assert.Equal(0, homebase.darkMatter);
        Assert.False(uimanager.welcomeBackPanelOpenBool);
        Assert.False(boosts.timeWarpActiveBool);
    }

    [Fact]
    public void DailyGiftFreeUseIsTakenBeforeDarkMatterAndCountsForTheAchievement()
    {
        DailyGift dailyGift = Engine.Get<DailyGift>();
        // Day 2's gift gives one free use of boost 2, which the panel shows as Free (1).
        dailyGift.dailyGiftDay = 2;
        dailyGift.DailyGiftReward();
        homebase.darkMatter = 15;
        uimanager.BoostPanelOpen();
        Assert.Equal("Free (1)", uimanager.boostFreeBoostText[2].text);
        boosts.PlanetBoostSelect();
        uimanager.PlanetPanelOpen();

        Assert.True(boosts.planetBoostActive);
        Assert.Equal(0, boosts.freeBoostsRemaining[2]);
        // The free use is taken first, so dark matter stays at 15.
        Assert.Equal(15, homebase.darkMatter);
        Engine.Get<Achievements>().AchievementCheck();
        // A boost started by a free use still counts towards achievement 5.
        Assert.Equal(1, Engine.Get<Achievements>().achievementCurrentValue[5]);
    }

    [Fact]
    public void BoostsAreRefusedWithoutDarkMatterOrFreeUses()
    {
        UnlockSmelter();
        // 14 is one short of the cheapest boost here, the planet boost at 15, so every handler
        // below must refuse.
        homebase.darkMatter = 14;
        float cash = homebase.cash, ore = homebase.resourceCount[0];
        uimanager.BoostPanelOpen();
        Assert.False(uimanager.boostButton[0].interactable);
        boosts.TimeWarpBoost();
        boosts.CashWindfallBoost();
        boosts.PlanetBoostSelect();
        boosts.ProductionBoostStart();

        Assert.Equal(14, homebase.darkMatter);
        Assert.Equal(cash, homebase.cash);
        Assert.Equal(ore, homebase.resourceCount[0]);
        Assert.False(boosts.planetBoostSelectActive);
        Assert.False(boosts.productionBoostActive);
        // Recomputing after refusals still gives 0 boosts used.
        boosts.BoostsUsedTotalCalc();
        Assert.Equal(0, boosts.boostsUsedTotal);
    }

    [Fact]
    public void BoostsAreRefusedOnALockedPlanetWithoutProjectZeroOrWhileRunning()
    {
        homebase.darkMatter = 100;
        boosts.PlanetBoostSelect();
        // Planet 5 isn't bought, so the boost keeps waiting. Tapping planet 0 then applies it.
        Scene.TapPlanet(5);
        Assert.False(boosts.planetBoostActive);
        Assert.True(boosts.planetBoostSelectActive);
        Scene.TapPlanet(0);
        // A second planet boost while one runs is refused. The production boost is refused because
        // project 0 was never unlocked, so only the first 15 is taken (100 - 15 = 85).
        boosts.PlanetBoostSelect();
        boosts.ProductionBoostStart();

        Assert.Equal(85, homebase.darkMatter);
        Assert.False(boosts.planetBoostSelectActive);
        Assert.False(boosts.productionBoostActive);

        // With ads disabled, the ad boost neither starts an ad nor turns on.
        homebase.disableAdsUnlockedBool = true;
        boosts.AdBoostStart();
        Assert.False(Engine.Get<Ads>().adStartedFromBoost);
        Assert.False(boosts.adBoostActive);
    }

    // Quits with a planet boost and an ad boost running, moves the save back by seconds (dates
    // and the close), and starts again from that save.
    string QuitWithBoostsAndReload(double seconds)
    {
        homebase.darkMatter = 15;
        boosts.PlanetBoostSelect();
        uimanager.PlanetPanelOpen();
        boosts.AdBoostStart();
        // The planet boost is 200 seconds old at quit.
        boosts.planetBoostStartDate = boosts.planetBoostStartDate.AddSeconds(-200);
        string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        Engine.Quit();
        string file = Path.Combine(dataPath, "save.json");
        JsonNode save = JsonNode.Parse(File.ReadAllText(file));
        // Moving both boost start dates and the saved close time back by the same amount makes the
        // load see that much time away.
        foreach (string key in new[] { "Boosts.planetBoostStartDate", "Boosts.adBoostStartDate", "SaveLoad.oldDate" })
        {
            save[key] = save[key].GetValue<DateTime>().AddSeconds(-seconds);
        }
        File.WriteAllText(file, save.ToJsonString());
        Scene.Load(dataPath);
        return dataPath;
    }

    [Fact]
    public void BoostsRunningAtQuitGoOnAfterTheLoadAndEndOnTime()
    {
        float mine = planets.miningSpeed[0];
        // 200 + 30 = 230 seconds used, so the planet boost still runs after the load, and the ad
        // boost's 1.2 stacks with its 8 on mining.
        QuitWithBoostsAndReload(30);
        Boosts loaded = Engine.Get<Boosts>();
        Planets loadedPlanets = Engine.Get<Planets>();

        Assert.True(loaded.planetBoostActive && loaded.adBoostActive);
        Assert.Equal(mine * 8 * 1.2f, loadedPlanets.miningSpeed[0], 3);
        Assert.True(loaded.adBoostTopRightButtonObject.activeSelf);
        // 70 more seconds bring the planet boost to 300 and end it, while the hour-long ad boost
        // goes on.
        loaded.planetBoostStartDate = loaded.planetBoostStartDate.AddSeconds(-70);
        Engine.Run(1.1f);
        Assert.False(loaded.planetBoostActive);
        Assert.Equal(mine * 1.2f, loadedPlanets.miningSpeed[0], 3);
    }

    [Fact]
    public void APlanetBoostThatRanOutWhileClosedIsCreditedOnlyForWhatWasLeft()
    {
        float ore = homebase.resourceCount[0];
        // 600 seconds away after 200 used leave 100 boosted seconds to credit, which the loaded
        // value must record.
        QuitWithBoostsAndReload(600);
        Boosts loaded = Engine.Get<Boosts>();
        Planets loadedPlanets = Engine.Get<Planets>();
        float perSecond = Math.Min(loadedPlanets.planetResourcePerSec[0, 0], loadedPlanets.planetShippingValuePerSec[0]);

        Assert.False(loaded.planetBoostActive);
        Assert.InRange(loaded.planetBoostSecRemainingBeforeClosed, 99, 101);
        // 600 s at the normal rate, plus at most the 100 boosted seconds at 8 times.
        Assert.InRange(Engine.Get<Homebase>().resourceCount[0] - ore, perSecond * 600 * 0.9f, perSecond * (600 + 100 * 8));
    }
}
