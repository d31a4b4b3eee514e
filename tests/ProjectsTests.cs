/*
 * Drives the game's research, task, achievement and project-badge logic from a fresh scene and
 * checks the resulting state and UI. Each test starts through NewGame, often adds the resource
 * cheat, then acts through the same panels and handlers a player would use. Research and ClaimTask
 * assert that the relevant button is interactable before calling the handler, so a test also fails
 * when the UI would not have allowed the step. Engine.Run advances simulated time so that periodic
 * checks of tasks, achievements and the badge get a chance to run.
 */
using System.Linq;
using EngineHost;
using Xunit;

/// <summary>Research, tasks, achievements and the project badge.</summary>
public class ProjectsTests
{
    // A started new game with the first planets bought through their tiles.
    static UIManager NewGame(int planetCount)
    {
        // Scene.Load starts a new game, so no state carries over from an earlier test.
        Scene.Load();
        Engine.Get<Homebase>().GDPRAccept();
        UIManager ui = Engine.Get<UIManager>();
        // The cheat cash pays for the planet taps in the loop below.
        ui.CheatCash1000();
        for (int p = 0; p < planetCount; p++)
        {
            Scene.TapPlanet(p);
            // The planet panel is closed after each tap, so the next tap and the caller start with
            // it shut.
            ui.PlanetPanelClose();
        }
        return ui;
    }

    // The project tile, then the detail panel's Research button, which must be on.
    static void Research(int project)
    {
        IntSelect.ProjectSelect(project);
        Engine.Get<UIManager>().ProjectDetailPanelOpen();
        // A failure here means the project is unaffordable or not yet available, so the test stops
        // at the blocked step rather than at a later state mismatch.
        Assert.True(Engine.Get<UIManager>().projectDetailUnlockButton.interactable);
        Engine.Get<Projects>().ProjectUnlock();
    }

    // A slot of the task panel: open, claim, close.
    static void ClaimTask(int slot)
    {
        Tasks tasks = Engine.Get<Tasks>();
        tasks.TaskPanelOpen();
        // The claim button must be on, so this helper can only claim a completed task.
        Assert.True(tasks.taskButton[slot].interactable);
        IntSelect.TaskRewardSelect(slot);
        tasks.ClaimReward();
        tasks.TaskPanelClose();
    }

    /// <summary>
    /// Project 15 is researched first because project 1 shows "Not Available" until it is, as a
    /// later test checks.
    /// </summary>
    [Fact]
    public void ResearchingTelescope1SpendsItsCostAndRevealsThreePlanets()
    {
        UIManager ui = NewGame(1);
        ui.CheatAddAllResources();
        ui.ProjectPanelOpen();
        Research(15);
        Research(1);

        Projects projects = Engine.Get<Projects>();
        Homebase homebase = Engine.Get<Homebase>();
        Assert.True(projects.projectUnlockedBool[1]);
        // The expectation assumes the cheat sets each resource to 100000 and that the two projects
        // together take 1550 of resource 1 and 5 of resource 30.
        Assert.Equal(100000f - 50 - 1500, homebase.resourceCount[1]);
        Assert.Equal(100000f - 5, homebase.resourceCount[30]);
        // Researching project 1 makes planets 4 to 6 visible, and planet 4's price text reads "$
        // 5K".
        Assert.True(ui.planetObject[4].activeSelf && ui.planetObject[5].activeSelf && ui.planetObject[6].activeSelf);
        Assert.Equal("$ 5K", ui.planetPriceText[4].text);
        Assert.True(projects.projectAvailableBool[0] && projects.projectAvailableBool[4] && projects.projectAvailableBool[49]);
        Assert.False(ui.projectDetailPanel.activeSelf);
        // highestProjectUnlocked holds the largest index researched, not the latest one: after 15
        // then 1 it is still 15.
        Assert.Equal(15, projects.highestProjectUnlocked);
        Assert.True(homebase.projectsUnlockedValueTotalThisGalaxy > 0);
    }

