/*
 * Drives the smelting and crafting stations through the same handler calls the UI makes, then
 * checks resources, cash, timers and panel state. Each test starts a fresh game through
 * NewGameWith and opens the smelt panel. It selects a tile and a recipe through IntSelect, then
 * calls the station method, which takes no arguments and acts on that selection. Runs finish
 * without waiting because the tile's end date is moved into the past before Engine.Run advances
 * frames. Smelting and Crafting keep separate per-tile arrays, and several tests check that acting
 * on one leaves the other untouched.
 */
using System;
using EngineHost;
using Xunit;

/// <summary>Smelters and crafters, through the smelt panel's handlers.</summary>
public class SmeltingTests
{
    // A new game with 100K of every resource and the given projects researched (0 Smelter,
    // 2 Crafter, 67 Furnace Overdrive), as the project panel's Research button does.
    static Homebase NewGameWith(params int[] projectsToResearch)
    {
        // Scene.Load comes first so that every engine object fetched below belongs to the freshly
        // loaded game.
        Scene.Load();
        UIManager uimanager = Engine.Get<UIManager>();
        uimanager.CheatAddAllResources();
        foreach (int project in projectsToResearch)
        {
            // ProjectUnlock takes no argument and acts on whichever project IntSelect holds, so
            // each project is selected and its detail panel opened before the unlock.
            IntSelect.ProjectSelect(project);
            uimanager.ProjectDetailPanelOpen();
            Engine.Get<Projects>().ProjectUnlock();
        }
        return Engine.Get<Homebase>();
    }

    // A recipe tile's tap on smelter (or crafter) tile `tile`.
    static void Choose(Smelting station, int tile, int recipe)
    {
        // Follows the UI order of selecting the tile, opening the recipe panel and then tapping
        // the recipe, because the station's RecipeSelect reads both tile and recipe from
        // IntSelect.
        IntSelect.SmelterSelect(tile);
        Engine.Get<UIManager>().SmeltRecipePanelOpen();
        IntSelect.RecipeSelect(recipe);
        station.RecipeSelect();
    }

    /// <summary>
    /// Passes when the end lies between seconds-1 and seconds from now. For example, a run set 20 s
    /// ahead and checked a few milliseconds later is about 19.99 s away, which is inside [19, 20].
    /// </summary>
    static void AssertEndsIn(double seconds, DateTime end) =>
        Assert.InRange((end - DateTime.Now).TotalSeconds, seconds - 1, seconds);

    [Fact]
    public void SmeltersTurnOreIntoBarsAndRestartWhileThePanelIsClosed()
    {
        Homebase homebase = NewGameWith(0);
        UIManager uimanager = Engine.Get<UIManager>();
        Smelting smelting = Engine.Get<Smelting>();
        uimanager.SmeltPanelOpen();
        Choose(smelting, 0, 0);
        uimanager.SmeltPanelClose();
        float ore = homebase.resourceCount[0], bars = homebase.resourceCount[30];

        // An end date one second in the past makes the next frame finish the run instead of
        // waiting the full 20 s.
        smelting.smelterEndDate[0] = DateTime.Now.AddSeconds(-1);
        Engine.Run(1.1f);

        Assert.Equal(bars + 1, homebase.resourceCount[30]);
        Assert.Equal(1f, homebase.resourceGatheredThisGalaxy[30]);
        // ore was read after Choose had already taken the first run's 1000, so a further 1000 gone
        // shows that the finished run restarted by itself while the panel was closed.
        Assert.Equal(ore - 1000, homebase.resourceCount[0]);
        Assert.True(smelting.smelterOn[0]);
        AssertEndsIn(20, smelting.smelterEndDate[0]);
    }

    [Fact]
    public void CraftersTurnBarsIntoItems()
    {
        Homebase homebase = NewGameWith(0, 2);
        UIManager uimanager = Engine.Get<UIManager>();
        Crafting crafting = Engine.Get<Crafting>();
        uimanager.SmeltPanelOpen();
        uimanager.SmeltSwitchToCraft();
        float bars = homebase.resourceCount[30], wire = homebase.resourceCount[70];
        Choose(crafting, 0, 0);

        // A past end date finishes the crafter run on the next frame, as it does for the smelter.
        crafting.smelterEndDate[0] = DateTime.Now.AddSeconds(-1);
        Engine.Run(0.2f);

        Assert.Equal(wire + 1, homebase.resourceCount[70]);
        Assert.Equal(bars - 10, homebase.resourceCount[30]);
        Assert.True(crafting.smelterOn[0]);
        // A fresh 60 s end date shows that the crafter began a new run after finishing.
        AssertEndsIn(60, crafting.smelterEndDate[0]);
        // Crafting and Smelting keep separate smelterOn arrays, so a crafter run on tile 0 leaves
        // smelter tile 0 off.
        Assert.False(Engine.Get<Smelting>().smelterOn[0]);
    }

