/*
 * Tests of managers and colonies, driven through the handlers the panels call. The helpers build
 * games with the Management or Colonization project done, and the tests pick cards through
 * IntSelect before calling the hire, assign, promote, discard, rename, slot and pack handlers.
 * State is shared through the Managers, Planets and UIManager components fetched from the engine,
 * and the checks read their arrays and panel texts. Order matters: a card is selected and its
 * panel opened before a handler acts on it.
 */
using EngineHost;
using UnityEngine;
using Xunit;

public class ManagersTests
{
    // A new game with planets 0 and 1 bought, the Management project done and planet 0's manager
    // panel open.
    static Managers ManagerPanel()
    {
        Scene.Load();
        UIManager ui = Engine.Get<UIManager>();
        Engine.Get<Homebase>().cash = 1e6f;
        foreach (int planet in new[] { 0, 1 })
        {
            Scene.TapPlanet(planet);
            ui.PlanetPanelClose();
        }
        // Each unlock changes the early game speed but recalculates only the planet bought.
        Engine.Get<Planets>().AllPlanetCalcs();
        // Every resource is added, so the project unlock below can be paid.
        ui.CheatAddAllResources();
        IntSelect.ProjectSelect(15);
        Engine.Get<Projects>().ProjectUnlock();
        Scene.TapPlanet(0);
        // Planet 0 stays selected, so assignments go to it until another planet's manager panel is
        // opened.
        ui.ManagerPanelOpen();
        return Engine.Get<Managers>();
    }

    // The tap on an unassigned manager's card in the manager panel.
    static void Card(int manager)
    {
        IntSelect.ManagerSelect(manager);
        Engine.Get<UIManager>().ManagerDetailPanelOpen();
    }

    // From the manager panel to the one of another planet, as the back and planet taps go.
    static void ManagerPanelOf(int planet)
    {
        UIManager ui = Engine.Get<UIManager>();
        ui.ManagerPanelClose();
        ui.PlanetPanelClose();
        Scene.TapPlanet(planet);
        ui.ManagerPanelOpen();
    }

    [Fact]
    public void EachSchoolHiresAManagerOfItsTier()
    {
        Managers managers = ManagerPanel();
        UIManager ui = Engine.Get<UIManager>();
        // The public school uses the free hire, the private school costs 300 and the brilliant
        // school 500, which spends all 800.
        Engine.Get<Homebase>().darkMatter = 800;

        ui.ManagerRecruitPanelOpen();
        managers.PublicSchool();
        ui.ManagerRecruitPanelOpen();
        managers.PrivateSchool();
        ui.ManagerRecruitPanelOpen();
        managers.BrilliantSchool();

        Assert.Equal(0, Engine.Get<Homebase>().darkMatter);
        Assert.Equal(0, managers.freeManagers[0]);
        Assert.Equal(new[] { true, true, true, false }, managers.managerOwnedBool[..4]);
        // The tiers give levels 1 to 3, 3 to 4 and 4 to 5.
        Assert.InRange(managers.managerLevel[0], 1, 3);
        Assert.InRange(managers.managerLevel[1], 3, 4);
        Assert.InRange(managers.managerLevel[2], 4, 5);
        Assert.Equal(3, managers.managersOwned);
        Assert.Equal((3, 1, 1, 1), (managers.managersHiredTotal, managers.managersHiredTotalTier1, managers.managersHiredTotalTier2, managers.managersHiredTotalTier3));
        // The last hire is left selected with its detail panel open.
        Assert.Equal(2, IntSelect.managerSelectInt);
        Assert.True(ui.managerDetailPanel.activeSelf);
        Assert.Equal(managers.managerName[2], ui.managerDetailNameText.text);
    }

    [Fact]
    public void HireAndSlotButtonsNeedDarkMatterOrAFreeHireAndStopAtFiftyManagers()
    {
        Managers managers = ManagerPanel();
        UIManager ui = Engine.Get<UIManager>();
        Homebase homebase = Engine.Get<Homebase>();
        managers.freeManagers[0] = 0;

        // 299 enables only the public school, so the private school needs at least 300, while the
        // slot price of 100 is affordable.
        homebase.darkMatter = 299;
        ui.ManagerRecruitPanelOpen();
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(ui.managerRecruitHireButton, b => b.interactable));
        ui.ManagerSlotPanelOpen();
        Assert.Equal("x 100", ui.managerSlotsPrice.text);
        Assert.True(ui.managerSlotsIncreaseButton.interactable);

