/*
 * Tests of selling the galaxy for credits, building and upgrading rooms with those credits, and
 * the daily challenge from offer to reward. Small static helpers drive the UI in the order the
 * buttons need: sell the galaxy, build a room on a tile, and bring a challenge to the offered or
 * started state. Each test calls Scene.Load itself, directly or through a helper, and then reads
 * the engine's Homebase, Prestige, UIManager and Challenge instances. Challenge timing is tested
 * by moving its stored dates instead of waiting, and the last test reloads the scene from the
 * persistent data folder.
 */
using System;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test begins with its own Scene.Load, so no state is carried over between tests.
/// </summary>
public class PrestigeTests
{

    // The galaxy is worth value in cash; the sell panel is opened from the bottom bar and the sale confirmed.
    static void SellGalaxy(float value)
    {
        Engine.Get<Homebase>().cash = value;
        UIManager uiManager = Engine.Get<UIManager>();
        // The reward panel is opened before the prestige panel, then the confirm step comes before
        // the sale. A galaxy worth 1e9 pays 55 credits.
        uiManager.PrestigeRewardPanelOpen();
        uiManager.PrestigePanelOpen();
        Prestige prestige = Engine.Get<Prestige>();
        prestige.PrestigePanelConfirmOpen();
        prestige.SellGalaxyButtonFunction();
    }

    /// <summary>
    /// Runs the four room-building steps in order: open the construction panel, pick the offered
    /// tile, select its room, then build it with NewReward.
    /// </summary>
    static void BuildRoomOnTile(int tile)
    {
        Prestige prestige = Engine.Get<Prestige>();
        prestige.PrestigeConstructRoomPanelOpen();
        IntSelect.PrestigeRewardSelect(tile);
        prestige.PrestigeConstructRoomPanelSelectRoom();
        prestige.NewReward();
    }

    // A new game whose first galaxy (1 Bil, 55 credits) was sold; the second is worth 20 Mil,
    // which brings the challenge button up.
    static Challenge ChallengeOffered()
    {
        Scene.Load();
        SellGalaxy(1e9f);
        Engine.Get<Homebase>().cash = 2e7f;
        // Ten seconds of frames pass before the challenge button is read.
        Engine.Run(10f);
        return Engine.Get<Challenge>();
    }

    static Challenge ChallengeStarted()
    {
        // Runs the challenge start in order: open the start panel, confirm in the are-you-sure
        // panel, then start.
        Challenge challenge = ChallengeOffered();
        challenge.ChallengeButtonTap();
        challenge.ChallengeStartAreYouSureOpen();
        challenge.StartChallenge();
        return challenge;
    }


