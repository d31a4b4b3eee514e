/*
 * Tests of the mining-and-shipping loop and the resource panel, run against a loaded scene through
 * the engine host. Each test starts from the constructor's new game and reads the shared Homebase,
 * Planets and UIManager instances. Trips are timed against the wall clock, so the tests move a
 * planet's trip forward with Fly instead of running frames. Most tests change cash or stock
 * directly, call the same methods the buttons call, then check the game state and the text shown
 * on screen. Several tests end by checking that no exception was recorded while frames ran.
 */
using System;
using EngineHost;
using Xunit;

/// <summary>
/// Planets, ships, mining and selling.
/// </summary>
public class PlanetsTests
{
    /// <summary>
    /// Taken from the engine after Scene.Load in the constructor, so every test reads and writes
    /// the live objects of its own new game.
    /// </summary>
    readonly Homebase homebase;
    readonly Planets planets;
    readonly UIManager uimanager;

    // A new game with the first planet unlocked by its tap (cash 99 left).
    public PlanetsTests()
    {
        Scene.Load();
        homebase = Engine.Get<Homebase>();
        planets = Engine.Get<Planets>();
        uimanager = Engine.Get<UIManager>();
        // Each test after this starts with cash 99, so the first planet cost 1 and planet 0 is the
        // selected planet.
        Scene.TapPlanet(0);
    }


    /// <summary>
    /// Mirrors one tap on a resource tile. The old tile's highlight is cleared before the selection
    /// changes, and the new tile is highlighted after it, so only one tile keeps the bright color.
    /// </summary>
    void TapResource(int resource)
    {
        uimanager.ResourcePanelColorUnselect();
        IntSelect.ResourceSelect(resource);
        uimanager.ResourcePanelColorSelect();
    }

    // Trips run on the wall clock: the planet's trip is moved this many seconds on, then a frame runs.
    void Fly(int planet, double seconds)
    {
        // Start and end move back by the same amount, so the trip's length is kept and only its
        // progress grows.
        planets.tripStartDate[planet] = planets.tripStartDate[planet].AddSeconds(-seconds);
        planets.tripEndDate[planet] = planets.tripEndDate[planet].AddSeconds(-seconds);
        Engine.Frame(0.05f);
    }