    [Fact]
    public void ThePanelSwitchesTabsKeepsTheLastOneAndClosesOnASecondTap()
    {
        Homebase homebase = NewGameWith(0, 2);
        UIManager uimanager = Engine.Get<UIManager>();
        Smelting smelting = Engine.Get<Smelting>();
        uimanager.SmeltPanelOpen();
        Assert.True(uimanager.smeltSpecificPanelOpenBool);
        Choose(smelting, 0, 0);
        float bars = homebase.resourceCount[30];
        smelting.smelterEndDate[0] = DateTime.Now.AddSeconds(-1);
        Engine.Run(0.1f);
        Assert.Equal(bars + 1, homebase.resourceCount[30]);

        uimanager.SmeltSwitchToCraft();
        uimanager.SmeltRecipePanelOpen();
        Assert.Equal("CRAFTING RECIPES", uimanager.recipePanelTitleText.text);
        Assert.True(uimanager.recipeCraftScrollRectObject.activeSelf);
        uimanager.SmeltRecipePanelClose();
        Assert.False(uimanager.smeltRecipePanelOpenBool);
        // A second SmeltPanelOpen while the panel is already open closes it rather than reopening
        // it, as the two false asserts show.
        uimanager.SmeltPanelOpen();
        Assert.False(uimanager.smeltPanelOpenBool);
        Assert.False(uimanager.smeltPanel.activeSelf);

        // Reopening lands on the craft tab used last, where tile 1 offers a crafter build.
        uimanager.SmeltPanelOpen();

        Assert.True(uimanager.craftSpecificPanelOpenBool);
        Assert.Equal("Build Crafter", uimanager.smelterUnlockTypeText[1].text);
    }

    [Fact]
    public void BuildingASmelterAndACrafterChargesEachTilesPrice()
    {
        Homebase homebase = NewGameWith(0, 2);
        UIManager uimanager = Engine.Get<UIManager>();
        // The expected balance shows that smelter tile 1 costs 50000 and crafter tile 1 costs
        // 500000: 1000000 - 550000 leaves 450000.
        homebase.cash = 1000000;
        uimanager.SmeltPanelOpen();
        IntSelect.SmelterSelect(1);
        Engine.Get<Smelting>().SmelterUnlock();
        uimanager.SmeltSwitchToCraft();
        IntSelect.SmelterSelect(1);

        Engine.Get<Crafting>().SmelterUnlock();

        Assert.Equal(2, Engine.Get<Smelting>().smeltersUnlocked);
        Assert.Equal(2, Engine.Get<Crafting>().smeltersUnlocked);
        Assert.Equal(1000000 - 50000 - 500000, homebase.cash);
        // Once two tiles are owned, tile 2 becomes visible with its own price text.
        Assert.True(uimanager.smeltTileObject[2].activeSelf);
        Assert.Equal("$ 5M", uimanager.smelterUnlockPriceText[2].text);
    }

    [Fact]
    public void UnlockingAnAlloyRecipeDiscoversItsBarAndShowsTheNextTile()
    {
        Homebase homebase = NewGameWith(0);
        UIManager uimanager = Engine.Get<UIManager>();
        Smelting smelting = Engine.Get<Smelting>();
        homebase.cash = 10000;
        uimanager.SmeltPanelOpen();
        uimanager.SmeltRecipePanelOpen();
        Assert.True(uimanager.recipeTileObject[1].activeSelf);
        IntSelect.RecipeSelect(1);

        // The cash drops from 10000 to 7000, so smelt recipe 1 costs 3000. Unlocking it also
        // discovers resource 31 and shows the next recipe tile.
        smelting.RecipeUnlock();

        Assert.True(smelting.recipeUnlocked[1]);
        Assert.Equal(7000, homebase.cash);
        Assert.True(homebase.resourceDiscovered[31]);
        Assert.Equal(31, homebase.maxAlloyUnlocked);
        Assert.True(uimanager.recipeTileButton[1].interactable);
        Assert.True(uimanager.recipeTileObject[2].activeSelf);
        Assert.Equal("$ 9K", uimanager.recipeUnlockText[2].text);
    }