    [Fact]
    public void TasksStartWithTheSecondPlanetAndTrackProgress()
    {
        NewGame(2);
        Tasks tasks = Engine.Get<Tasks>();
        // The task icon is hidden right after the second planet is bought, and a 3.1-second run
        // gives the periodic task check time to show it and ready task 0.
        Assert.False(tasks.topRightTaskIconObject.activeSelf);

        Engine.Run(3.1f);
        Assert.True(tasks.topRightTaskIconObject.activeSelf);
        Assert.True(tasks.taskReady[0]);
        // 50 gathered of resource 1 meets task 0's target, which appears as "50 / 50" in the next
        // test; the following 3-second run lets the check mark the task complete.
        Engine.Get<Homebase>().resourceGatheredTotal[1] = 50;
        Engine.Run(3f);

        Assert.True(tasks.taskComplete[0]);
        // Progress is a fraction, so 1 means the full target, and the icon dot counts the one
        // completed task.
        Assert.Equal(1f, tasks.taskCurrentProgressPercent[0]);
        Assert.True(tasks.topRightTaskIconDotObject.activeSelf);
        Assert.Equal("1", tasks.topRightTaskIconDotText.text);
    }

    [Fact]
    public void ClaimingATaskPaysItsRewardAndShowsTheNextTask()
    {
        NewGame(2);
        Engine.Run(3.1f);
        Engine.Get<Homebase>().resourceGatheredTotal[1] = 50;
        // Cash is read after setup, so the assertion isolates the task's reward of 100.
        float cash = Engine.Get<Homebase>().cash;
        Tasks tasks = Engine.Get<Tasks>();

        tasks.TaskPanelOpen();
        Assert.Equal("50 / 50", tasks.taskSliderText[0].text);
        IntSelect.TaskRewardSelect(0);
        // ClaimReward acts on the slot chosen through IntSelect.TaskRewardSelect, so the selection
        // must come first.
        tasks.ClaimReward();

        Assert.Equal(cash + 100, Engine.Get<Homebase>().cash);
        Assert.True(tasks.taskRewardClaimed[0]);
        // Claiming task 0 readies task 1, which takes over slot 0; with only two planets bought
        // its progress is "0 / 1" and its button stays off.
        Assert.True(tasks.taskReady[1]);
        Assert.Equal("Unlock planet 3", tasks.taskDescriptionText[0].text);
        Assert.Equal("0 / 1", tasks.taskSliderText[0].text);
        Assert.False(tasks.taskButton[0].interactable);
    }

    [Fact]
    public void TheAchievementCheckerLightsTheDotWhenATierIsReached()
    {
        NewGame(1);
        Achievements achievements = Engine.Get<Achievements>();
        // A first 5-second run with nothing mined leaves the dot off, so the dot that appears
        // later comes from the mined count alone.
        Engine.Run(5f);
        Assert.False(achievements.achievementRewardAvailableDot.activeSelf);

        // Five mined asteroids reach the first tier of achievement 2, whose first target is 5, as
        // the "5 / 5" text in the next test shows.
        Engine.Get<Asteroid>().asteroidsMined = 5;
        Engine.Run(5f);

        Assert.Equal(5f, achievements.achievementCurrentValue[2]);
        Assert.True(achievements.achievementRewardAvailable[2]);
        Assert.True(achievements.achievementRewardAvailableDot.activeSelf);
    }

    [Fact]
    public void ClaimingAnAchievementPaysDarkMatterAndRaisesItsTier()
    {
        UIManager ui = NewGame(1);
        Achievements achievements = Engine.Get<Achievements>();
        // The mined count is set before the panel opens, so the panel's texts and claim button
        // already reflect it without a run.
        Engine.Get<Asteroid>().asteroidsMined = 5;
        ui.AchievementsPanelOpen();
        Assert.Equal("5 / 5", achievements.achievementProgressText[2].text);
        Assert.True(achievements.achievementRewardClaimButton[2].interactable);

        IntSelect.AchievementSelect(2);
        achievements.ClaimAchievementReward();

        // The first tier pays 5 dark matter and raises the tier to 1, with a new target of 25 and
        // a next reward of "x 6"; since 5 is below 25, the button and the dot go off.
        Assert.Equal(5f, Engine.Get<Homebase>().darkMatter);
        Assert.Equal(1, achievements.achievementTier[2]);
        Assert.Equal("5 / 25", achievements.achievementProgressText[2].text);
        Assert.Equal("x 6", achievements.achievementRewardText[2].text);
        Assert.False(achievements.achievementRewardClaimButton[2].interactable);
        Assert.False(achievements.achievementRewardAvailableDot.activeSelf);
    }

