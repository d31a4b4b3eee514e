/*
 * Exercises the daily gift, the market, asteroids and promo codes from fresh scenes. Tests advance
 * simulated time with Engine.Run and move stored times into the past to reach the next gift,
 * market change or asteroid. The helpers all begin with Scene.Load: ReadyGift completes task 5 and
 * polls once, UnlockPlanets buys planets with ample cash, and Research tops up a project's costs
 * before calling its handler. Restart tests read the persistent data path, quit the engine and
 * load the scene from that path to check what the save keeps.
 */
using System;
using System.Linq;
using EngineHost;
using Xunit;

public class RewardsTests
{
    // A new game with task 5 done, polled once so the first gift is ready.
    static DailyGift ReadyGift()
    {
        Scene.Load();
        // The gift stays off until task 5 is complete, as a later test checks.
        Engine.Get<Tasks>().taskComplete[5] = true;
        Engine.Run(5.1f);
        return Engine.Get<DailyGift>();
    }

    // The next gift's time moved into the past, then one 5-second poll.
    static void NextDay(DailyGift gift)
    {
        gift.dailyGiftNextGiftAvailableTime = DateTime.Now.AddSeconds(-1);
        Engine.Run(5.1f);
    }

    // A new game with planets 0 to count-1 bought by their taps.
    static void UnlockPlanets(int count)
    {
        Scene.Load();
        UIManager uiManager = Engine.Get<UIManager>();
        // The large cash lets every tap in the loop afford its planet, whatever the count.
        Engine.Get<Homebase>().cash = 1e12f;
        for (int planet = 0; planet < count; planet++)
        {
            Scene.TapPlanet(planet);
            uiManager.PlanetPanelClose();
        }
    }

    // A project researched through its handler, with the resources it asks for.
    static void Research(int project)
    {
        Projects projects = Engine.Get<Projects>();
        // Each project has three cost slots, and each slot's resource is raised by its required
        // count so the handler can pay it; a slot requiring 0 adds nothing.
        for (int i = 0; i < 3; i++)
        {
            Engine.Get<Homebase>().resourceCount[projects.resourceNumber[project, i]] += projects.resourceCountRequired[project, i];
        }
        // ProjectUnlock acts on the project chosen through IntSelect, and no panel or button check
        // is involved here.
        IntSelect.ProjectSelect(project);
        projects.ProjectUnlock();
    }