    [Fact]
    public void UnlockingACraftingRecipeDiscoversItsItemAndShowsTheNextTile()
    {
        Homebase homebase = NewGameWith(0, 2);
        UIManager uimanager = Engine.Get<UIManager>();
        Crafting crafting = Engine.Get<Crafting>();
        homebase.cash = 100000;
        uimanager.SmeltPanelOpen();
        uimanager.SmeltSwitchToCraft();
        uimanager.SmeltRecipePanelOpen();
        Assert.True(uimanager.recipeCraftingTileObject[1].activeSelf);
        IntSelect.RecipeSelect(1);

        // The cash drops from 100000 to 60000, so crafting recipe 1 costs 40000. Its time text of
        // 1m 30s matches the 90 s run in ASecondCrafterTakesItsOwnRecipe.
        crafting.RecipeUnlock();

        Assert.True(crafting.recipeUnlocked[1]);
        Assert.Equal(60000, homebase.cash);
        Assert.Equal(71, homebase.maxItemUnlocked);
        Assert.True(uimanager.recipeCraftingTileObject[2].activeSelf);
        Assert.Equal("1m 30s", uimanager.craftRecipeTimeRequiredText[1].text);
    }

    [Fact]
    public void TheCraftingRecipeListShowsTheCountsOfItsLastRecipes()
    {
        NewGameWith(0, 2);
        UIManager uimanager = Engine.Get<UIManager>();
        Crafting crafting = Engine.Get<Crafting>();
        // Every crafting recipe is marked unlocked directly, so the list fills all its tiles and
        // the last ones, 21 and 22, can be read without buying each.
        Array.Fill(crafting.recipeUnlocked, true);
        uimanager.SmeltPanelOpen();
        uimanager.SmeltSwitchToCraft();

        uimanager.SmeltRecipePanelOpen();

        Assert.Equal(("8", "2"), (uimanager.recipeCraftResourceCountRequiredText0[22].text, uimanager.recipeCraftResourceCountRequiredText1[22].text));
        Assert.Equal("3", uimanager.recipeCraftResourceCountRequiredText0[21].text);
    }

    [Fact]
    public void ASmelterKeepsItsRunForTheSameRecipeAndSwapsWithRefundForAnother()
    {
        Homebase homebase = NewGameWith(0);
        UIManager uimanager = Engine.Get<UIManager>();
        Smelting smelting = Engine.Get<Smelting>();
        float copper = homebase.resourceCount[0], iron = homebase.resourceCount[1];
        uimanager.SmeltPanelOpen();
        Choose(smelting, 0, 0);
        Assert.Equal(copper - 1000, homebase.resourceCount[0]);
        AssertEndsIn(20, smelting.smelterEndDate[0]);
        Assert.True(uimanager.smeltRecipeItemsPanel[0].activeSelf);
        DateTime end = smelting.smelterEndDate[0];

        // Choosing the recipe that is already running keeps the same end date, so no new run or
        // charge starts. Choosing recipe 1 instead returns the 1000 copper and takes 1000 iron for
        // a 30 s run.
        Choose(smelting, 0, 0);
        Assert.Equal(end, smelting.smelterEndDate[0]);
        Choose(smelting, 0, 1);

        Assert.Equal(copper, homebase.resourceCount[0]);
        Assert.Equal(iron - 1000, homebase.resourceCount[1]);
        Assert.Equal(1, smelting.recipeNumber[0]);
        AssertEndsIn(30, smelting.smelterEndDate[0]);
    }