    [Fact]
    public void TheProjectBadgeCountsTheAffordableProjects()
    {
        UIManager ui = NewGame(2);
        Projects projects = Engine.Get<Projects>();
        // Task 1 is marked done because the badge stays hidden until it is, as the last test
        // checks.
        Engine.Get<Tasks>().taskComplete[1] = true;
        ui.CheatAddAllResources();
        // The project panel is opened and closed once before the 3-second run counts the badge.
        ui.ProjectPanelOpen();
        ui.ProjectPanelClose();
        Engine.Run(3f);

        // The badge shows the two projects that the cheat made affordable.
        Assert.True(projects.projectBottomBarRedDotObject.activeSelf);
        Assert.Equal("2", projects.projectBottomBarRedDotText.text);

        ui.ProjectPanelOpen();
        // The research is done with the panel open, and the affordable count and badge text update
        // without a further run.
        Research(15);
        Assert.Equal(3, projects.projectsCurrentlyAffordable);   // 3, and now 1 and 21
        Assert.Equal("3", projects.projectBottomBarRedDotText.text);
    }

    [Fact]
    public void TheResearchButtonStaysOffWithoutResourcesOrPrerequisites()
    {
        UIManager ui = NewGame(1);
        ui.ProjectPanelOpen();

        // Without the cheat nothing is owned, so project 15's first cost reads "0 / 400" and its
        // button stays off even though the project is available.
        IntSelect.ProjectSelect(15);
        ui.ProjectDetailPanelOpen();
        Assert.Equal("0 / 400", ui.projectDetailResourceAmountText[0].text);
        Assert.Equal("Research", ui.projectDetailUnlockButtonText.text);
        Assert.False(ui.projectDetailUnlockButton.interactable);
        ui.ProjectDetailPanelClose();

        ui.CheatAddAllResources();
        IntSelect.ProjectSelect(1);
        ui.ProjectDetailPanelOpen();
        // A 0.2-second run lets the open detail panel refresh its button text for project 1, whose
        // prerequisite 15 is not yet researched.
        Engine.Run(0.2f);
        Assert.Equal("Not Available", ui.projectDetailUnlockButtonText.text);
        Assert.False(ui.projectDetailUnlockButton.interactable);
        ui.ProjectDetailPanelClose();

        // Once project 15 is researched, its detail panel shows the researched marker and hides
        // the unlock button entirely.
        Research(15);
        IntSelect.ProjectSelect(15);
        ui.ProjectDetailPanelOpen();
        Assert.True(ui.projectDetailProjectResearchedObject.activeSelf);
        Assert.False(ui.projectDetailUnlockButtonObject.activeSelf);
        Assert.False(ui.projectDetailUnlockButton.interactable);
    }

    [Fact]
    public void AProjectOpensWhenAnyOneOfItsPrerequisitesIsResearched()
    {
        UIManager ui = NewGame(1);
        Projects projects = Engine.Get<Projects>();
        ui.ProjectPanelOpen();
        // At the start projects 3 and 15 are available, while 0, 2 and 34 are not.
        Assert.True(projects.projectAvailableBool[3] && projects.projectAvailableBool[15]);
        Assert.False(projects.projectAvailableBool[0] || projects.projectAvailableBool[2] || projects.projectAvailableBool[34]);

        ui.CheatAddAllResources();
        Research(3);
        Assert.True(projects.projectAvailableBool[0]);     // 0 opens from 3 as well as from 1
        Assert.False(projects.projectAvailableBool[2]);
        // Project 2 opens only after 0 is researched, and researching 0 also opens 16.
        Research(0);
        Assert.True(projects.projectAvailableBool[2] && projects.projectAvailableBool[16]);

        // Setting the flag directly skips the costs, so DetermineAvailableProjects must be called
        // to recompute availability from the flags.
        projects.projectUnlockedBool[20] = true;
        projects.DetermineAvailableProjects();
        Assert.True(projects.projectAvailableBool[34]);    // 19 or 20
        Assert.False(projects.projectAvailableBool[35]);
    }