    /// <summary>
    /// Returns the indices of the active objects in ascending order: with objects 0 and 2 active,
    /// the result is { 0, 2 }.
    /// </summary>
    static int[] Shown(UnityEngine.GameObject[] objects) => Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf).ToArray();

    // ---------------------------------------------------------------- daily gift

    [Fact]
    public void TheGiftBecomesReadyOnceTask5IsComplete()
    {
        DailyGift gift = ReadyGift();

        Assert.True(gift.dailyGiftReadyBool);
        Assert.True(Engine.Get<UIManager>().dailyGiftButtonObject.activeSelf);
    }

    [Fact]
    public void ClaimingDayAfterDayGivesEachDaysGiftAndStartsANewWeekAfterDaySeven()
    {
        DailyGift gift = ReadyGift();
        UIManager uiManager = Engine.Get<UIManager>();
        Homebase homebase = Engine.Get<Homebase>();
        int[] darkMatter = new int[8];
        // Eight claims cover a seven-day week plus the first day of the next, and every day after
        // the first moves the next-gift time into the past.
        for (int day = 0; day < 8; day++)
        {
            if (day > 0)
            {
                NextDay(gift);
            }
            uiManager.DailyGiftPanelOpen();
            Assert.True(uiManager.dailyGiftClaimButton.interactable);
            gift.DailyGiftClaim();
            uiManager.DailyGiftPanelClose();
            darkMatter[day] = homebase.darkMatter;
        }

        // Dark matter rises by 10, 0, 20, 0, 30, 0 and 50 over the first seven claims, then by 10
        // again on the eighth, which matches the first day of a new week.
        Assert.Equal(new[] { 10, 10, 30, 30, 60, 60, 110, 120 }, darkMatter);
        // The other gifts show up as free boosts and a free manager, and after eight claims the
        // day counter reads 2.
        Assert.Equal(new[] { 1, 0, 1, 0 }, Engine.Get<Boosts>().freeBoostsRemaining);
        Assert.Equal(1, Engine.Get<Managers>().freeManagers[0]);
        Assert.Equal(2, gift.dailyGiftDay);
        Assert.Equal(8, gift.dailyGiftsCollected);
        Assert.False(uiManager.dailyGiftButtonObject.activeSelf);
        // With the gift claimed the button is hidden, and after a 3-second run only cover 0 is
        // shown.
        Engine.Run(3);
        Assert.Equal(new[] { 0 }, Shown(uiManager.dailyGiftCover));
    }

    [Fact]
    public void TheGiftWaitsForTask5AndForADayAfterEachClaim()
    {
        Scene.Load();
        DailyGift gift = Engine.Get<DailyGift>();
        UIManager uiManager = Engine.Get<UIManager>();
        // Before task 5 is complete, a poll leaves the gift unready and the claim button off.
        Engine.Run(5.1f);
        Assert.False(gift.dailyGiftReadyBool);
        uiManager.DailyGiftPanelOpen();
        Assert.False(uiManager.dailyGiftClaimButton.interactable);
        uiManager.DailyGiftPanelClose();

        Engine.Get<Tasks>().taskComplete[5] = true;
        Engine.Run(5.1f);
        gift.DailyGiftClaim();
        // After a claim, the next poll finds the gift not ready, and the next gift is due 24 hours
        // later, within ten seconds.
        Engine.Run(5.1f);

        Assert.False(gift.dailyGiftReadyBool);
        Assert.False(uiManager.dailyGiftButtonObject.activeSelf);
        Assert.False(uiManager.dailyGiftClaimButton.interactable);
        Assert.Equal(DateTime.Now.AddHours(24), gift.dailyGiftNextGiftAvailableTime, TimeSpan.FromSeconds(10));
    }

    [Fact]
    public void AGiftLeftUnclaimedIsStillOfferedAfterARestart()
    {
        ReadyGift();
        // The data path is read before Quit so that the next load reads the save just written.
        string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        Engine.Quit();

        Scene.Load(dataPath);
        Engine.Run(0.1f);

        Assert.True(Engine.Get<DailyGift>().dailyGiftReadyBool);
        Assert.True(Engine.Get<UIManager>().dailyGiftButtonObject.activeSelf);
    }

    [Fact]
    public void WithAdsDisabledEachClaimAlsoGivesTwentyFiveTokens()
    {
        DailyGift gift = ReadyGift();
        Codes codes = Engine.Get<Codes>();
        // After this code is entered, the claim adds 25 tokens and shows the token text on top of
        // the usual 10 dark matter.
        codes.codeText.text = "51500";
        codes.CodeEnter();
        Beacon beacon = Engine.Get<Beacon>();
        int tokens = beacon.tokens;

        Engine.Get<UIManager>().DailyGiftPanelOpen();
        gift.DailyGiftClaim();

        Assert.True(gift.tokenRewardTextObject.activeSelf);
        Assert.Equal(tokens + 25, beacon.tokens);
        Assert.Equal(10, Engine.Get<Homebase>().darkMatter);
    }

    // ---------------------------------------------------------------- market

    [Fact]
    public void TheSixthPlanetStartsTheMarketAndThePanelShowsItsEventAndCountdown()
    {
        UnlockPlanets(6);
        Market market = Engine.Get<Market>();
        UIManager uiManager = Engine.Get<UIManager>();
        Homebase homebase = Engine.Get<Homebase>();

        uiManager.MarketPanelOpen();
        // A 1.1-second run with the panel open updates its tiles and countdown.
        Engine.Run(1.1f);

        int changes = market.marketChangesInt[0];
        // With six planets the current event has one or two changes. Each change has a visible
        // tile, a resource-panel arrow, and an actual value equal to the base value times its
        // bonus.
        Assert.InRange(changes, 1, 2);
        Assert.True(uiManager.upperMarketButtonObject.activeSelf);
        Assert.Equal(Enumerable.Range(0, changes), Shown(uiManager.marketCurrentResourceTile));
        for (int i = 0; i < changes; i++)
        {
            int resource = market.marketResourceInt[i, 0];
            Assert.True(uiManager.resourcePanelArrowObject[resource].activeSelf);
            Assert.Equal(homebase.resourceBaseValue[resource] * market.marketResourceBonusAmount[i, 0], homebase.resourceActualValue[resource], 3);
        }
        // The expected label is the next 8-hour boundary: at 10:00 the block is 10 / 8 = 1, which
        // gives "4:00 PM".
        int block = DateTime.Now.Hour / 8;
        string label = new[] { "8:00 AM", "4:00 PM", "12:00 AM" }[block];
        Assert.StartsWith(label + "\n", uiManager.marketNextChangeTimeText.text);
        // Without project 24 the upcoming event stays unknown, as the next test shows.
        Assert.True(uiManager.marketNextChangeUnknownTextObject.activeSelf);

        uiManager.MarketPanelClose();
        // After the panel closes, the cleared text stays empty through a run, so the countdown
        // updates only while the panel is open.
        uiManager.marketNextChangeTimeText.text = "";
        Engine.Run(1.1f);
        Assert.Equal("", uiManager.marketNextChangeTimeText.text);
    }

    [Fact]
    public void AfterEightHoursThePredictedEventTakesOver()
    {
        UnlockPlanets(6);
        Market market = Engine.Get<Market>();
        // Index 1 holds the predicted event, and its changes are captured before the current event
        // expires.
        int changes = market.marketChangesInt[1];
        int[] resources = Enumerable.Range(0, changes).Select(i => market.marketResourceInt[i, 1]).ToArray();
        int[] demands = Enumerable.Range(0, changes).Select(i => market.marketResourceDemandInt[i, 1]).ToArray();

        // Moving the start eight hours back makes the event expire at the next poll within the
        // 5.1-second run.
        market.marketCurrentEventStartTime = market.marketCurrentEventStartTime.AddHours(-8);
        Engine.Run(5.1f);

        // The new start is the start of the current 8-hour block: at 13:30, 13 / 8 * 8 = 8, which
        // gives 08:00 today.
        Assert.Equal(DateTime.Now.Date.AddHours(DateTime.Now.Hour / 8 * 8), market.marketCurrentEventStartTime);
        Assert.Equal(changes, market.marketChangesInt[0]);
        Assert.Equal(resources, Enumerable.Range(0, changes).Select(i => market.marketResourceInt[i, 0]));
        Assert.Equal(demands, Enumerable.Range(0, changes).Select(i => market.marketResourceDemandInt[i, 0]));
        // The change flags over the 120 resources match the new event's resources, which are
        // sorted because the flags are read in index order.
        Assert.Equal(resources.OrderBy(r => r), Enumerable.Range(0, 120).Where(r => market.marketResourceChangeBool[r]));
    }

    [Fact]
    public void BelowSixPlanetsThereIsNoMarketAndTheUpcomingEventNeedsProject24()
    {
        // With five planets both events have zero changes and the market button is hidden.
        UnlockPlanets(5);
        Market market = Engine.Get<Market>();
        UIManager uiManager = Engine.Get<UIManager>();
        uiManager.MarketPanelOpen();
        Assert.False(uiManager.upperMarketButtonObject.activeSelf);
        Assert.Equal(new[] { 0, 0 }, market.marketChangesInt);
        Assert.True(uiManager.marketNoChangesTextObject.activeSelf);
        uiManager.MarketPanelClose();

        // UnlockPlanets reloads the scene, so the components are fetched again from the new game.
        UnlockPlanets(6);
        market = Engine.Get<Market>();
        uiManager = Engine.Get<UIManager>();
        // Project 24 reveals the upcoming event: its group shows and the unknown text hides. Its
        // tiles match index 1's change count, and the no-changes text shows when that count is
        // zero.
        Research(24);
        uiManager.MarketPanelOpen();

        Assert.True(uiManager.marketUpcomingMarketGroupObject.activeSelf);
        Assert.False(uiManager.marketNextChangeUnknownTextObject.activeSelf);
        Assert.Equal(Enumerable.Range(0, market.marketChangesInt[1]), Shown(uiManager.marketUpcomingResourceTile));
        Assert.Equal(market.marketChangesInt[1] == 0, uiManager.marketUpcomingNoChangesTextObject.activeSelf);
    }

    [Fact]
    public void SellingTheGalaxyEndsItsMarketAndTheSaveKeepsNoneOfIt()
    {
        UnlockPlanets(6);
        Market market = Engine.Get<Market>();
        // The resource is captured before the sale so the test can check that its market effect is
        // gone.
        int resource = market.marketResourceInt[0, 0];
        UIManager uiManager = Engine.Get<UIManager>();
        uiManager.PrestigeRewardPanelOpen();
        uiManager.PrestigePanelOpen();
        Engine.Get<Prestige>().PrestigePanelConfirmOpen();
        Engine.Get<Prestige>().SellGalaxyButtonFunction();

        // The first pass checks the state right after the sale, and the second checks it after
        // quitting and reloading from the saved data.
        for (int start = 0; start < 2; start++)
        {
            market = Engine.Get<Market>();
            uiManager = Engine.Get<UIManager>();
            Homebase homebase = Engine.Get<Homebase>();
            Assert.False(uiManager.upperMarketButtonObject.activeSelf);
            Assert.False(uiManager.resourcePanelArrowObject[resource].activeSelf);
            Assert.Equal(homebase.resourceBaseValue[resource], homebase.resourceActualValue[resource]);
            Assert.Equal(new[] { 0, 0 }, market.marketChangesInt);
            Assert.DoesNotContain(true, market.marketResourceChangeBool);
            Engine.Quit();
            Scene.Load(UnityEngine.Application.persistentDataPath);
        }
    }

    // ---------------------------------------------------------------- asteroids

    [Fact]
    public void AnAsteroidSpawnsEightSecondsInOnceTwoPlanetsAreUnlocked()
    {
        UnlockPlanets(2);
        Asteroid asteroid = Engine.Get<Asteroid>();

        // Two planets allow an asteroid, and 8.1 seconds is past its first spawn time.
        Engine.Run(8.1f);

        // Exactly the picked asteroid is shown; it is clickable and not special, and its base
        // reward is 210 times the total value per second of all planets.
        Assert.Equal(new[] { asteroid.asteroidPicked }, Shown(asteroid.asteroidObject));
        Assert.True(asteroid.asteroidButton[asteroid.asteroidPicked].interactable);
        Assert.False(asteroid.specialAsteroidBool);
        Assert.Equal(Engine.Get<Planets>().allPlanetActualValuePerSec * 210f, asteroid.baseRewardValue, 3);
    }

    [Fact]
    public void MiningAnAsteroidGivesOreAndTheNextOneComesTenMinutesLater()
    {
        UnlockPlanets(2);
        // Project 3 is researched because mining does nothing without it, as the last asteroid
        // test checks.
        Research(3);
        Asteroid asteroid = Engine.Get<Asteroid>();
        Homebase homebase = Engine.Get<Homebase>();
        for (int mined = 1; mined <= 2; mined++)
        {
            Engine.Run(8.1f);
            // The counts are copied before mining so the gain can be compared.
            float[] before = (float[])homebase.resourceCount.Clone();

            asteroid.AsteroidMine();

            Assert.True(asteroid.resourceCount >= 1);
            Assert.Equal(before[asteroid.resource] + asteroid.resourceCount, homebase.resourceCount[asteroid.resource]);
            Assert.Equal(mined, asteroid.asteroidsMined);
            // Each mine sets the next spawn about 600 seconds ahead, and one second later the
            // asteroid and its resource box are hidden.
            Assert.Equal(DateTime.Now.AddSeconds(600), asteroid.nextAsteroidSpawnDate, TimeSpan.FromSeconds(2));
            Engine.Run(1);
            Assert.Empty(Shown(asteroid.asteroidObject));
            Assert.False(asteroid.asteroidResourceBoxObject.activeSelf);
            // Pulling the spawn date to now lets the next iteration's 8.1-second run spawn the
            // second asteroid.
            asteroid.nextAsteroidSpawnDate = DateTime.Now;
        }
    }

    [Fact]
    public void ASpecialAsteroidMinedBeforeTheCopperBarGivesAnOre()
    {
        UnlockPlanets(2);
        Research(3);
        // Project 48 is flagged before spawning, and the loop spawns repeatedly until one asteroid
        // is special.
        Engine.Get<Projects>().projectUnlockedBool[48] = true;
        Asteroid asteroid = Engine.Get<Asteroid>();
        while (!asteroid.specialAsteroidBool) asteroid.AsteroidSpawn();

        // Mining runs on a worker task, so the test fails if it does not finish within five
        // seconds; the resource found must not exceed the highest ore unlocked.
        Assert.True(System.Threading.Tasks.Task.Run(asteroid.AsteroidMine).Wait(5000));

        Assert.True(asteroid.resource <= Engine.Get<Homebase>().maxOreUnlocked);
    }

    [Fact]
    public void NoAsteroidWithOnePlanetNorBeforeItsTimeAndNoMiningWithoutProject3()
    {
        UnlockPlanets(1);
        Asteroid asteroid = Engine.Get<Asteroid>();
        // With one planet no asteroid appears, even after ten seconds.
        Engine.Run(10);
        Assert.Empty(Shown(asteroid.asteroidObject));

        UnlockPlanets(2);
        asteroid = Engine.Get<Asteroid>();
        // A spawn date a minute ahead holds back the asteroid through a 10-second run.
        asteroid.nextAsteroidSpawnDate = DateTime.Now.AddMinutes(1);
        Engine.Run(10);
        Assert.Empty(Shown(asteroid.asteroidObject));

        asteroid.nextAsteroidSpawnDate = DateTime.Now;
        Engine.Run(2.1f);
        float[] before = (float[])Engine.Get<Homebase>().resourceCount.Clone();
        // Once an asteroid shows, mining without project 3 leaves the mined count and the
        // resources unchanged, and the asteroid stays shown.
        asteroid.AsteroidMine();
        Engine.Run(1);

        Assert.Equal(0, asteroid.asteroidsMined);
        Assert.Equal(before, Engine.Get<Homebase>().resourceCount);
        Assert.Equal(new[] { asteroid.asteroidPicked }, Shown(asteroid.asteroidObject));
    }

    // ---------------------------------------------------------------- promo codes

    [Fact]
    public void APromoCodeGivesItsRewardOnlyOnce()
    {
        Scene.Load();
        Codes codes = Engine.Get<Codes>();
        Homebase homebase = Engine.Get<Homebase>();
        float cash = homebase.cash;
        codes.codeText.text = "33000";

        // The second entry of the same code gives nothing, so cash rises by 1000 only once and the
        // first used flag is set.
        codes.CodeEnter();
        codes.CodeEnter();

        Assert.Equal(cash + 1000, homebase.cash);
        Assert.True(codes.codeUsedBool[0]);
    }

    [Fact]
    public void AnUnknownCodeOrOneUsedBeforeARestartGivesNothing()
    {
        Scene.Load();
        Codes codes = Engine.Get<Codes>();
        Homebase homebase = Engine.Get<Homebase>();
        float cash = homebase.cash;
        codes.codeText.text = "12345";
        // An unrecognized code changes no cash, dark matter or tokens and marks no code as used.
        codes.CodeEnter();
        Assert.Equal(cash, homebase.cash);
        Assert.Equal(0, homebase.darkMatter);
        Assert.Equal(0, Engine.Get<Beacon>().tokens);
        Assert.DoesNotContain(true, codes.codeUsedBool);

        codes.codeText.text = "41000";
        // The used mark survives the restart: entering the same code again after loading the save
        // leaves dark matter at the 50 from the first entry.
        codes.CodeEnter();
        string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        Engine.Quit();
        Scene.Load(dataPath);
        codes = Engine.Get<Codes>();
        codes.codeText.text = "41000";
        codes.CodeEnter();

        Assert.Equal(50, Engine.Get<Homebase>().darkMatter);
    }
}