    [Fact]
    public void ASecondCrafterTakesItsOwnRecipe()
    {
        Homebase homebase = NewGameWith(0, 2);
        UIManager uimanager = Engine.Get<UIManager>();
        Crafting crafting = Engine.Get<Crafting>();
        // smeltersUnlocked is set directly, which gives a second crafter tile without paying for
        // it.
        crafting.smeltersUnlocked = 2;
        float iron = homebase.resourceCount[31];
        uimanager.SmeltPanelOpen();
        uimanager.SmeltSwitchToCraft();

        Choose(crafting, 1, 1);

        Assert.True(crafting.smelterOn[1]);
        Assert.False(crafting.smelterOn[0]);
        // Crafting recipe 1 takes 5 of resource 31 and runs for 90 s on tile 1, while tile 0 stays
        // off.
        Assert.Equal(iron - 5, homebase.resourceCount[31]);
        AssertEndsIn(90, crafting.smelterEndDate[1]);
        Assert.True(uimanager.smeltRecipeItemsPanel[1].activeSelf);
        // Smelting's selection on tile 1 stays false, which shows that crafter choices don't touch
        // smelter state.
        Assert.False(Engine.Get<Smelting>().recipeSelectedBool[1]);
    }

    [Fact]
    public void CancellingRefundsARunningSmeltOrCraftOnce()
    {
        Homebase homebase = NewGameWith(0, 2);
        UIManager uimanager = Engine.Get<UIManager>();
        Smelting smelting = Engine.Get<Smelting>();
        Crafting crafting = Engine.Get<Crafting>();
        float copper = homebase.resourceCount[0];
        uimanager.SmeltPanelOpen();
        Choose(smelting, 0, 0);
        uimanager.SmeltCancel();
        // The second cancel finds nothing running and refunds nothing more, so copper lands
        // exactly on its starting count.
        uimanager.SmeltCancel();
        Assert.Equal(copper, homebase.resourceCount[0]);
        Assert.False(smelting.smelterOn[0] || smelting.recipeSelectedBool[0]);
        Assert.True(uimanager.smeltNoRecipePanel[0].activeSelf);

        uimanager.SmeltSwitchToCraft();
        float bars = homebase.resourceCount[30];
        Choose(crafting, 0, 0);
        // Cancelling the crafter also returns its ingredients, so bars end where they were before
        // Choose.
        uimanager.SmeltCancel();

        Assert.Equal(bars, homebase.resourceCount[30]);
        Assert.False(crafting.smelterOn[0] || crafting.recipeSelectedBool[0]);
    }

    [Fact]
    public void OverdriveHalvesSmelterZerosTimeForHalfAgainTheOreAndRefundsWhatEachRunTook()
    {
        Homebase homebase = NewGameWith(0, 67);
        UIManager uimanager = Engine.Get<UIManager>();
        Smelting smelting = Engine.Get<Smelting>();
        float copper = homebase.resourceCount[0];
        uimanager.SmeltPanelOpen();
        Assert.True(smelting.overdriveObject.activeSelf);
        Choose(smelting, 0, 0);
        IntSelect.SmelterSelect(3);

        // Turning overdrive on while tile 0 runs refunds that run's 1000 copper and clears its
        // selection, so the tile has to be chosen again.
        smelting.OverdriveToggle();
        Assert.True(smelting.overdriveBool);
        Assert.Equal(copper, homebase.resourceCount[0]);
        Assert.False(smelting.recipeSelectedBool[0]);
        Assert.True(smelting.overdriveActiveTextObject.activeSelf);
        Choose(smelting, 0, 0);
        // Under overdrive the same recipe takes half as much ore again and half the time: 1000 ×
        // 1.5 = 1500 ore, and 20 s / 2 = 10 s.
        Assert.Equal(copper - 1500, homebase.resourceCount[0]);
        AssertEndsIn(10, smelting.smelterEndDate[0]);
        // Turning overdrive off refunds the 1500 that the overdriven run took.
        smelting.OverdriveToggle();

        Assert.False(smelting.overdriveBool);
        Assert.Equal(copper, homebase.resourceCount[0]);
        // Overdrive is switched back on before project 32 is researched, and
        // ingredientCountRequired[0, 0] must then read 800.
        smelting.OverdriveToggle();
        IntSelect.ProjectSelect(32);
        uimanager.ProjectDetailPanelOpen();
        Engine.Get<Projects>().ProjectUnlock();
        Assert.Equal(800, smelting.ingredientCountRequired[0, 0]);
    }