    [Fact]
    public void ProjectCostsFollowThePrestigeDiscountButNeverDropBelowOne()
    {
        UIManager ui = NewGame(1);
        Projects projects = Engine.Get<Projects>();
        // The benefit is set before the panel opens, so the required counts read below already
        // include it.
        Engine.Get<Prestige>().prestigeRewardBenefit[6] = 0.05f;
        ui.ProjectPanelOpen();

        Assert.Equal(30f, projects.resourceCountRequired[0, 0]);
        Assert.Equal(1f, projects.resourceCountRequired[1, 1]);   // 5 x 0.05 rounds to 0
        Assert.Equal(0f, projects.resourceCountRequired[12, 1]);  // an unused slot stays free
    }

    [Fact]
    public void ResearchTurnsOnTheFeaturesOfOtherAreas()
    {
        UIManager ui = NewGame(2);
        ui.CheatAddAllResources();
        // The million in cash pays for the two speed upgrades, which act on planet 0 because it is
        // selected first.
        ui.CheatCashMil();
        IntSelect.PlanetSelect(0);
        Engine.Get<Planets>().MiningSpeedUpgrade();
        Engine.Get<Planets>().MiningSpeedUpgrade();         // total level 5: a colony request can open
        ui.ProjectPanelOpen();
        // The order puts each known prerequisite first: 3 before 0, 0 before 2, 15 before 1 and
        // 21, and 1 before 49. The helper asserts every button, so a wrong order fails inside the
        // loop.
        foreach (int project in new[] { 3, 0, 2, 15, 21, 12, 1, 49 })
        {
            Research(project);
        }

        // Each assertion checks a feature in another area that the research batch switched on,
        // from the second bottom-bar button to the beacon's help arrow.
        Assert.True(ui.bottomBarButton[1].interactable);
        Assert.Equal(1, Engine.Get<Smelting>().smeltersUnlocked);
        Assert.True(ui.topCraftButton.interactable && ui.resourcePanelItemButton.interactable);
        Assert.Equal(1, Engine.Get<Crafting>().smeltersUnlocked);
        Assert.Equal(1, Engine.Get<Managers>().freeManagers[0]);
        Assert.True(Engine.Get<Colonize>().requestReady[0]);
        Assert.True(Engine.Get<Rovers>().roverTopRightObject.activeSelf);
        Assert.True(Engine.Get<Beacon>().beaconObject.activeSelf);
        Assert.True(Engine.Get<Beacon>().beaconUnlockedOnceBool && Engine.Get<Beacon>().helpArrow.activeSelf);

        // Tapping planet 0 afterwards shows the manager group in its panel.
        Scene.TapPlanet(0);
        Assert.True(ui.managerPlanetGroupObject.activeSelf);
    }

    [Fact]
    public void BonusProjectsRaiseMineRatesAndThePrioritizedYield()
    {
        UIManager ui = NewGame(1);
        Planets planets = Engine.Get<Planets>();
        ui.CheatAddAllResources();
        ui.ProjectPanelOpen();
        // The base rate is captured before any bonus research, so the ratio isolates the three
        // projects' effect.
        float rate = planets.planetResourcePerSec[0, 0];
        Research(3);
        Research(12);
        Research(18);
        // Together, projects 3, 12 and 18 multiply planet 0's first rate by 1.25, compared to four
        // decimal places.
        Assert.Equal(rate * 1.25f, planets.planetResourcePerSec[0, 0], 4);

        // Flagging project 8 and recomputing availability makes 58 researchable without paying for
        // 8.
        Engine.Get<Projects>().projectUnlockedBool[8] = true;
        Engine.Get<Projects>().DetermineAvailableProjects();
        // The yield is read for planet 0's first-priority resource, and project 58 is expected to
        // raise it by 15.
        int yield = planets.planetResourceYield[0, planets.planetResourcePriority1[0]];
        Research(58);
        Assert.Equal(yield + 15, planets.planetResourceYield[0, planets.planetResourcePriority1[0]]);
    }

