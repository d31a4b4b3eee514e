/*
 * Each test loads a fresh scene, calls the public methods that buttons and panels call, and
 * asserts on panel visibility, texts, saved flags and OpenURL lines in Debug.history. Tests that
 * check persistence call Engine.Quit and reload the folder Scene.Load returned. Features driven by
 * time are moved on with Engine.Run, Engine.Frame or the game's own time-skip cheats. Clock fields
 * such as lastChallengeFinishedTime and challengeEndTime are set into the past so deadlines fall
 * due at once.
 */
using System;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

/// <summary>Start-up consent, tutorial, settings, help and links, rate prompt, stats, zoom, back button, exit and the dev panel.</summary>
public class SettingsTests
{


    [Fact]
    public void ConsentNeedsTheTickAndStartsTheNarratorOnce()
    {
        string folder = Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        Assert.True(homebase.gdprPanel.activeSelf);

        // The tick box toggles, so two clicks leave it unticked with accept disabled, and the
        // third ticks it and enables accept.
        homebase.GDPRCheckBoxClick();
        homebase.GDPRCheckBoxClick();
        Assert.False(homebase.gdprAcceptButton.interactable);
        homebase.GDPRCheckBoxClick();
        Assert.True(homebase.gdprAcceptButton.interactable);
        homebase.GDPRAccept();
        // Two seconds after accepting, the narrator's first line, beginning "So", is on screen.
        Engine.Run(2f);

        Assert.False(homebase.gdprPanel.activeSelf);
        Assert.True(Engine.Get<Dialogue>().dialogueBox.activeSelf);
        Assert.StartsWith("So", Engine.Get<Dialogue>().dialogueText.text);
        Engine.Quit();
        // Reloading the same folder shows the consent was saved: no consent panel, and dialogue
        // still enabled.
        Scene.Load(folder);
        Assert.False(Engine.Get<Homebase>().gdprPanel.activeSelf);
        Assert.True(Engine.Get<Dialogue>().dialogueEnabledBool);
    }

