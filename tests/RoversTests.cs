/*
 * Runs the rover scan feature in the live scene, pressing the same buttons a player would and then
 * checking the rover fields and panel texts. Every test first calls RoverUnlocked, which loads a
 * new scene, unlocks project 12, opens rover 0's panel and refills the two static fields. The
 * first test takes one scan from mission select to a single claim. The second checks that a busy
 * rover and the third mission slot turn down a selection. The third checks how building and
 * upgrading room 8 scale the mission times.
 */
using System;
using EngineHost;
using Xunit;

public class RoversTests
{
    /// <summary>
    /// Reassigned by RoverUnlocked at the start of each test. Sharing these statics is possible
    /// only because the assembly turns off parallel test runs.
    /// </summary>
    static Rovers rovers;
    static UIManager uimanager;

    // A new game that has researched project 12, with rover 0's panel open.
    static void RoverUnlocked()
    {
        Scene.Load();
        rovers = Engine.Get<Rovers>();
        uimanager = Engine.Get<UIManager>();
        // ProjectUnlock takes no argument, so the project chosen here is the one it unlocks.
        IntSelect.ProjectSelect(12);
        Engine.Get<Projects>().ProjectUnlock();
        IntSelect.RoverSelect(0);
        uimanager.RoverPanelOpen();
    }

    [Fact]
    public void ScanFinishesAfterItsMissionTimeAndItsClaimGivesTheWonRewardsOnce()
    {
        RoverUnlocked();
        Homebase homebase = Engine.Get<Homebase>();
        Boosts boosts = Engine.Get<Boosts>();
        Managers managers = Engine.Get<Managers>();
        // Reads one free rover out of one before any scan. It drops to 0/1 while the rover scans
        // and goes back to 1/1 after the claim.
        Assert.Equal("1/1", rovers.roverTopRightText.text);

        rovers.RoverScanButtonPress();
        Assert.True(rovers.roverMissionSelectPanelOpenBool);
        // Mission 0's time and name are read before it is chosen, so they can be compared with the
        // values the rover copies into its own fields.
        float seconds = rovers.roverMissionTimeRequired[0];
        string planet = rovers.roverMissionName[0];
        rovers.RoverMissionSelect0();
        Engine.Run(2);
        Assert.True(rovers.roverScanningBool[0]);
        Assert.Equal(seconds, rovers.roverTimeRequired[0]);
        Assert.Equal("SCANNING " + planet, rovers.roverStatusText[0].text);
        Assert.Equal("0/1", rovers.roverTopRightText.text);

        // The mission's time has passed.
        rovers.roverScanEndDate[0] = DateTime.Now.AddSeconds(-1);
        // The end date was moved one second into the past, so this short run finds the scan
        // overdue instead of waiting the whole mission time.
        Engine.Run(1);
        Assert.True(rovers.roverRewardReady[0]);
        Assert.Equal("Scan Complete", rovers.roverTimeRemainingText[0].text);

        // The reward is now ready, so a second press on the same rover leads to the claim button
        // rather than the mission list.
        rovers.RoverScanButtonPress();
        Engine.Run(10);
        Assert.True(rovers.roverRewardClaimButton.interactable);
        // Records the three balances a reward can go to: dark matter, the sum of the four free
        // boost counters, and free managers in slot 0.
        int darkMatter = homebase.darkMatter, boostsFree = boosts.freeBoostsRemaining[0] + boosts.freeBoostsRemaining[1]
            + boosts.freeBoostsRemaining[2] + boosts.freeBoostsRemaining[3], managersFree = managers.freeManagers[0];
        // A difficulty above 1 has three reward rows, otherwise two. For example, difficulty 2
        // checks rows 0 to 2 and difficulty 1 checks rows 0 and 1.
        for (int j = 0; j < (rovers.roverDifficulty[0] > 1 ? 3 : 2); j++)
        {
            // A row is won exactly when its rolled percent is at most its chance. A roll of 40
            // against a chance of 40 wins, and 41 loses.
            Assert.Equal(rovers.roverRewardWinPercent[0, j] <= rovers.roverRewardChance[0, j], rovers.roverRewardWinBool[0, j]);
            if (rovers.roverRewardWinBool[0, j])
            {
                int kind = rovers.roverBonusInt[0, j], amount = rovers.roverRewardAmount[0, j];
                // Kind 0 pays dark matter, kinds up to 4 pay free boosts, and any higher kind pays
                // free managers.
                if (kind == 0) darkMatter += amount; else if (kind <= 4) boostsFree += amount; else managersFree += amount;
            }
        }

        // Claiming twice must pay only once. The sums below count each won reward a single time
        // and one completed mission.
        rovers.RoverRewardClaim();
        rovers.RoverRewardClaim();
        Assert.Equal(darkMatter, homebase.darkMatter);
        Assert.Equal(boostsFree, boosts.freeBoostsRemaining[0] + boosts.freeBoostsRemaining[1] + boosts.freeBoostsRemaining[2] + boosts.freeBoostsRemaining[3]);
        Assert.Equal(managersFree, managers.freeManagers[0]);
        Assert.Equal(1, rovers.roverMissionsCompleted);
        Assert.False(rovers.roverRewardReady[0]);
        Assert.Equal("Start Scan", rovers.startScanButtonText[0].text);
        Assert.Equal("1/1", rovers.roverTopRightText.text);
    }