    [Fact]
    public void UpgradeTasksCountOnlyTheUpgradesMadeWhileTheyAreReady()
    {
        UIManager ui = NewGame(2);
        Tasks tasks = Engine.Get<Tasks>();
        Planets planets = Engine.Get<Planets>();
        ui.CheatCashMil();
        IntSelect.PlanetSelect(0);
        planets.MiningSpeedUpgrade();
        // An upgrade made before task 7 is ready leaves its counter at 0.
        Assert.Equal(0f, tasks.taskCurrentProgress2[7]);

        tasks.taskReady[7] = true;
        // The two upgrades made after task 7 is readied do count, which gives "2 / 20"; the panel
        // places task 7 in its second slot.
        planets.MiningSpeedUpgrade();
        planets.MiningSpeedUpgrade();
        tasks.TaskPanelOpen();

        Assert.Equal(7, tasks.panelTaskInt[1]);
        Assert.Equal("Upgrade planets 20 more times", tasks.taskDescriptionText[1].text);
        Assert.Equal("2 / 20", tasks.taskSliderText[1].text);
        Assert.False(tasks.taskComplete[7]);
    }

    [Fact]
    public void TheSecondSmelterTaskNeedsASecondSmelter()
    {
        UIManager ui = NewGame(1);
        Tasks tasks = Engine.Get<Tasks>();
        ui.CheatAddAllResources();
        ui.CheatCashMil();
        ui.ProjectPanelOpen();
        // Researching 3 and then 0 gives the first smelter, and a direct progress check still
        // leaves task 36 incomplete.
        Research(3);
        Research(0);
        tasks.taskReady[36] = true;
        tasks.CheckTasksProgress();
        Assert.False(tasks.taskComplete[36]);

        ui.SmeltPanelOpen();
        IntSelect.SmelterSelect(1);
        // Unlocking smelter slot 1 brings the count to 2, and the next check completes task 36.
        Engine.Get<Smelting>().SmelterUnlock();
        tasks.CheckTasksProgress();

        Assert.Equal(2, Engine.Get<Smelting>().smeltersUnlocked);
        Assert.True(tasks.taskComplete[36]);
    }

    [Fact]
    public void TheTaskClaimButtonOpensOnlyForACompletedTask()
    {
        NewGame(2);
        Engine.Run(3.1f);
        Tasks tasks = Engine.Get<Tasks>();
        // 23 of the 50 needed leaves the claim button off and the icon dot hidden.
        Engine.Get<Homebase>().resourceGatheredTotal[1] = 23;

        tasks.TaskPanelOpen();
        Assert.Equal("23 / 50", tasks.taskSliderText[0].text);
        Assert.False(tasks.taskButton[0].interactable);
        Assert.False(tasks.topRightTaskIconDotObject.activeSelf);

        Engine.Get<Homebase>().resourceGatheredTotal[1] = 50;
        // A 0.6-second run is enough for the open panel to enable the button once the target is
        // met.
        Engine.Run(0.6f);
        Assert.True(tasks.taskButton[0].interactable);
    }