    [Fact]
    public void BuildingAndUnlockingAreRefusedWithoutEnoughCash()
    {
        Homebase homebase = NewGameWith(0, 2);
        UIManager uimanager = Engine.Get<UIManager>();
        Smelting smelting = Engine.Get<Smelting>();
        Crafting crafting = Engine.Get<Crafting>();
        // 2999 is one below the 3000 that smelt recipe 1 costs, and far below either tile price,
        // so every purchase below is refused and cash stays untouched.
        homebase.cash = 2999;
        uimanager.SmeltPanelOpen();
        IntSelect.SmelterSelect(1);
        IntSelect.RecipeSelect(1);
        smelting.SmelterUnlock();
        smelting.RecipeUnlock();
        uimanager.SmeltSwitchToCraft();
        // The crafter calls reuse the tile 1 and recipe 1 selection made before the tab switch.
        crafting.SmelterUnlock();
        crafting.RecipeUnlock();

        Assert.Equal(2999, homebase.cash);
        Assert.Equal(1, smelting.smeltersUnlocked);
        Assert.Equal(1, crafting.smeltersUnlocked);
        Assert.False(smelting.recipeUnlocked[1] || crafting.recipeUnlocked[1]);
        Assert.True(uimanager.smeltUnlockObject[1].activeSelf);
    }

    [Fact]
    public void ASmelterShortOfAnyIngredientTakesNothingAndStartsWhenItArrives()
    {
        Homebase homebase = NewGameWith(0);
        UIManager uimanager = Engine.Get<UIManager>();
        Smelting smelting = Engine.Get<Smelting>();
        // A second smelter tile is granted without buying it, so two recipes can be starved at
        // once.
        smelting.smeltersUnlocked = 2;
        // 500 is half of the 1000 that recipe 1 takes, and resource 35 is set to 1 so that recipe
        // 7 on tile 1 is short as well.
        homebase.resourceCount[1] = 500;
        homebase.resourceCount[35] = 1;
        float copperBars = homebase.resourceCount[30];
        uimanager.SmeltPanelOpen();
        Choose(smelting, 0, 1);
        Choose(smelting, 1, 7);
        Engine.Run(0.2f);
        Assert.False(smelting.smelterOn[0] || smelting.smelterOn[1]);
        Assert.True(smelting.recipeSelectedBool[0] && smelting.recipeSelectedBool[1]);
        Assert.Equal("OFF", uimanager.smeltSliderTimeText[0].text);
        // An unchanged resource 30 count is the check that a short tile takes nothing at all.
        Assert.Equal(copperBars, homebase.resourceCount[30]);

        // Raising the count to 1500 lets the waiting tile start without another tap; the start
        // takes 1000 and leaves 500.
        homebase.resourceCount[1] = 1500;
        Engine.Run(0.2f);

        Assert.True(smelting.smelterOn[0]);
        Assert.Equal(500, homebase.resourceCount[1]);
    }

    // Finishes station 0's run once a frame until a run yields two units; true if one did.
    static bool FinishRunsUntilADouble(Smelting station, int product)
    {
        Homebase homebase = Engine.Get<Homebase>();
        // The 200-run cap keeps the loop bounded, so a station that never doubles fails the check
        // instead of hanging.
        for (int run = 0; run < 200; run++)
        {
            float before = homebase.resourceCount[product];
            station.smelterEndDate[0] = DateTime.Now.AddSeconds(-1);
            Engine.Run(0.1f);
            // A normal finish adds one unit, so a difference of exactly two marks the extra unit.
            if (homebase.resourceCount[product] - before == 2)
            {
                return true;
            }
        }
        return false;
    }

    [Fact]
    public void TheSpecialistProjectsSometimesYieldASecondUnitAndSayWhichSpecialist()
    {
        Homebase homebase = NewGameWith(0, 2, 60, 61);
        UIManager uimanager = Engine.Get<UIManager>();
        Smelting smelting = Engine.Get<Smelting>();
        // 1e6 ore covers 200 runs of 1000 each (200000 in all), which the 100K start could not.
        homebase.resourceCount[0] = 1e6f;
        uimanager.SmeltPanelOpen();
        Choose(smelting, 0, 0);
        Assert.True(FinishRunsUntilADouble(smelting, 30));
        Assert.Equal("Smelt Specialist", smelting.smeltingSpecialistTopText.text);
        uimanager.SmeltSwitchToCraft();
        Choose(Engine.Get<Crafting>(), 0, 0);

        Assert.True(FinishRunsUntilADouble(Engine.Get<Crafting>(), 70));

        // The specialist banner lives on the Smelting object, and a crafter double switches its
        // text to the craft specialist.
        Assert.True(smelting.smeltingSpecialistObject.activeSelf);
        Assert.Equal("Craft Specialist", smelting.smeltingSpecialistTopText.text);
    }
}