    [Fact]
    public void ScanningRoverCannotStartAnotherScanNorTakeTheCoveredThirdMission()
    {
        RoverUnlocked();
        rovers.RoverScanButtonPress();
        // Choosing the third mission as soon as the list opens leaves the rover idle.
        rovers.RoverMissionSelect2();
        Assert.False(rovers.roverScanningBool[0]);

        rovers.RoverMissionSelect0();
        DateTime end = rovers.roverScanEndDate[0];
        string name = rovers.roverName[0];
        // While rover 0 scans, pressing scan does not reopen the list. A later select call leaves
        // its end date and name unchanged.
        rovers.RoverScanButtonPress();
        Assert.False(rovers.roverMissionSelectPanelOpenBool);
        rovers.RoverMissionSelect1();
        Assert.Equal(end, rovers.roverScanEndDate[0]);
        Assert.Equal(name, rovers.roverName[0]);

        // Closed, the panel's texts are no longer refreshed.
        uimanager.RoverPanelClose();
        // The text is blanked first, so the assert can show that the two seconds of running wrote
        // nothing to it.
        rovers.roverTimeRemainingText[0].text = "";
        Engine.Run(2);
        Assert.Equal("", rovers.roverTimeRemainingText[0].text);
    }

    [Fact]
    public void Room8ShortensMissionTimesWhenBuiltAndUpgraded()
    {
        RoverUnlocked();
        Prestige prestige = Engine.Get<Prestige>();
        // Cloned so the baseline times are not affected by later changes to the array's elements.
        float[] before = (float[])rovers.roverMissionTimeRequired.Clone();
        // The seven rooms built before room 8 (construction ranks 0 to 6), and credits to spare.
        foreach (int room in new[] { 0, 3, 1, 5, 2, 4, 6 })
        {
            prestige.prestigeRewardUnlockedBool[room] = true;
            prestige.prestigeRewardLevel[room] = 1;
        }
        // The count is set to match the seven flags before RoomsBuiltCalc, so the construction
        // panel offers room 8 first, as the assert below checks.
        prestige.prestigeRewardsUnlocked = 7;
        prestige.RoomsBuiltCalc();
        Engine.Get<Homebase>().prestigeCurrency = 1000;

        prestige.PrestigeConstructRoomPanelOpen();
        Assert.Equal(8, prestige.prestigeConstructRoomInt[0]);
        IntSelect.PrestigeRewardSelect(0);
        prestige.PrestigeConstructRoomPanelSelectRoom();
        // Building room 8 cuts every mission time by ten percent, so 100 seconds becomes 90.
        prestige.NewReward();
        for (int i = 0; i < 3; i++)
        {
            // The precision argument rounds both values to one decimal place before comparing
            // them.
            Assert.Equal(before[i] * 0.9f, rovers.roverMissionTimeRequired[i], 1);
        }

        IntSelect.PrestigeRewardSelect(8);
        // The upgrade raises the cut to fourteen percent, measured from the original times, so 100
        // seconds becomes 86.
        prestige.RewardUpgrade();
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(before[i] * 0.86f, rovers.roverMissionTimeRequired[i], 1);
        }
    }
}