    [Fact]
    public void TheTutorialStepsFollowTheFirstTapsAndASkipClosesTheLine()
    {
        Scene.Load();
        Engine.Get<Homebase>().GDPRAccept();
        Dialogue dialogue = Engine.Get<Dialogue>();
        Engine.Run(15f);
        Assert.Equal(1, dialogue.currentTextInt);
        dialogue.Tutorial2();
        Scene.TapPlanet(0);
        Assert.Equal(2, dialogue.currentTextInt);
        Assert.True(Engine.Get<UIManager>().homePlanetButton.interactable);

        dialogue.Tutorial3();
        Assert.Equal(5, dialogue.currentTextInt);
        dialogue.Tutorial4();
        Engine.Run(4f);
        Assert.Equal(dialogue.textString[6], dialogue.dialogueText.text);
        dialogue.TextSkip();

        Assert.False(dialogue.dialogueBox.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TutorialStepsRunOnceAndUnskippableLinesIgnoreTaps()
    {
        Scene.Load();
        Engine.Get<Homebase>().GDPRAccept();
        Dialogue dialogue = Engine.Get<Dialogue>();
        Engine.Run(15f);
        dialogue.TextSkip();
        Assert.True(dialogue.dialogueBox.activeSelf);
        Assert.Equal(dialogue.textString[1], dialogue.dialogueText.text);

        dialogue.Tutorial4();
        Engine.Run(4f);
        dialogue.Tutorial4();
        Assert.Equal(dialogue.textString[6], dialogue.dialogueText.text);
        Scene.TapPlanet(0);
        dialogue.Tutorial2();
        Assert.False(dialogue.tutorialCompleteBool1);
        Assert.Equal(6, dialogue.currentTextInt);
    }

    [Fact]
    public void AudioBatterySaverAndNotificationsAreKeptAcrossARestart()
    {
        string folder = Scene.Load();
        Engine.Get<UIManager>().OpenSettingsPanel();
        Engine.Get<Music>().MuteMusic();
        Engine.Get<Sounds>().MuteSound();
        // Battery saver lowers the target frame rate to 30, and calling it again after the reload
        // gives 60.
        Engine.Get<Homebase>().ChangeFrameRate();
        Engine.Get<Notifications>().NotificationsOnOff();
        Engine.Get<UIManager>().CloseSettingsPanel();
        Assert.Equal(30, Application.targetFrameRate);
        Assert.True(Engine.Get<Music>().musicPlayer.mute);
        Engine.Quit();

        Scene.Load(folder);
        UIManager uimanager = Engine.Get<UIManager>();
        uimanager.OpenSettingsPanel();
        Assert.True(Engine.Get<Music>().musicPlayer.mute);
        Assert.True(Engine.Get<Sounds>().soundPlayer.mute);
        // After the reload the muted players show their toggles off, so isOn means sound is
        // enabled. One NotificationsOnOff call left notifications on.
        Assert.False(uimanager.musicMuteToggle.isOn);
        Assert.False(uimanager.soundMuteToggle.isOn);
        Assert.True(uimanager.notificationsToggle.isOn);
        Assert.True(Engine.Get<Homebase>().batterySaverCheckObject.activeSelf);

        Engine.Get<Homebase>().ChangeFrameRate();
        Engine.Get<Music>().MuteMusic();
        Assert.Equal(60, Application.targetFrameRate);
        Assert.False(Engine.Get<Music>().musicPlayer.mute);
    }

    [Fact]
    public void NotificationsAreScheduledOnPauseOnlyWhileTurnedOn()
    {
        Scene.Load();
        var manager = UTNotifications.Manager.Instance;
        // Earlier schedules are cleared so only the ones made by these pauses are counted.
        manager.CancelAllNotifications();
        Engine.Pause(true);
        // Notifications start off, so a pause schedules nothing.
        Assert.Empty(manager.Scheduled);
        Engine.Pause(false);

        Engine.Get<Notifications>().NotificationsOnOff();
        Engine.Pause(true);
        // With notifications on, a pause schedules two, the first set to fire after maxIdleTime
        // seconds. Resuming cancels both.
        Assert.Equal((int)Engine.Get<Homebase>().maxIdleTime, manager.Scheduled[0].TriggerInSeconds);
        Assert.Equal(2, manager.Scheduled.Count);
        Engine.Pause(false);
        Assert.Empty(manager.Scheduled);
    }

    [Fact]
    public void HelpCreditsAndTheChangeLogOpenAndClose()
    {
        Scene.Load();
        UIManager uimanager = Engine.Get<UIManager>();
        uimanager.HelpPanelOpen();
        uimanager.CreditsPanelOpen();
        uimanager.ChangeLogOpen();
        Assert.True(uimanager.helpPanel.activeSelf && uimanager.creditsPanel.activeSelf && uimanager.changeLog.activeSelf);

        uimanager.HelpPanelClose();
        uimanager.CreditsPanelClose();
        uimanager.ChangeLogClose();

        Assert.False(uimanager.helpPanel.activeSelf || uimanager.creditsPanel.activeSelf || uimanager.changeLog.activeSelf);
        Assert.False(uimanager.helpPanelOpenBool || uimanager.creditsPanelOpenBool || uimanager.changeLogOpenBool);
    }

    [Fact]
    public void EachExternalLinkOpensAPage()
    {
        Scene.Load();
        // Earlier OpenURL lines are counted so that only the ones logged by the six calls below
        // are kept.
        int before = Debug.history.Count(line => line.StartsWith("OpenURL: "));
        Homebase homebase = Engine.Get<Homebase>();
        homebase.Subreddit();
        homebase.DiscordLink();
        homebase.EULAOpen();
        homebase.PrivacyPolicyOpen();
        Engine.Get<UIManager>().ClickieZooLink();
        Engine.Get<UIManager>().TimWebsiteLink();

        string[] opened = Debug.history.Where(line => line.StartsWith("OpenURL: ")).Skip(before).ToArray();
        // Six distinct URLs show that every link opens its own page.
        Assert.Equal(6, opened.Distinct().Count());
    }

    [Fact]
    public void TheRatePromptFollowsTheFirstPanelCloseAfterTheSeventhPlanet()
    {
        Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        // The cash cheat comes first so each of the seven taps can unlock its planet.
        Engine.Get<UIManager>().CheatCashBil();
        for (int i = 0; i < 7; i++)
        {
            Scene.TapPlanet(i);
        }

        // This back press is the close after the seventh unlock. The prompt appears within 7.1
        // seconds.
        Scene.Back();
        Engine.Run(7.1f);
        Assert.True(homebase.ratePanel.activeSelf);
        homebase.RateGameYes();

        Assert.True(homebase.ratedGameBool);
        Assert.False(homebase.ratePanel.activeSelf);
        // Answering yes records the rating and clears the flag that would prompt on the next
        // close.
        Assert.False(Engine.Get<UIManager>().rateGameOnNextCloseBool);
    }

    [Fact]
    public void NoRatePromptBeforeTheSeventhPlanetAfterNoOrOnceRated()
    {
        Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        Engine.Get<UIManager>().CheatCashBil();
        for (int i = 0; i < 6; i++)
        {
            Scene.TapPlanet(i);
        }
        Scene.Back();
        Engine.Run(8f);
        // Six planets are one too few, so the same back press brings no prompt.
        Assert.False(homebase.ratePanel.activeSelf);

        // Declining, and separately an already rated game, both keep a started prompt from showing
        // within eight seconds.
        homebase.RateGamePanelFunctionStart();
        homebase.RateGameNo();
        Engine.Run(8f);
        Assert.False(homebase.ratePanel.activeSelf);

        homebase.ratedGameBool = true;
        homebase.RateGamePanelFunctionStart();
        Engine.Run(8f);
        Assert.False(homebase.ratePanel.activeSelf);
    }

    [Fact]
    public void TheStatsTabsShowTheCurrentGalaxyLegacyAndPastGalaxies()
    {
        Scene.Load();
        UIManager uimanager = Engine.Get<UIManager>();
        Scene.TapPlanet(0);
        // After one sale, the legacy tab shows 1 galaxy sold and the past-galaxies tab shows a
        // single tile.
        Engine.Get<Prestige>().SellGalaxyButtonFunction();

        uimanager.StatsPanelOpen();
        Assert.True(uimanager.statsCurrentGalaxyPanel.activeSelf);
        Assert.Equal("$199", uimanager.galaxyTotalValueText.text);
        uimanager.StatsSwitchToLegacy();
        Assert.Equal("1", uimanager.statsGalaxiesSold.text);
        Assert.Equal("120 Min", uimanager.statsMaxIdleTimeText.text);
        uimanager.StatsSwitchToPastGalaxies();
        Assert.True(uimanager.statsPastGalaxyTile[0].activeSelf);
        Assert.False(uimanager.statsPastGalaxyTile[1].activeSelf);
        uimanager.StatsPanelClose();

        Assert.False(uimanager.statsPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PastGalaxiesStayGreyedOutUntilAGalaxyIsSold()
    {
        Scene.Load();
        UIManager uimanager = Engine.Get<UIManager>();
        uimanager.StatsPanelOpen();
        // With no galaxy sold, the past-galaxies button stays disabled on both tabs and the next
        // challenge time reads "Not Available Yet".
        Assert.False(uimanager.statsPastGalaxiesButton.interactable);
        uimanager.StatsSwitchToLegacy();
        Assert.False(uimanager.statsPastGalaxiesButton.interactable);
        Assert.Equal("Not Available Yet", uimanager.statsNextChallengeTimeText.text);
    }

    [Fact]
    public void PinchAndZoomButtonsScaleTheMapBetweenItsLimits()
    {
        Scene.Load();
        PinchZoom zoom = Engine.Get<PinchZoom>();
        // One frame earlier, the fingers were 300 apart (position minus delta), and now they are
        // 250 apart. That pinch inward shrinks the map from 1 to 0.9.
        Input.SetTouches(new Touch { position = new Vector2(25, 0), deltaPosition = new Vector2(25, 0) },
            new Touch { position = new Vector2(275, 0), deltaPosition = new Vector2(-25, 0) });
        Engine.Frame(0.02f);
        // The touches are cleared so later frames see no pinch.
        Input.SetTouches();

        Assert.Equal(0.9f, zoom.spaceCanvas.localScale.x, 3);
        // Scrolling is off during the pinch and back on within 0.35 seconds.
        Assert.False(zoom.spaceScrollRect.enabled);
        Engine.Run(0.35f);
        Assert.True(zoom.spaceScrollRect.enabled);
        // Four zoom-outs from 0.9 end at 0.4, and four zoom-ins then end at 1.
        for (int i = 0; i < 4; i++)
        {
            zoom.EditorZoomOut();
        }
        Assert.Equal(0.4f, zoom.spaceCanvas.localScale.x, 3);
        for (int i = 0; i < 4; i++)
        {
            zoom.EditorZoomIn();
        }
        Assert.Equal(1f, zoom.spaceCanvas.localScale.x, 3);
    }

    [Fact]
    public void TheBackButtonClosesOnePanelPerPressInTheCodesOrder()
    {
        Scene.Load();
        UIManager uimanager = Engine.Get<UIManager>();
        uimanager.ResourcePanelOpen();
        uimanager.CreditsPanelOpen();
        uimanager.ManagerSlotPanelOpen();
        uimanager.ResetPanelOpen();
        uimanager.HelpPanelOpen();
        uimanager.ChangeLogOpen();
        Engine.Get<Tooltips>().tooltipObject.SetActive(true);

        // Back closes panels in this fixed order, not the order they were opened, one per press,
        // and the rest stay open.
        GameObject[] order = { uimanager.resourcePanel, uimanager.helpPanel, uimanager.changeLog, uimanager.resetPanel,
            uimanager.creditsPanel, uimanager.managerSlotsPanel };
        for (int i = 0; i < order.Length; i++)
        {
            Scene.Back();
            Assert.False(order[i].activeSelf);
            Assert.All(order.Skip(i + 1), panel => Assert.True(panel.activeSelf));
        }
        // The tooltip is gone by the end. Only when no panel is left does Back bring up the exit
        // screen.
        Assert.False(Engine.Get<Tooltips>().tooltipObject.activeSelf);
        Assert.False(uimanager.exitScreen.activeSelf);
        Scene.Back();
        Assert.True(uimanager.exitScreen.activeSelf);
    }

    [Fact]
    public void BackOnTheStoreOrDailyGiftPlaysWhatWasQueuedForTheClose()
    {
        Scene.Load();
        UIManager uimanager = Engine.Get<UIManager>();
        Homebase homebase = Engine.Get<Homebase>();
        uimanager.StorePanelOpen();
        // Back on the store runs the teleport queued for its close, which clears the ready flag.
        homebase.daughtershipTeleportInReadyBool = true;
        Scene.Back();
        Assert.False(homebase.daughtershipTeleportInReadyBool);

        // A starter-pack ad queued for the next close shows 2.1 seconds after Back closes the
        // daily gift.
        uimanager.starterPackAdActivateOnNextCloseBool = true;
        uimanager.DailyGiftPanelOpen();
        Scene.Back();
        Engine.Run(2.1f);

        Assert.False(uimanager.dailyGiftPanel.activeSelf);
        Assert.True(homebase.startPackAdvertisementObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BackWithNothingOpenOffersTheExitScreen()
    {
        Scene.Load();
        UIManager uimanager = Engine.Get<UIManager>();
        Scene.Back();
        Assert.True(uimanager.exitScreen.activeSelf);
        // After the exit screen is closed, Back opens it again, and ExitGame then asks the
        // application to quit.
        uimanager.ExitScreenClose();
        Assert.False(uimanager.exitScreen.activeSelf);

        Scene.Back();
        uimanager.ExitGame();

        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheDevPanelGrantsCurrenciesAndResources()
    {
        Scene.Load();
        UIManager uimanager = Engine.Get<UIManager>();
        Homebase homebase = Engine.Get<Homebase>();
        uimanager.DevPanelOpen();
        uimanager.CheatCash1000();
        uimanager.CheatCashMil();
        uimanager.CheatDarkMatter100();
        uimanager.CheatDarkMatter1000();
        uimanager.CheatPrestigePoints100();
        uimanager.CheatPrestigePoints10k();
        uimanager.CheatTokens10();
        uimanager.CheatAddAllResources();
        uimanager.DevPanelClose();

        // The totals are the sums on top of 199 cash: 199 + 1,000 + 1,000,000 = 1,001,199. Dark
        // matter is 100 + 1,000, and prestige is 100 + 10,000.
        Assert.Equal(1001199f, homebase.cash);
        Assert.Equal(1100f, homebase.darkMatter);
        Assert.Equal("1100", uimanager.darkMatterText.text);
        Assert.Equal(10100f, homebase.prestigeCurrency);
        Assert.Equal(10, Engine.Get<Beacon>().tokens);
        // Every resource count ends at exactly 100000.
        Assert.All(homebase.resourceCount, count => Assert.Equal(100000f, count));
        Assert.False(uimanager.devPanel.activeSelf);
    }

    [Fact]
    public void GameSpeedCheatsScaleMiningShipsAndSmelters()
    {
        Scene.Load();
        Planets planets = Engine.Get<Planets>();
        Scene.TapPlanet(0);
        float visible = planets.miningSpeedVisible[0];

        // At 8x the real mining speed and the smelting bonus are multiplied by 8, so a shown speed
        // of 2 mines at 16, while the shown speed stays 2. 1x restores both and clears the cheat
        // flag.
        planets.GameSpeed8x();
        Assert.Equal(8f * visible, planets.miningSpeed[0], 3);
        Assert.Equal(visible, planets.miningSpeedVisible[0], 3);
        Assert.Equal(8f, Engine.Get<Smelting>().smeltSpeedBonusTotal, 3);
        planets.GameSpeed1x();

        Assert.Equal(visible, planets.miningSpeed[0], 3);
        Assert.False(planets.gameSpeedCheatActiveBool);
        Assert.Equal(1f, Engine.Get<Smelting>().smeltSpeedBonusTotal, 3);
    }

    [Fact]
    public void TimeSkipsEndTheChallengeAndReadyTheNextChallengeAndGift()
    {
        Scene.Load();
        Challenge challenge = Engine.Get<Challenge>();
        DailyGift gift = Engine.Get<DailyGift>();
        // Two galaxies sold and a finish five days back are set up before StartChallenge.
        Engine.Get<Prestige>().galaxiesSold = 2;
        challenge.lastChallengeFinishedTime = DateTime.Now.AddDays(-5);
        challenge.StartChallenge();
        // One 24-hour skip ends the running challenge with its reward ready.
        challenge.MoveForward24Hours();
        Engine.Run(1f);
        Assert.True(challenge.challengeRewardReady);
        challenge.RewardCollect();
        challenge.StarPanelClose();
        // 48 hours after collecting, the next challenge button is still hidden; at 72 hours it
        // shows.
        challenge.MoveForward24Hours();
        challenge.MoveForward24Hours();
        Engine.Run(5f);
        Assert.False(challenge.challengeUpperButtonObject.activeSelf);
        challenge.MoveForward24Hours();
        Engine.Run(5f);
        Assert.True(challenge.challengeUpperButtonObject.activeSelf);

        // Task 5 is marked complete before the gift claim. A time skip after claiming makes the
        // next gift ready.
        Engine.Get<Tasks>().taskComplete[5] = true;
        Engine.Run(5f);
        gift.DailyGiftClaim();
        gift.DailyGiftTimeForward();
        Engine.Run(5f);
        Assert.True(gift.dailyGiftReadyBool);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StoppedTimersLetNoDeadlineAsteroidOrChallengeButtonThrough()
    {
        Scene.Load();
        Challenge challenge = Engine.Get<Challenge>();
        Asteroid asteroid = Engine.Get<Asteroid>();
        // With both timers stopped, ten seconds pass with no challenge button and no asteroid,
        // even with two planets, two galaxies sold and a finish four days back.
        asteroid.AsteroidSpawnRoutineStopper();
        challenge.ChallengeCheckerStop();
        Engine.Get<Homebase>().planetsUnlocked = 2;
        Engine.Get<Prestige>().galaxiesSold = 2;
        challenge.lastChallengeFinishedTime = DateTime.Now.AddDays(-4);
        Engine.Run(10f);

        Assert.False(challenge.challengeUpperButtonObject.activeSelf);
        Assert.DoesNotContain(asteroid.asteroidObject, a => a.activeSelf);
        // Restarting them brings an asteroid and the button within nine seconds.
        asteroid.AsteroidSpawnRoutineStarter();
        challenge.ActivateChallengeButton();
        Engine.Run(9f);
        Assert.Contains(asteroid.asteroidObject, a => a.activeSelf);
        Assert.True(challenge.challengeUpperButtonObject.activeSelf);

        challenge.StartChallenge();
        // With the challenge's own checker stopped, an end time already past does not end the
        // challenge.
        challenge.ChallengeFunctionStop();
        challenge.challengeEndTime = DateTime.Now.AddSeconds(-1);
        Engine.Run(2f);
        Assert.True(challenge.challengeActiveBool);
    }
}