    [Fact]
    public void SellingTheGalaxyPaysItsCreditsAndBringsTheShipsBackIn()
    {
        Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        Prestige prestige = Engine.Get<Prestige>();
        UIManager uiManager = Engine.Get<UIManager>();

        SellGalaxy(1e9f);

        Assert.Equal("55", prestige.prestigePanelConfirmCreditsText.text);
        Assert.Equal(55, homebase.prestigeCurrency);
        Assert.Equal("55", uiManager.prestigeCurrencyText.text);
        Assert.Equal(1, prestige.galaxiesSold);
        // The stored galaxy value is close to the 1e9 cash given.
        Assert.InRange(prestige.previousGalaxyValue[0], 1e9f, 1.01e9f);
        Assert.False(uiManager.prestigePanel.activeSelf);
        Assert.True(uiManager.prestigeRewardNewRoomArrow.activeSelf);
        // Right after the sale the mothership is hidden, and it shows again after about two
        // seconds of frames.
        Assert.False(homebase.motherShipObject.activeSelf);
        Engine.Run(2.1f);
        Assert.True(homebase.motherShipObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SellingNeedsTenMillionAndTheDoubleSaleAHundredDarkMatter()
    {
        Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        UIManager uiManager = Engine.Get<UIManager>();
        uiManager.PrestigeRewardPanelOpen();
        uiManager.PrestigePanelOpen();
        // With the starting cash, the sell button is disabled and the requirement text is shown.
        Assert.False(uiManager.prestigePanelSellGalaxyButton.interactable);
        Assert.True(uiManager.prestigePanelRequireTextObject.activeSelf);

        // At 1e7 cash and after two seconds of frames, the single sale becomes available. The
        // double sale stays off until dark matter reaches 100.
        homebase.cash = 1e7f;
        Engine.Run(2f);
        Assert.True(uiManager.prestigePanelSellGalaxyButton.interactable);
        Assert.False(uiManager.prestigePanelDoubleSellGalaxyButton.interactable);

        homebase.darkMatter = 100;
        Engine.Run(2f);
        Assert.True(uiManager.prestigePanelDoubleSellGalaxyButton.interactable);
    }

    [Fact]
    public void ADoubleSalePaysTwiceForAHundredDarkMatterAndEachSaleIsKept()
    {
        Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        Prestige prestige = Engine.Get<Prestige>();
        UIManager uiManager = Engine.Get<UIManager>();
        SellGalaxy(1e9f);
        homebase.cash = 2e7f;
        homebase.darkMatter = 150;

        uiManager.PrestigePanelOpen();
        // Credits for the current galaxy are read once the panel is open, so the expected double
        // payout can be computed.
        int credits = prestige.prestigePointsGalaxyCurrent;
        prestige.PrestigePanelConfirmDblOpen();
        prestige.SellGalaxyButtonFunction();

        Assert.Equal((credits * 2).ToString(), prestige.prestigePanelConfirmCreditsText.text);
        Assert.Equal(55 + credits * 2, homebase.prestigeCurrency);
        // The double sale takes 100 of the 150 dark matter, leaving 50, and the confirm-double
        // flag is cleared afterwards.
        Assert.Equal(50f, homebase.darkMatter);
        Assert.Equal("50", uiManager.darkMatterText.text);
        Assert.False(prestige.prestigeConfirmDblBool);
        Assert.Equal(2, prestige.galaxiesSold);
        Assert.InRange(prestige.previousGalaxyValue[1], 2e7f, 2.01e7f);
        // Both sales are kept in the list, and the total of about 1e9 + 2e7 = 1.02e9 falls in this
        // range.
        Assert.InRange(prestige.allGalaxiesValue, 1.02e9, 1.03e9);
    }

    [Fact]
    public void BuildingTheFirstRoomSpendsCreditsAndRaisesTheMineRate()
    {
        Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        Prestige prestige = Engine.Get<Prestige>();
        UIManager uiManager = Engine.Get<UIManager>();
        Scene.TapPlanet(0);
        // The mining speed is read before any room exists, as the base for the 1.25 factor.
        float mine = Engine.Get<Planets>().miningSpeed[0];
        homebase.prestigeCurrency = 10;
        uiManager.PrestigeRewardPanelOpen();

        prestige.PrestigeConstructRoomPanelOpen();
        Assert.Equal("ENGINEERING", prestige.prestigeConstructRoomNameText[0].text);
        Assert.Equal("FORGE", prestige.prestigeConstructRoomNameText[1].text);
        // The first room costs 3, so 10 credits become 7 after building, and the next room is
        // shown at 6.
        Assert.Equal("3", prestige.prestigeConstructRoomCostText.text);
        IntSelect.PrestigeRewardSelect(0);
        prestige.PrestigeConstructRoomPanelSelectRoom();
        Assert.True(prestige.prestigeConstructRoomButton.interactable);
        prestige.NewReward();

        Assert.Equal(7, homebase.prestigeCurrency);
        Assert.True(prestige.prestigeRewardUnlockedBool[0]);
        Assert.Equal(1, prestige.roomsBuilt);
        Assert.Equal(mine * 1.25f, Engine.Get<Planets>().miningSpeed[0], 4);
        Assert.False(prestige.prestigeConstructRoomPanel.activeSelf);
        Assert.True(uiManager.prestigeRewardTile[0].activeSelf);
        Assert.Equal("Lv 1", uiManager.prestigeRewardLevelText[0].text);
        Assert.Equal("6", uiManager.prestigeRewardNewRewardButtonText.text);
    }

    [Fact]
    public void ARoomNeedsEnoughCreditsAndABuiltRoomIsNotOfferedAgain()
    {
        Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        Prestige prestige = Engine.Get<Prestige>();
        Engine.Get<UIManager>().PrestigeRewardPanelOpen();
        prestige.PrestigeConstructRoomPanelOpen();
        // Tile 1 costs more than the starting credits, so it is outlined, the not-enough-credits
        // text is shown and the build button stays off.
        IntSelect.PrestigeRewardSelect(1);
        prestige.PrestigeConstructRoomPanelSelectRoom();
        Assert.True(prestige.notEnoughCreditsTextObject.activeSelf);
        Assert.True(prestige.prestigeConstructRoomOutline[1].activeSelf);
        Assert.False(prestige.prestigeConstructRoomButton.interactable);
        prestige.PrestigeConstructRoomPanelClose();

        // 9 credits pay the first room's cost of 3, leaving 6.
        homebase.prestigeCurrency = 9;
        BuildRoomOnTile(1);
        prestige.PrestigeConstructRoomPanelOpen();

        // Building from tile 1 unlocks reward 3, so tile and reward numbers differ. FORGE is no
        // longer offered, and the tile now shows AERONAUTICAL at the next cost of 6.
        Assert.True(prestige.prestigeRewardUnlockedBool[3]);
        Assert.Equal(6, homebase.prestigeCurrency);
        Assert.Equal("ENGINEERING", prestige.prestigeConstructRoomNameText[0].text);
        Assert.Equal("AERONAUTICAL", prestige.prestigeConstructRoomNameText[1].text);
        Assert.Equal("6", prestige.prestigeConstructRoomCostText.text);
        Assert.False(prestige.notEnoughCreditsTextObject.activeSelf);
    }

    [Fact]
    public void UpgradingARoomRaisesItsBenefitAndTheDetailShowsIt()
    {
        Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        Prestige prestige = Engine.Get<Prestige>();
        UIManager uiManager = Engine.Get<UIManager>();
        Scene.TapPlanet(0);
        homebase.prestigeCurrency = 20;
        uiManager.PrestigeRewardPanelOpen();
        BuildRoomOnTile(0);
        // Read after the room is built, so this value already includes the Lv 1 factor of 1.25.
        float mine = Engine.Get<Planets>().miningSpeed[0];

        IntSelect.PrestigeRewardSelect(0);
        // Level 2 costs 5: credits go from 17 to 12, and the next level costs 8.
        prestige.RewardUpgrade();
        prestige.RoomDetailPanelOpen();

        Assert.Equal(12, homebase.prestigeCurrency);
        Assert.Equal(2, prestige.prestigeRewardLevel[0]);
        // The factor goes from 1.25 to 1.40, that is +0.15 per level. Dividing out the old factor
        // gives the expected new speed.
        Assert.Equal(mine * 1.40f / 1.25f, Engine.Get<Planets>().miningSpeed[0], 4);
        Assert.Equal("Lv 2", uiManager.prestigeRewardLevelText[0].text);
        Assert.Equal("8", uiManager.prestigeRewardUpgradeCostText[0].text);
        Assert.Equal("ENGINEERING", prestige.roomDetailName.text);
        Assert.Equal("2", prestige.roomDetailLevel.text);
        Assert.Equal("40", prestige.roomDetailMaxLevel.text);
        Assert.Equal("+.15", prestige.roomDetailBenefitPerUpgrade.text);
        Assert.Equal("Mine rate x1.40", prestige.roomDetailBenefit.text);
        // Back closes the room detail and leaves the reward panel open.
        Scene.Back();
        Assert.False(prestige.roomDetailPanel.activeSelf);
        Assert.True(uiManager.prestigeRewardPanel.activeSelf);
    }

    [Fact]
    public void TheUpgradeButtonIsOffWithTooFewCreditsAndAtTheMaxLevel()
    {
        Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        Prestige prestige = Engine.Get<Prestige>();
        UIManager uiManager = Engine.Get<UIManager>();
        homebase.prestigeCurrency = 10;
        uiManager.PrestigeRewardPanelOpen();
        BuildRoomOnTile(0);
        IntSelect.PrestigeRewardSelect(0);
        Assert.True(uiManager.prestigeRewardUpgradeButton[0].interactable);

        // 7 credits minus 5 leaves 2, which is below the next cost of 8, so the button turns off.
        prestige.RewardUpgrade();
        Assert.Equal(2, homebase.prestigeCurrency);
        Assert.False(uiManager.prestigeRewardUpgradeButton[0].interactable);

        homebase.prestigeCurrency = 1000000;
        // Upgrades to the level cap of 40, also shown in the room detail test. At the cap, the
        // cost reads "Max" and the button stays off.
        while (prestige.prestigeRewardLevel[0] < 40)
        {
            prestige.RewardUpgrade();
        }
        Assert.Equal("Max", uiManager.prestigeRewardUpgradeCostText[0].text);
        Assert.False(uiManager.prestigeRewardUpgradeButton[0].interactable);
    }

    [Fact]
    public void StartingAChallengeSellsTheGalaxyAndGivesADay()
    {
        Challenge challenge = ChallengeOffered();
        Homebase homebase = Engine.Get<Homebase>();
        Assert.True(challenge.challengeUpperButtonObject.activeSelf);

        challenge.ChallengeButtonTap();
        Assert.True(challenge.challengeStartPanel.activeSelf);
        challenge.ChallengeStartAreYouSureOpen();
        Assert.Equal("$ 20M", challenge.galaxyValueForSellGalaxyText.text);
        // The credits offered for the sale are read from the panel text before the start.
        int credits = int.Parse(challenge.totalDarkMatterRewardText.text);
        challenge.StartChallenge();

        Assert.True(challenge.challengeActiveBool);
        // The challenge lasts 24 hours from its start, so the timer shows just under 24:00:00.
        Assert.InRange((challenge.challengeEndTime - DateTime.Now).TotalHours, 23.99, 24);
        // Starting the challenge sells the 20M galaxy as the second sale and pays its credits on
        // top of the first 55.
        Assert.Equal(2, Engine.Get<Prestige>().galaxiesSold);
        Assert.Equal(55 + credits, homebase.prestigeCurrency);
        Assert.False(challenge.challengeStartPanel.activeSelf);
        Assert.True(challenge.challengeProgressPanel.activeSelf);
        Assert.StartsWith("23:59:5", challenge.progressTimeRemainingText.text);
        Assert.True(challenge.endChallengeEarlyButtonObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DoubleCreditsNeedAHundredDarkMatterAndBackCancelsThem()
    {
        Challenge challenge = ChallengeOffered();
        Homebase homebase = Engine.Get<Homebase>();
        challenge.ChallengeButtonTap();
        // Double credits are off with no dark matter and on at 100.
        Assert.False(challenge.challengeDoubleCreditsButton.interactable);
        challenge.ChallengeStartPanelClose();

        homebase.darkMatter = 100;
        challenge.ChallengeButtonTap();
        Assert.True(challenge.challengeDoubleCreditsButton.interactable);
        challenge.ChallengeStartAreYouSureOpen();
        challenge.DoubleCreditsPanelOpen();
        // Back closes the double-credits panel, returns to the are-you-sure panel and leaves
        // double credits off.
        Scene.Back();
        Assert.False(challenge.doubleCreditsPanel.activeSelf);
        Assert.True(challenge.challengeStartAreYouSurePanel.activeSelf);
        Assert.False(challenge.doubleCreditsBool);

        int credits = Engine.Get<Prestige>().prestigePointsGalaxyCurrent;
        challenge.DoubleCreditsPanelOpen();
        challenge.StartChallenge();
        // Starting with double credits pays twice the current credits and uses all 100 dark
        // matter. The flag is then cleared.
        Assert.Equal(55 + credits * 2, homebase.prestigeCurrency);
        Assert.Equal(0f, homebase.darkMatter);
        Assert.False(challenge.doubleCreditsBool);
    }

    [Fact]
    public void TheGalaxyCannotBeSoldWhileAChallengeRuns()
    {
        ChallengeStarted();
        UIManager uiManager = Engine.Get<UIManager>();
        Engine.Get<Homebase>().cash = 1e9f;

        uiManager.PrestigeRewardPanelOpen();
        uiManager.PrestigePanelOpen();

        // During a challenge the sell button stays off even with enough cash, and the
        // challenge-active text is shown.
        Assert.False(uiManager.prestigePanelSellGalaxyButton.interactable);
        Assert.True(uiManager.prestigeChallengeCurrentlyActiveTextObject.activeSelf);
    }

    [Fact]
    public void EndingAChallengeEarlyFreezesItsTierAndCollectingPaysStars()
    {
        Challenge challenge = ChallengeStarted();
        Homebase homebase = Engine.Get<Homebase>();
        // The tier is set by the cash held when the challenge ends: 1e9 gives tier 4.
        homebase.cash = 1e9f;
        challenge.ChallengeProgressPanelClose();
        challenge.ChallengeButtonTap();
        challenge.ChallengeEndEarlyAreYouSurePanelOpen();
        challenge.ChallengeEnd();
        Assert.True(challenge.challengeRewardClaimButtonObject.activeSelf);
        Assert.False(challenge.endChallengeEarlyButtonObject.activeSelf);
        // Raising the cash after the end does not change the shown tier of 4.
        homebase.cash = 1e12f;
        Engine.Run(1.1f);
        Assert.Equal("4", challenge.currentTierBadges.text);

        challenge.RewardCollect();
        Engine.Run(2f);

        // Collecting tier 4 pays 20 dark matter and four stars spread over the resources.
        Assert.Equal(20f, homebase.darkMatter);
        Assert.Equal(4, challenge.resourceBadges.Sum());
        Assert.Equal(1, challenge.challengesCompleted);
        Assert.Equal(4, challenge.bestChallengeTier);
        Assert.False(challenge.challengeUpperButtonObject.activeSelf);
        Assert.True(challenge.starPanel.activeSelf);
        Assert.True(challenge.starPanelTile[0].activeSelf);
        foreach (int k in new[] { 0, 30, 70 })
        {
            // Each star adds 20% to a resource's base value. For example, one star on a base value
            // of 10 gives 12.
            Assert.Equal(homebase.resourceBaseValue[k] * (1 + 0.2f * challenge.resourceBadges[k]), homebase.resourceActualValue[k], 3);
        }
        challenge.StarPanelClose();
        Assert.False(challenge.starPanel.activeSelf);
    }

    [Fact]
    public void AChallengeEndedUnderAMillionPaysNoStars()
    {
        // The challenge ends with the cash left after the galaxy sale at its start, so no tier is
        // reached and no stars are paid.
        Challenge challenge = ChallengeStarted();

        challenge.ChallengeEndEarlyAreYouSurePanelOpen();
        challenge.ChallengeEnd();
        challenge.RewardCollect();
        Engine.Run(1f);

        Assert.Equal(0f, Engine.Get<Homebase>().darkMatter);
        Assert.Equal(0, challenge.resourceBadges.Sum());
        Assert.True(challenge.starPanelNoResourceStarsTextObject.activeSelf);
        Assert.False(challenge.starPanelTile[0].activeSelf);
        Assert.Equal(1, challenge.challengesCompleted);
    }

    [Fact]
    public void AChallengeEndsAtItsDeadlineAndIsOfferedAgainThreeDaysAfterCollecting()
    {
        Challenge challenge = ChallengeStarted();
        challenge.ChallengeProgressPanelClose();
        Engine.Get<Homebase>().cash = 5e6f;
        // The deadline is set in the past, so the next frames end the challenge by themselves.
        challenge.challengeEndTime = DateTime.Now.AddSeconds(-1);

        Engine.Run(1.1f);
        Assert.False(challenge.challengeActiveBool);
        Assert.True(challenge.challengeRewardReady);
        // 5e6 in cash at the deadline gives tier 1.
        Assert.Equal(1, challenge.currentChallengeTier);
        Engine.Run(5f);
        Assert.True(challenge.challengeButtonDot.activeSelf);

        challenge.ChallengeButtonTap();
        challenge.RewardCollect();
        Engine.Run(5f);
        Assert.False(challenge.challengeUpperButtonObject.activeSelf);
        // After collecting, the next challenge is available 72 hours later.
        Assert.InRange((challenge.nextChallengeAvailableTime - DateTime.Now).TotalHours, 71.9, 72);

        // Moving the last finish 72 hours back makes the challenge button show again and open the
        // start panel.
        challenge.lastChallengeFinishedTime = DateTime.Now.AddHours(-72);
        Engine.Run(5f);
        Assert.True(challenge.challengeUpperButtonObject.activeSelf);
        challenge.ChallengeButtonTap();
        Assert.True(challenge.challengeStartPanel.activeSelf);
    }

    [Fact]
    public void ADeadlinePassedWhileTheGameWasClosedEndsTheChallengeOnTheNextStart()
    {
        Challenge challenge = ChallengeStarted();
        // The save folder is taken from the PERSISTENT_DATA_PATH environment variable and passed
        // to Scene.Load after Quit.
        string folder = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        challenge.challengeEndTime = DateTime.Now.AddMinutes(-1);
        Engine.Quit();

        Scene.Load(folder);

        // The reloaded challenge is already ended with its reward ready, and the button is up to
        // collect it.
        challenge = Engine.Get<Challenge>();
        Assert.False(challenge.challengeActiveBool);
        Assert.True(challenge.challengeRewardReady);
        Assert.True(challenge.challengeUpperButtonObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