    [Fact]
    public void TaskRewardsPayDarkMatterAndOpenTheNextChainsAndButtons()
    {
        UIManager ui = NewGame(2);
        Engine.Run(3.1f);
        Tasks tasks = Engine.Get<Tasks>();
        Homebase homebase = Engine.Get<Homebase>();
        // Task 0 is switched off and task 3 readied so that slot 0 holds task 3; with planet 0's
        // manager flag set, its claim button must be on.
        tasks.taskReady[0] = false;
        tasks.taskReady[3] = true;
        Engine.Get<Planets>().managerAssignedBool[0] = true;

        ClaimTask(0);
        // Claiming pays 20 dark matter, turns on the fourth bottom-bar button and puts "Research
        // 'Smelter'" in slot 0.
        Assert.Equal(20f, homebase.darkMatter);
        Assert.True(ui.bottomBarButton[3].interactable);
        Assert.Equal("Research 'Smelter'", tasks.taskDescriptionText[0].text);

        // Flagging project 0 meets that research task, and claiming it readies tasks 5 and 30 and
        // sets the starter-pack flag.
        Engine.Get<Projects>().projectUnlockedBool[0] = true;
        ClaimTask(0);
        Assert.True(tasks.taskReady[5] && tasks.taskReady[30]);
        Assert.True(ui.starterPackAdActivateOnNextCloseBool);
        Assert.Equal(2, tasks.tasksAvailable);

        tasks.taskReady[24] = true;
        // Readying 24 and flagging project 37 lets slot 1's task be claimed; task 25 is not
        // readied and the number of available tasks stays at 2.
        Engine.Get<Projects>().projectUnlockedBool[37] = true;
        ClaimTask(1);                                        // 5, 24, 30: the chain's last task
        Assert.True(tasks.taskRewardClaimed[24]);
        Assert.False(tasks.taskReady[25]);
        Assert.Equal(2, tasks.tasksAvailable);
    }

    [Fact]
    public void TheAchievementClaimButtonOpensOnlyAtTheRequirementAndTier7IsComplete()
    {
        UIManager ui = NewGame(1);
        Achievements achievements = Engine.Get<Achievements>();
        Engine.Get<Asteroid>().asteroidsMined = 4;
        // Achievement 0 at tier 6 with a best planet of 59 is enough to claim its last tier.
        Engine.Get<Planets>().bestPlanetUnlockedEver = 59;
        achievements.achievementTier[0] = 6;
        ui.AchievementsPanelOpen();
        Assert.Equal("4 / 5", achievements.achievementProgressText[2].text);
        Assert.False(achievements.achievementRewardClaimButton[2].interactable);

        IntSelect.AchievementSelect(0);
        achievements.ClaimAchievementReward();

        // That claim pays 11 dark matter, takes the tier to 7, and shows "COMPLETE" with the
        // cover; the dot stays off through a 5-second run.
        Assert.Equal(11f, Engine.Get<Homebase>().darkMatter);
        Assert.Equal(7, achievements.achievementTier[0]);
        Assert.Equal("COMPLETE", achievements.achievementProgressText[0].text);
        Assert.False(achievements.achievementRewardClaimButton[0].interactable);
        Assert.True(achievements.achievementCompleteCoverObject[0].activeSelf);
        Engine.Run(5f);
        Assert.False(achievements.achievementRewardAvailableDot.activeSelf);
    }

    [Fact]
    public void TheBadgeStaysHiddenBeforeTask1OrWithNothingAffordable()
    {
        UIManager ui = NewGame(2);
        Projects projects = Engine.Get<Projects>();
        ui.ProjectPanelOpen();
        ui.ProjectPanelClose();
        // Task 1 is complete, but without the cheat nothing is affordable, so the count is 0 and
        // the badge is hidden.
        Engine.Get<Tasks>().taskComplete[1] = true;
        Engine.Run(3f);
        Assert.Equal(0, projects.projectsCurrentlyAffordable);
        Assert.False(projects.projectBottomBarRedDotObject.activeSelf);

        // With task 1 undone, the cheat makes two projects affordable and the badge still stays
        // hidden, so both conditions are needed.
        Engine.Get<Tasks>().taskComplete[1] = false;
        ui.CheatAddAllResources();
        Engine.Run(3f);
        Assert.Equal(2, projects.projectsCurrentlyAffordable);
        Assert.False(projects.projectBottomBarRedDotObject.activeSelf);
    }
}