    [Fact]
    public void PlanetsMineTheirOresIntoTheirStock()
    {
        // Cash is raised so the tap on planet 1 unlocks it; its price is 200 (see the unlock
        // test).
        homebase.cash = 1000;
        Scene.TapPlanet(1);

        // After one second of frames, each stock should hold about one second's output, checked to
        // one decimal place.
        Engine.Run(1f);

        Assert.Equal(planets.planetResourcePerSec[1, 0], planets.planetResourceCount[1, 0], 1);
        Assert.Equal(planets.planetResourcePerSec[1, 1], planets.planetResourceCount[1, 1], 1);
        Assert.True(planets.planetResourceCount[0, 0] > 0);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShipsLoadAtHalfTripAndDeliverHomeAtTheEnd()
    {
        // The full round trip in seconds. Loading happens past half of it, and delivery happens at
        // its end.
        float total = planets.secondsToCompleteTripTotal[0];
        planets.planetResourceCount[0, 0] = 3;

        // Moves the trip 0.1 s past its midpoint. The whole stock of 3 goes onto the ship, because
        // it fits in the cargo, and the planet stock drops to about zero.
        Fly(0, total / 2 + 0.1);
        Assert.Equal(3, planets.resourceCountOnShip[0, 0]);
        Assert.True(planets.planetResourceCount[0, 0] < 0.1f);

        // The second half of the trip ends it. The 3 units reach home, the drop-off label shows
        // "3", the ship is empty again and a new trip is due about one trip length from now.
        Fly(0, total / 2);
        Assert.Equal(3, homebase.resourceCount[0]);
        Assert.Equal(3, homebase.resourceGatheredThisGalaxy[0]);
        Assert.Equal("3", planets.resourceDropOffText0[0].text);
        Assert.Equal(0, planets.resourceCountOnShip[0, 0]);
        Assert.False(planets.resourcesPickedUpBool[0]);
        Assert.InRange((planets.tripEndDate[0] - DateTime.Now).TotalSeconds, total - 0.5, total);
        Assert.Empty(Engine.Exceptions);
        // One second later, the drop-off label has faded to alpha 0.
        Engine.Run(1);
        Assert.Equal(0, planets.resourceDropOffText0[0].canvasRenderer.GetAlpha());
        // Resets the drop-off animation counter before another full trip. After that trip, the
        // label is back at full alpha.
        planets.resourceDropOffAnimationCounter = 0;
        Fly(0, total / 2 + 0.1);
        Fly(0, total / 2);
        Assert.Equal(1, planets.resourceDropOffText0[0].canvasRenderer.GetAlpha());
    }

    [Fact]
    public void APlanetPastMaxSpeedDeliversEverySecondInsteadOfTrips()
    {
        homebase.cash = 1000000;
        // Keeps upgrading until the past-max flag is set. The limit of 40 stops the loop if the
        // flag never comes up, and the assert after the loop then fails.
        for (int i = 0; i < 40 && !planets.planetSpeedPastMax[0]; i++)
        {
            planets.TravelSpeedUgrade();
            Engine.Frame(0.05f);
        }
        Assert.True(planets.planetSpeedPastMax[0]);
        Assert.True(Engine.Get<Spaceships>().sliderBackgroundObject[0].activeSelf);

        // The first two seconds let delivery settle into its per-second mode. Only the next two
        // seconds are measured, so the expected gain is 2 times the planet's per-second inflow, to
        // one decimal.
        Engine.Run(2f);
        float before = homebase.resourceCount[0];
        Engine.Run(2f);

        Assert.Equal(2 * planets.resourceInPerSecPlanet[0, 0], homebase.resourceCount[0] - before, 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void InRatesAddUpWhatEachPlanetShipsHome()
    {
        homebase.cash = 1000;
        Scene.TapPlanet(1);

        // Just over two seconds of frames run before the rates are read.
        Engine.Run(2.1f);

        // Ore 0 is mined on both unlocked planets, so its home rate is the sum of the two. Ore 1
        // comes only from planet 1.
        Assert.Equal(planets.planetResourcePerSec[0, 0] + planets.planetResourcePerSec[1, 0], homebase.resourceInPerSec[0], 4);
        Assert.Equal(planets.planetResourcePerSec[1, 1], homebase.resourceInPerSec[1], 4);
        // Nothing is sold, so in-minus-out for ore 1 equals its in rate.
        Assert.Equal(homebase.resourceInPerSec[1], homebase.resourceInMinusOutPerSec[1]);
    }

    [Fact]
    public void FlaggedResourcesAreSoldEverySecond()
    {
        homebase.resourceCount[0] = 50;
        // The long hold picks tile 0, and ResourceAutoSellChange sets auto-sell on that tile.
        IntSelect.ResourceSelectLongHold(0);
        homebase.ResourceAutoSellChange();

        Engine.Run(1.1f);

        Assert.Equal(0, homebase.resourceCount[0]);
        // The cash starts at 99 and each of the 50 units sells at resourceActualValue. At a value
        // of 1, the cash would be 149.
        Assert.Equal(99 + 50 * homebase.resourceActualValue[0], homebase.cash);
        Assert.Equal(50, homebase.resourceSoldThisGalaxy[0]);
        // The temporary auto-sell flag is cleared again after the toggle.
        Assert.False(homebase.resourceAutoSellBoolTemp);
    }

    [Fact]
    public void ASecondPlanetsTileUnlocksItOnceCashCoversItsPrice()
    {
        // 250 minus the price of 200 leaves the 50 asserted below.
        homebase.cash = 250;
        Scene.TapPlanet(1);

        Assert.True(planets.planetUnlocked[1]);
        Assert.Equal(50, homebase.cash);
        Assert.Equal(2, homebase.planetsUnlocked);
        Assert.True(homebase.resourceDiscovered[1]);
        // A new planet's first priority is ore 1.
        Assert.Equal(1, planets.planetResourcePriority1[1]);
        // With two planets unlocked, the game speed is 2.8. The recalculation test shows 2.2 with
        // three.
        Assert.Equal(2.8f, planets.gameSpeed);
        Assert.Equal("2. DRASTA", uimanager.planetNameText.text);
        Assert.True(planets.tripEndDate[1] > DateTime.Now);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ThePlanetPanelsArrowsSkipLockedPlanets()
    {
        homebase.cash = 1000;
        // Planets 0 and 2 are unlocked, and planet 1 stays locked because the cash left after
        // planet 2 is not enough.
        Scene.TapPlanet(2);
        Scene.TapPlanet(0);
        Assert.True(uimanager.planetPanelLeftArrowObject.activeSelf);

        // Moving right from 0 skips locked planet 1 and lands on 2. Moving right again wraps back
        // to 0, and moving left from 0 wraps to 2.
        uimanager.PlanetRightArrow();
        Assert.Equal(2, IntSelect.planetSelectInt);
        Assert.Equal("3. ANADIUS", uimanager.planetNameText.text);
        uimanager.PlanetRightArrow();
        Assert.Equal(0, IntSelect.planetSelectInt);
        uimanager.PlanetLeftArrow();
        Assert.Equal(2, IntSelect.planetSelectInt);

        uimanager.PlanetPanelClose();
        Assert.False(uimanager.planetPanel.activeSelf);
        Assert.False(uimanager.planetPanelOpenBool);
    }

    [Fact]
    public void MiningSpeedUpgradeBuysALevelAndRaisesTheMiningRate()
    {
        // Uses the planet selected in the constructor (0). Level 1 to 2 costs 5, so cash goes from
        // 99 to 94, and the next level is shown at $ 6.
        planets.MiningSpeedUpgrade();

        Assert.Equal(94, homebase.cash);
        Assert.Equal(2, planets.miningSpeedLevel[0]);
        Assert.Equal("Lv. 2", uimanager.miningSpeedLevelText.text);
        Assert.Equal("0.37 / sec", uimanager.miningSpeedText.text);
        Assert.Equal("$ 6", uimanager.miningSpeedUpgradeCostText.text);
        // The planet's ore-0 output per second is the mining speed itself.
        Assert.Equal(planets.miningSpeed[0], planets.planetResourcePerSec[0, 0]);
    }

    [Fact]
    public void ShipSpeedUpgradeRescalesTheRestOfTheTripInFlight()
    {
        homebase.cash = 1000;
        Scene.TapPlanet(1);
        float old = planets.secondsToCompleteTripTotal[1];
        // Puts planet 1 exactly half way through its old round trip.
        Fly(1, old / 2);

        planets.TravelSpeedUgrade();

        // The full round trip at the new speed: there and back, each taking distance / speed.
        float now = 2 * planets.planetDistance[1] / planets.speed[1];
        Assert.Equal(2, planets.speedLevel[1]);
        Assert.Equal("Lv. 2", uimanager.travelSpeedLevelText.text);
        Assert.Equal(planets.planetDistance[1] / planets.speed[1], planets.secondsToPlanet[1]);
        // Half of the old trip is already flown, and the remaining half now runs at the new speed.
        // For example, old 20 and new 10 give 10 s flown plus 5 s left, which is 15.
        Assert.Equal(now + (old - now) * 0.5f, planets.secondsToCompleteTripTotal[1], 1);
        // The start and end dates are moved so their span matches the new total, to 3 decimals.
        Assert.Equal(planets.secondsToCompleteTripTotal[1], (planets.tripEndDate[1] - planets.tripStartDate[1]).TotalSeconds, 3);
    }

    [Fact]
    public void CargoUpgradeLetsTheShipCarryMore()
    {
        // Planet 0's cargo goes to level 2 and holds 7. Level 1 held less, so the 12 in stock is
        // more than either level can carry.
        planets.CargoUgrade();
        planets.planetResourceCount[0, 0] = 12;
        Fly(0, planets.secondsToCompleteTripTotal[0] / 2 + 0.1);

        Assert.Equal(2, planets.cargoLevel[0]);
        Assert.Equal("7", uimanager.cargoText.text);
        Assert.Equal(planets.cargo[0], planets.resourceCountOnShip[0, 0]);
        // Only cargo[0] leaves the planet, and the rest stays in its stock.
        Assert.Equal(12 - planets.cargo[0], planets.planetResourceCount[0, 0], 1);
    }

    [Fact]
    public void APriorityTapMakesTheShipLoadThatResourceFirst()
    {
        // Project 8 shows the priority stars in the planet panel. Before the change, the star is
        // on ore 1, the default first priority.
        Engine.Get<Projects>().projectUnlockedBool[8] = true;
        homebase.cash = 1000;
        Scene.TapPlanet(1);
        Assert.True(uimanager.priorityCheckboxStar[1].activeSelf);

        // Swaps the priorities, so ore 0 becomes first and ore 1 second.
        uimanager.PlanetResourcePriorityChange0();
        planets.planetResourceCount[1, 0] = 10;
        planets.planetResourceCount[1, 1] = 10;
        // With 10 of each ore in stock, the ship loads 5 of the first-priority ore and none of the
        // second.
        Fly(1, planets.secondsToCompleteTripTotal[1] / 2 + 0.1);

        Assert.Equal(0, planets.planetResourcePriority1[1]);
        Assert.Equal(1, planets.planetResourcePriority2[1]);
        Assert.True(uimanager.priorityCheckboxStar[0].activeSelf);
        Assert.False(uimanager.priorityCheckboxStar[1].activeSelf);
        Assert.Equal(5, planets.resourceCountOnShip[1, 0]);
        Assert.Equal(0, planets.resourceCountOnShip[1, 1]);
    }

    [Fact]
    public void TheResourcePanelShowsTheTappedTileAndItsSlider()
    {
        homebase.cash = 1000;
        Scene.TapPlanet(1);
        homebase.resourceCount[1] = 10;
        uimanager.ResourcePanelOpen();
        TapResource(1);
        // Setting the slider to half of the 10 held gives 5 units, and those 5 units are worth $
        // 10, which is 2 per unit of ore 1.
        uimanager.resourceSlider.value = 0.5f;

        Assert.True(uimanager.resourcePanel.activeSelf);
        Assert.Equal(uimanager.brightBlueColor, uimanager.resourceTileImage[1].color);
        Assert.False(uimanager.resourceSellPanelCoverObject.activeSelf);
        Assert.Equal("5", uimanager.resourceSliderAmountText.text);
        Assert.Equal("$ 10", uimanager.resourceSliderAmountValueText.text);

        // The alloy view clears the ore sale selection and covers the sell controls.
        uimanager.ResourcePanelSwitchToAlloy();
        Assert.False(uimanager.resourceSellSelectedBool);
        Assert.True(uimanager.resourceSellPanelCoverObject.activeSelf);
        // Calling open while the panel is showing closes it.
        uimanager.ResourcePanelOpen();
        Assert.False(uimanager.resourcePanel.activeSelf);
    }

    [Fact]
    public void SellingTurnsTheSlidersAmountIntoCash()
    {
        homebase.resourceCount[0] = 20;
        uimanager.ResourcePanelOpen();
        TapResource(0);
        uimanager.resourceSlider.value = 1;

        // The slider at 1 sells all 20 units. The cash rises from 99 to 119, which is 1 per unit
        // of ore 0.
        uimanager.SellResources();

        Assert.Equal(119, homebase.cash);
        Assert.Equal(0, homebase.resourceCount[0]);
        Assert.Equal(20, homebase.resourceSoldTotal[0]);
        Assert.Equal(20, homebase.oresSoldValueTotalThisGalaxy);
        Assert.Equal("0", uimanager.resourceSliderAmountText.text);
    }

    [Fact]
    public void ALongHoldTogglesAutoSellOnTheTile()
    {
        homebase.resourceCount[0] = 5;
        uimanager.ResourcePanelOpen();
        TapResource(0);

        IntSelect.ResourceSelectLongHold(0);
        // After 0.2 s of frames, the tile shows "Auto" and the manual slider and sell button are
        // turned off.
        homebase.ResourceAutoSellChange();
        Engine.Run(0.2f);
        Assert.True(homebase.resourceAutoSellActive[0]);
        Assert.True(homebase.autoSellResourceCompletedOnceBool);
        Assert.Equal("Auto", uimanager.resourceCountText[0].text);
        Assert.False(homebase.resourceSliderObject.activeSelf);
        Assert.False(homebase.resourceSellButton.interactable);

        // A second call, with no new long hold, turns auto-sell off for the same tile.
        homebase.ResourceAutoSellChange();
        Assert.False(homebase.resourceAutoSellActive[0]);
    }

    [Fact]
    public void TheDetailButtonTogglesThePanelOfTheSelectedResource()
    {
        ResourceDetail detail = Engine.Get<ResourceDetail>();
        // Project 47 shows the detail button on the resource panel.
        Engine.Get<Projects>().projectUnlockedBool[47] = true;
        homebase.resourceDiscovered[1] = true;
        homebase.resourceGatheredThisGalaxy[1] = 7;
        uimanager.ResourcePanelOpen();
        Assert.True(detail.resourceDetailOpenButtonObject.activeSelf);

        // Opens the detail panel first. The later tile tap switches it to ore 1, whose first stat
        // is the 7 gathered this galaxy.
        detail.ResourceDetailButtonTap();
        TapResource(1);
        Assert.True(detail.resourceDetailPanel.activeSelf);
        Assert.Equal("Iron", detail.resourceName.text);
        Assert.Equal("7", detail.statText[0].text);

        detail.ResourceDetailButtonTap();
        Assert.False(detail.resourceDetailPanel.activeSelf);
    }

    // Rules and error paths

    [Fact]
    public void TapsAndUpgradesAreRefusedWithoutEnoughCash()
    {
        // With the 99 left from the constructor, planet 1's price of 200 is not met, and the cash
        // is unchanged.
        Scene.TapPlanet(1);
        Assert.False(planets.planetUnlocked[1]);
        Assert.Equal(99, homebase.cash);

        // 4 is below the mining upgrade's first cost of 5. None of the three upgrades buys a level
        // or spends cash, and the upgrade button is disabled.
        homebase.cash = 4;
        Scene.TapPlanet(0);
        planets.MiningSpeedUpgrade();
        planets.TravelSpeedUgrade();
        planets.CargoUgrade();

        Assert.Equal(4, homebase.cash);
        Assert.Equal(1, planets.miningSpeedLevel[0]);
        Assert.Equal(1, planets.speedLevel[0]);
        Assert.Equal(1, planets.cargoLevel[0]);
        Assert.False(uimanager.planetUpgradeButton[0].interactable);
    }

    [Fact]
    public void RecalculatingAPlanetGivesItsOwnTripTimeTheNewGameSpeed()
    {
        homebase.cash = 1000;
        Scene.TapPlanet(1);
        // The third planet lowers the game speed from 2.8 to 2.2.
        Scene.TapPlanet(2);
        Assert.Equal(2.2f, planets.gameSpeed);

        // Tapping the unlocked planet 1 again recalculates its trip, so its total becomes the
        // plain round trip at the new game speed.
        Scene.TapPlanet(1);

        Assert.Equal(2 * planets.planetDistance[1] / planets.speed[1], planets.secondsToCompleteTripTotal[1], 4);
    }

    [Fact]
    public void ShippingLimitedPlanetsGiveTheirCapacityToTheFirstPriority()
    {
        homebase.cash = 10000;
        Scene.TapPlanet(1);
        // Planet 1 is the selected planet after its tap, so twelve mining upgrades raise its
        // output past what its ship carries.
        for (int i = 0; i < 12; i++)
        {
            planets.MiningSpeedUpgrade();
        }

        Engine.Run(2.1f);

        Assert.True(planets.planetShippingLimited[1]);
        // When a planet is limited by shipping, its whole shipping capacity counts as inflow for
        // ore 1, the first priority on planet 1.
        Assert.Equal(planets.planetShippingValuePerSec[1], planets.resourceInPerSecPlanet[1, 1]);
    }

    [Fact]
    public void TheProjectYieldBonusMovesWithTheFirstPriority()
    {
        // Projects 8 and 58 unlock the priority stars and the yield bonus.
        Engine.Get<Projects>().projectUnlockedBool[8] = true;
        Engine.Get<Projects>().projectUnlockedBool[58] = true;
        homebase.cash = 1000;
        Scene.TapPlanet(1);
        Assert.Equal(35, planets.planetResourceYield[1, 1]);

        uimanager.PlanetResourcePriorityChange0();

        // Ore 1 drops from 35 to 20 when it loses first priority, so the bonus is 15 points. The
        // 95 of ore 0 includes that bonus, and the label shows the same value.
        Assert.Equal(95, planets.planetResourceYield[1, 0]);
        Assert.Equal(20, planets.planetResourceYield[1, 1]);
        Assert.Equal("95%", uimanager.planetResourceYieldText[0].text);
    }

    [Fact]
    public void ASaleSellsAtLeastOneUnitButNothingFromAnEmptyStock()
    {
        homebase.resourceDiscovered[1] = true;
        homebase.resourceCount[0] = 20;
        uimanager.ResourcePanelOpen();
        TapResource(0);
        // A slider at 0 still gives an amount of 1.
        uimanager.resourceSlider.value = 0;
        Assert.Equal(1, uimanager.resourceSliderAmount);

        TapResource(1);
        Engine.Run(0.2f);
        // Ore 1 is discovered but has no stock, so this sale changes neither the cash nor the sold
        // total.
        uimanager.SellResources();

        Assert.Equal(99, homebase.cash);
        Assert.Equal(0, homebase.resourceCount[1]);
        Assert.Equal(0, homebase.resourceSoldTotal[1]);
    }
}