        homebase.darkMatter = 0;
        // With no dark matter, a free use for school 2 enables only that school.
        managers.freeManagers[2] = 1;
        ui.ManagerRecruitPanelOpen();
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(ui.managerRecruitHireButton, b => b.interactable));
        Assert.Equal("Free (1)", ui.managerRecruitFreeText[2].text);
        ui.ManagerSlotPanelOpen();
        Assert.False(ui.managerSlotsIncreaseButton.interactable);

        // At 50 owned, the limit message shows and every hire button is disabled.
        managers.managersOwned = 50;
        ui.ManagerRecruitPanelOpen();
        Assert.True(ui.managerRecruitManagerLimitReached.activeSelf);
        Assert.DoesNotContain(ui.managerRecruitHireButton, b => b.interactable);
    }

    [Fact]
    public void AssignedManagersRaiseTheirPlanetsRatesUntilUnassigned()
    {
        Managers managers = ManagerPanel();
        UIManager ui = Engine.Get<UIManager>();
        Planets planets = Engine.Get<Planets>();
        float before = planets.miningSpeed[1] + planets.speed[1] + planets.cargo[1];

        // Each free level 3 manager is selected on arrival, so ManagerAssign puts it on the
        // selected planet, first 0 and then 1.
        managers.ManagerUnlock3Star();
        managers.ManagerAssign();
        ManagerPanelOf(1);
        managers.ManagerUnlock3Star();
        managers.ManagerAssign();

        Assert.Equal(new[] { 0, 1 }, planets.managerAssignedInt[..2]);
        Assert.Equal(new[] { 0, 1 }, managers.managerPlanetInt[..2]);
        // Two assignments fill the two slots a new game starts with.
        Assert.Equal("Slots: 2 / 2", ui.managerSlotsText.text);
        Assert.Equal(managers.managerName[1], ui.managerAssignedNameText.text);
        Assert.True(planets.miningSpeed[1] + planets.speed[1] + planets.cargo[1] > before);
        float assigned = planets.miningSpeed[0] + planets.speed[0] + planets.cargo[0];

        ManagerPanelOf(0);
        // Opening the detail from the assigned tile turns the button into Unassign. Pressing it
        // frees the slot, puts the tile back and lowers planet 0's rates.
        managers.ManagerDetailOpenFromAssignedManager();
        Assert.Equal("Unassign", ui.managerDetailAssignButtonText.text);
        managers.ManagerAssign();

        Assert.False(planets.managerAssignedBool[0]);
        Assert.False(managers.managerActiveBool[0]);
        Assert.Equal("Slots: 1 / 2", ui.managerSlotsText.text);
        Assert.True(ui.managerTile[0].activeSelf);
        Assert.True(planets.miningSpeed[0] + planets.speed[0] + planets.cargo[0] < assigned);
    }

    [Fact]
    public void FullSlotsBlockANewPlanetButAllowASwap()
    {
        Managers managers = ManagerPanel();
        UIManager ui = Engine.Get<UIManager>();
        Planets planets = Engine.Get<Planets>();
        // One slot only, taken below by manager 0 on planet 0.
        managers.maxSlots = 1;
        managers.ManagerUnlock3Star();
        managers.ManagerAssign();
        managers.ManagerUnlock3Star();
        ui.ManagerDetailPanelClose();

        ManagerPanelOf(1);
        // Planet 1 has no manager and no free slot, so the warning shows and manager 1 can't be
        // assigned there.
        Assert.True(ui.managerNoFreeManagerSlotsTextObject.activeSelf);
        Card(1);
        Assert.False(ui.managerDetailAssignButton.interactable);
        ui.ManagerDetailPanelClose();

        // Planet 0 already holds a manager, so assigning manager 1 swaps it in. Manager 0 goes
        // inactive, the used slots stay at 1 and its tile returns.
        ManagerPanelOf(0);
        Assert.False(ui.managerNoFreeManagerSlotsTextObject.activeSelf);
        Card(1);
        Assert.True(ui.managerDetailAssignButton.interactable);
        managers.ManagerAssign();

        Assert.Equal(1, planets.managerAssignedInt[0]);
        Assert.Equal(new[] { false, true }, managers.managerActiveBool[..2]);
        Assert.Equal(1, managers.currentSlots);
        Assert.True(ui.managerTile[0].activeSelf);
    }

    [Fact]
    public void PromotingDiscardsThreeManagersOfTheSameLevel()
    {
        Managers managers = ManagerPanel();
        UIManager ui = Engine.Get<UIManager>();
        // Four level 3 managers: manager 0 to promote and three to discard.
        for (int i = 0; i < 4; i++)
        {
            managers.ManagerUnlock3Star();
        }
        Card(0);

        ui.ManagerPromotePanelOpen();
        foreach (int discard in new[] { 1, 2, 3 })
        {
            Card(discard);
        }
        Assert.Equal("3 / 3", ui.managerPromoteDiscardCountText.text);
        Assert.True(ui.managerPromotePanelPromoteButton.interactable);
        // Promotion takes manager 0 from level 3 to 4, removes the three discarded managers and
        // counts one promotion.
        managers.PromoteManager();
        Engine.Run(1.1f);

        Assert.Equal(4, managers.managerLevel[0]);
        Assert.Equal(new[] { true, false, false, false }, managers.managerOwnedBool[..4]);
        Assert.Equal(1, managers.managersOwned);
        Assert.Equal(1, managers.managersPromoted);
        Assert.Equal(4, managers.highestLevelManagerOwnedOnce);
        Assert.True(ui.managerPromotedTextObject.activeSelf);
        Assert.True(ui.managerDetailStar[3].activeSelf);
    }

    [Fact]
    public void PromoteOffersOnlyUnassignedManagersOfTheSameLevelAndNeedsExactlyThree()
    {
        Managers managers = ManagerPanel();
        UIManager ui = Engine.Get<UIManager>();
        // Five level 3 managers, the last one (manager 4) assigned to planet 0. The 500 dark
        // matter buys a brilliant hire, which is level 4 or 5.
        for (int i = 0; i < 5; i++)
        {
            managers.ManagerUnlock3Star();
        }
        managers.ManagerAssign();
        Engine.Get<Homebase>().darkMatter = 500;
        managers.BrilliantSchool();
        ui.ManagerDetailPanelClose();

        // The promote button on the assigned manager's tile promotes manager 4, not the last hire.
        ui.AssignedManagerPromotePanelOpen();
        Assert.Equal(4, IntSelect.managerPromoteSelectInt);
        Assert.Equal("Discard other 3 star managers to promote " + managers.managerName[4], ui.managerPromoteDiscardRulesText.text);
        // Only tiles 0 to 3 are offered, since manager 4 is the one promoted and manager 5 is
        // above level 3.
        Assert.Equal(new[] { true, true, true, true, false, false }, System.Array.ConvertAll(ui.managerTile[..6], t => t.activeSelf));

        // With three picked, a fourth tap is ignored, so manager 3 stays unpicked. Tapping 2 again
        // unpicks it, and at 2 of 3 the promote button is disabled.
        foreach (int discard in new[] { 0, 1, 2, 3 })
        {
            Card(discard);
        }
        Assert.False(managers.promoteManagerSelectBool[3]);
        Assert.Equal("3 / 3", ui.managerPromoteDiscardCountText.text);
        Card(2);
        Assert.Equal("2 / 3", ui.managerPromoteDiscardCountText.text);
        Assert.False(ui.managerPromotePanelPromoteButton.interactable);
    }

    [Fact]
    public void DiscardingAnAssignedManagerFreesItsOwnPlanet()
    {
        Managers managers = ManagerPanel();
        UIManager ui = Engine.Get<UIManager>();
        Planets planets = Engine.Get<Planets>();
        managers.ManagerUnlock3Star();
        managers.ManagerAssign();
        // Global totals and planet 0's rates with manager 0 alone assigned.
        float[] alone = { managers.managerGlobalMineRateTotal, managers.managerGlobalShipSpeedTotal, managers.managerGlobalCargoTotal, planets.miningSpeed[0] + planets.speed[0] + planets.cargo[0] };
        ManagerPanelOf(1);
        managers.ManagerUnlock3Star();
        // Manager 1's second bonus is set to 0, which raises the global mine total once it is
        // assigned.
        managers.manager2ndBuffInt[1] = 0;
        managers.ManagerAssign();
        Assert.True(managers.managerGlobalMineRateTotal > alone[0]);

        managers.ManagerDetailOpenFromAssignedManager();
        ui.ManagerDiscardOpen();
        // Discarding the assigned manager 1 frees planet 1 and returns the global totals and
        // planet 0's rates to their values with manager 0 alone.
        managers.DiscardManager();

        Assert.Equal(alone, new[] { managers.managerGlobalMineRateTotal, managers.managerGlobalShipSpeedTotal, managers.managerGlobalCargoTotal, planets.miningSpeed[0] + planets.speed[0] + planets.cargo[0] });

        Assert.Equal(new[] { true, false }, planets.managerAssignedBool[..2]);
        Assert.Equal(new[] { true, false }, managers.managerOwnedBool[..2]);
        Assert.Equal(new[] { true, false }, managers.managerActiveBool[..2]);
        Assert.Equal(1, managers.managersOwned);
        Assert.False(ui.managerDiscardPanel.activeSelf);
        Assert.False(ui.managerAssignedTile.activeSelf);
        Assert.Equal("Slots: 1 / 2", ui.managerSlotsText.text);
    }

    [Fact]
    public void EachSlotCostsFiftyDarkMatterPerSlotAlreadyOwned()
    {
        Managers managers = ManagerPanel();
        UIManager ui = Engine.Get<UIManager>();
        // A slot costs 50 per slot owned: 100 with 2 and 150 with 3. So 300 leaves 50 after two
        // buys and 4 slots, none used.
        Engine.Get<Homebase>().darkMatter = 300;

        ui.ManagerSlotPanelOpen();
        // Each buy closes the slot panel and returns to the recruit panel.
        managers.SlotsIncrease();
        ui.ManagerRecruitPanelOpen();
        ui.ManagerSlotPanelOpen();
        Assert.Equal("x 150", ui.managerSlotsPrice.text);
        managers.SlotsIncrease();

        Assert.Equal(4, managers.maxSlots);
        Assert.Equal(50, Engine.Get<Homebase>().darkMatter);
        Assert.Equal("50", ui.darkMatterText.text);
        Assert.False(ui.managerSlotsPanel.activeSelf);
        Assert.True(ui.managerRecruitPanel.activeSelf);
        ui.ManagerRecruitPanelClose();
        Assert.Equal("Slots: 0 / 4", ui.managerSlotsText.text);
    }

    [Fact]
    public void ARenamedManagerKeepsTheNameOnItsCardAndBio()
    {
        Managers managers = ManagerPanel();
        UIManager ui = Engine.Get<UIManager>();
        managers.ManagerUnlock3Star();

        managers.NameButtonFunction();
        // The typed name is checked in the engine update, so a short run comes before the accept
        // button is read.
        managers.nameChangeText.text = "Zed";
        Engine.Run(0.3f);
        Assert.True(managers.nameChangeAcceptButton.interactable);
        managers.NameChange();
        // The back side shows the start level, the hire date and the bio picked by class and bio
        // index, and it hides the assign button. A second switch turns it back.
        managers.SwitchToBackSide();

        Assert.Equal("Zed", managers.managerName[0]);
        Assert.Equal("Zed", ui.managerDetailNameText.text);
        Assert.False(managers.nameChangePanel.activeSelf);
        Assert.True(managers.backsideObject.activeSelf);
        Assert.False(ui.managerDetailAssignButtonObject.activeSelf);
        Assert.Equal("Start Level: 3", managers.startLevelText.text);
        Assert.Equal("Hire Date: " + System.DateTime.Now.ToString("MMMMM dd yyyy"), managers.hireDateText.text);
        string[] bios = new[] { managers.managerBioMiner, managers.managerBioPilot, managers.managerBioLogistics }[managers.managerClass[0]];
        Assert.Equal(bios[managers.managerBioInt[0]], managers.bioText.text);
        // Bio 1 of the class includes the manager's current name.
        Assert.Contains("Zed", bios[1]);

        managers.SwitchToBackSide();
        Assert.False(managers.backsideObject.activeSelf);
        Assert.True(ui.managerDetailAssignButtonObject.activeSelf);
    }

    [Fact]
    public void ANameIsAcceptedOnlyWithOneToTwelveCharacters()
    {
        Managers managers = ManagerPanel();
        managers.ManagerUnlock3Star();
        string name = managers.managerName[0];
        managers.NameButtonFunction();

        // An empty name and 13 characters are refused; 11 characters are accepted.
        foreach ((string typed, bool accepted) in new[] { ("", false), ("Bartholomew I", false), ("Bartholomew", true) })
        {
            managers.nameChangeText.text = typed;
            Engine.Run(0.3f);
            Assert.Equal(accepted, managers.nameChangeAcceptButton.interactable);
        }
        // Closing without accepting keeps the old name.
        managers.NameClose();

        Assert.Equal(name, managers.managerName[0]);
        Assert.False(managers.nameChangePanel.activeSelf);
    }

    [Fact]
    public void TheManagerPackCodeGivesALevelFiveBotWithThePickedBonuses()
    {
        Managers managers = ManagerPanel();
        UIManager ui = Engine.Get<UIManager>();
        Codes codes = Engine.Get<Codes>();
        // After this code, the free purchase button shows for the pack.
        codes.codeText.text = "51600";
        codes.CodeEnter();

        ui.StorePanelOpen();
        managers.ManagerPackPanelOpen();
        Assert.True(managers.managerPackPurchaseButtonFreeObject.activeSelf);
        // Picking bonus 2 first and bonus 1 second gives the pack manager class 2 and second buff
        // 1, at level 5.
        IntSelect.ManagerPackBonusSelect(2);
        managers.ManagerPack1stBonusSelect();
        IntSelect.ManagerPackBonusSelect(1);
        managers.ManagerPack2ndBonusSelect();
        managers.ManagerPackPurchaseFree();

        // The pack also adds 200 dark matter, and the pack manager can't be discarded or assigned
        // from its detail panel.
        Assert.Equal(200, Engine.Get<Homebase>().darkMatter);
        Assert.False(managers.managerPackFreeFromRestoreBool);
        Assert.Equal(0, managers.managerPackManagerInt);
        Assert.Equal(("Ark Bot 20", 5, 2, 1), (managers.managerName[0], managers.managerLevel[0], managers.managerClass[0], managers.manager2ndBuffInt[0]));
        Assert.Equal("Cargo x3.50", ui.managerDetailBaseStatText[0].text);
        Assert.Equal("ALL Ship Speed x1.40", ui.managerDetailBaseStatText[1].text);
        Assert.False(managers.managerPackPanel.activeSelf);
        Assert.False(ui.managerDetailDiscardButtonObject.activeSelf);
        Assert.False(ui.managerDetailAssignButtonObject.activeSelf);
        Assert.False(ui.managerDiscardButton.interactable);
        Assert.Equal(4, managers.managerHeadInt[0]);
    }

    [Fact]
    public void ThePackNeedsBothBonusesRoomForAManagerAndIsOfferedOnlyLater()
    {
        Managers managers = ManagerPanel();
        UIManager ui = Engine.Get<UIManager>();
        ui.ManagerRecruitPanelOpen();
        Assert.False(managers.recruitPanelManagerPackObject.activeSelf);
        // The pack entry in the recruit panel appears only with bestPlanetUnlockedEver set to 8.
        Engine.Get<Planets>().bestPlanetUnlockedEver = 8;
        ui.ManagerRecruitPanelOpen();
        Assert.True(managers.recruitPanelManagerPackObject.activeSelf);

        managers.ManagerPackOpenFromRecruitPanel();
        IntSelect.ManagerPackBonusSelect(0);
        managers.ManagerPack1stBonusSelect();
        // Purchase needs both bonuses picked.
        Assert.False(managers.managerPackPurchaseButton.interactable);
        IntSelect.ManagerPackBonusSelect(4);
        managers.ManagerPack2ndBonusSelect();
        Assert.True(managers.managerPackPurchaseButton.interactable);
        Assert.Equal(("Mine rate x2.25", "Craft Speed x1.20"), (managers.managerPack1stBonusText.text, managers.managerPack2ndBonusText.text));

        // At 49 owned, picking the bonus again leaves the purchase disabled.
        managers.managersOwned = 49;
        managers.ManagerPack2ndBonusSelect();
        Assert.False(managers.managerPackPurchaseButton.interactable);

        managers.ManagerPackClose();
        Assert.True(ui.managerRecruitPanel.activeSelf);
        Assert.False(managers.managerPackPanel.activeSelf);
    }

    [Fact]
    public void AFreeThreeStarManagerTakesTheLowestFreeSlotWithoutCharge()
    {
        Managers managers = ManagerPanel();
        Homebase homebase = Engine.Get<Homebase>();
        // The public school hire uses the free hire, the free 3 star manager goes to slot 1, and
        // discarding manager 0 empties slot 0.
        managers.PublicSchool();
        managers.ManagerUnlock3Star();
        Card(0);
        managers.DiscardManager();

        // The next free manager takes the lowest empty slot, 0, at level 3, and is selected.
        managers.ManagerUnlock3Star();

        Assert.Equal(new[] { 3, 3 }, managers.managerLevel[..2]);
        Assert.Equal(new[] { true, true, false }, managers.managerOwnedBool[..3]);
        Assert.Equal(2, managers.managersOwned);
        // Free 3 star managers aren't counted as hires; only the school hire is.
        Assert.Equal(1, managers.managersHiredTotal);
        Assert.Equal(0, homebase.darkMatter);
        Assert.Equal(3, managers.highestLevelManagerOwnedOnce);
        Assert.Equal(0, IntSelect.managerSelectInt);
        Assert.True(Engine.Get<UIManager>().managerDetailPanel.activeSelf);
    }

    // Planets 0 to count-1 bought after the Colonization project and raised to level 5, so each
    // asks for a colony request (at most three at once).
    static Colonize ColonyRequests(int count = 2)
    {
        Scene.Load();
        UIManager ui = Engine.Get<UIManager>();
        Planets planets = Engine.Get<Planets>();
        Engine.Get<Homebase>().cash = 1e6f;
        ui.CheatAddAllResources();
        Scene.TapPlanet(0);
        IntSelect.ProjectSelect(21);
        Engine.Get<Projects>().ProjectUnlock();
        for (int planet = 0; planet < count; planet++)
        {
            ui.PlanetPanelClose();
            Scene.TapPlanet(planet);
            // Each upgrade acts on the planet just tapped.
            planets.MiningSpeedUpgrade();
            planets.MiningSpeedUpgrade();
        }
        ui.PlanetPanelClose();
        Scene.TapPlanet(0);
        return Engine.Get<Colonize>();
    }

    [Fact]
    public void ColonizingPaysTheRequestAndAddsTheChosenBonus()
    {
        Colonize colonize = ColonyRequests();
        Homebase homebase = Engine.Get<Homebase>();
        Planets planets = Engine.Get<Planets>();
        UIManager ui = Engine.Get<UIManager>();
        int ore = colonize.ingredient[0, 0], alloy = colonize.ingredient[0, 1];
        // Stock expected once planet 0's request pays both of its ingredients.
        float oreLeft = homebase.resourceCount[ore] - colonize.ingredientCountRequired[0, 0];
        float alloyLeft = homebase.resourceCount[alloy] - colonize.ingredientCountRequired[0, 1];
        float mining = planets.miningSpeed[0];

        colonize.ColonizePanelOpenFromPlanetPanel();
        Assert.True(colonize.colonizeButton.interactable);
        // Colonizing pays and opens the reward panel. Picking the mine bonus multiplies planet 0's
        // mining by 1.25 and clears its request, leaving one of two.
        colonize.ColonyUpgradeButtonFunction();
        Assert.True(colonize.colonizeRewardPanel.activeSelf);
        colonize.ColonyMineUpgrade();

        Assert.Equal((oreLeft, alloyLeft), (homebase.resourceCount[ore], homebase.resourceCount[alloy]));
        Assert.True(homebase.colonizationValueTotalThisGalaxy > 0);
        Assert.Equal((1, 1), (colonize.mineBonusCount[0], colonize.planetColonyLevel[0]));
        Assert.False(colonize.requestReady[0] || colonize.rewardReady[0]);
        Assert.Equal(1, colonize.colonizeAvailableRequests);
        Assert.Equal(mining * 1.25f, planets.miningSpeed[0], 4);
        Assert.Equal("Colony Level 1", colonize.colonizePlanetLevel.text);
        Assert.Equal("x 1.25", colonize.colonizePanelMineSpeedBonusText.text);
        // Closing the colonize panel goes back to the planet panel.
        ui.ColonizePanelClose();
        Assert.True(ui.planetPanel.activeSelf);
    }

    [Fact]
    public void RequestsComeFromLevelFivePlanetsUpToThreeAndTheArrowsCycleThem()
    {
        Colonize colonize = ColonyRequests(4);
        UIManager ui = Engine.Get<UIManager>();

        // Four level 5 planets, but only three requests, so planet 3 gets none.
        Assert.Equal(new[] { true, true, true, false }, colonize.requestReady[..4]);
        Assert.Equal(3, colonize.colonizeAvailableRequests);
        colonize.ColonizePanelOpenFromPlanetPanel();
        // The arrows move only through planets with requests and wrap around: right goes 0, 1, 2
        // and back to 0, and left from 0 goes to 2.
        colonize.ColonizeRightButton();
        Assert.Equal(1, IntSelect.planetSelectInt);
        colonize.ColonizeRightButton();
        colonize.ColonizeRightButton();
        Assert.Equal(0, IntSelect.planetSelectInt);
        colonize.ColonizeLeftButton();
        Assert.Equal(2, IntSelect.planetSelectInt);
        Assert.Equal("3. ANADIUS", colonize.colonizePlanetName.text);
        ui.ColonizePanelClose();

        ui.PlanetPanelClose();
        Scene.TapPlanet(3);
        // Without a request, planet 3's panel hides the colonize button.
        Assert.False(colonize.planetPanelColonizeButtonObject.activeSelf);
        // In a fresh game with one request, the right arrow stays on planet 0.
        ColonyRequests(1);
        colonize = Engine.Get<Colonize>();
        colonize.ColonizePanelOpenFromPlanetPanel();
        colonize.ColonizeRightButton();
        Assert.Equal(0, IntSelect.planetSelectInt);
    }

    [Fact]
    public void TheColonizeButtonFollowsTheStockEveryThreeSecondsAlsoAfterARestart()
    {
        Colonize colonize = ColonyRequests(1);
        Homebase homebase = Engine.Get<Homebase>();
        UIManager ui = Engine.Get<UIManager>();
        // A known green is set for the icon check, and set again after the reload.
        ui.greenColor = new Color { g = 1 };
        int alloy = colonize.ingredient[0, 1];
        float needed = colonize.ingredientCountRequired[0, 1];
        // One short of the alloy keeps the button off. The filled stock is noticed only at the
        // next three-second check, which is why the run lasts 3.1 seconds.
        homebase.resourceCount[alloy] = needed - 1;

        colonize.ColonizePanelOpenFromPlanetPanel();
        Assert.False(colonize.colonizeButton.interactable);
        homebase.resourceCount[alloy] = needed;
        Engine.Run(3.1f);
        Assert.True(colonize.colonizeButton.interactable);
        Assert.Equal(ui.greenColor, colonize.colonizePlanetIconImage[0].color);

        string dataPath = System.Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        Engine.Quit();
        // After the reload, the request is still ready and the icon turns green within one more
        // check.
        Scene.Load(dataPath);
        colonize = Engine.Get<Colonize>();
        Engine.Get<UIManager>().greenColor = new Color { g = 1 };
        Engine.Run(3.1f);
        Assert.True(colonize.requestReady[0]);
        Assert.Equal(Engine.Get<UIManager>().greenColor, colonize.colonizePlanetIconImage[0].color);
    }
}
