/*
 * Runs the per-planet mining economy of a Unity scene. It fills a fixed table of planets, works
 * out each planet's mining rate, ship speed and cargo from upgrade levels and many bonus factors,
 * and drives the timed ship round trips that carry mined stock home. A coroutine adds mined
 * resources to each planet every 0.1 s. Update checks the trip dates every frame, loading the ship
 * halfway through a trip and unloading it at the end. A second coroutine estimates every 2 s what
 * really reaches home per second. Most per-planet methods read their planet index from a shared
 * field (c for rates, l for trips) or from IntSelect.planetSelectInt, so callers set that first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Every per-planet array is indexed by planet number, and two-dimensional ones take a resource
/// slot from 0 to 2 as their second index. Rates that include gameSpeed have a matching ...Visible
/// field that divides it back out for display.
/// </summary>
public class Planets: MonoBehaviour {

    /// <summary>
    /// Links to the other game systems that this class reads bonuses from or pushes updates to.
    /// None of them is assigned in this class, so each one must be set before the first method that
    /// uses it runs.
    /// </summary>
    public Homebase homebase;
    public Spaceships spaceships;
    public UIManager uiManager;
    public SaveLoad saveLoad;
    public Sounds sounds;
    public Boosts boosts;
    public Rovers rovers;
    public Managers managers;
    public Smelting smelting;
    public Crafting crafting;
    public Projects projects;
    public Colonize colonize;
    public Prestige prestige;
    public Tasks tasks;
    public Dialogue dialogue;
    public Beacon beacon;

    /// <summary>
    /// These arrays are sized outside this class. PlanetsInitialization writes indices up to 53 in
    /// planetName, planetDistance, planetResourcesAvailable, planetUnlockPrice and the three
    /// cost-base arrays, so each of them needs at least 54 entries.
    /// </summary>
    public string[] planetName;
    public float[] planetUnlockPrice;
    public bool[] planetUnlocked;

    public int[] planetResourcesAvailable;
    /// <summary>
    /// The two-dimensional arrays have 60 rows of 3 slots. Column x of row p holds the resource
    /// type mined in slot x. That type indexes homebase.resourceBaseValue, homebase.resourceCount,
    /// the gathered tallies and uiManager.resourceSpriteArray. Slots at or above
    /// planetResourcesAvailable keep type 0.
    /// </summary>
    public int[,] planetResource = new int[60, 3];
    /// <summary>
    /// Percent of the planet's mining speed that goes to each slot, used as miningSpeed * yield /
    /// 100. With a mining speed of 2.95, an 80/20 split gives 2.36 and 0.59 per second.
    /// </summary>
    public int[,] planetResourceYield = new int[60, 3];

    /// <summary>
    /// Mined stock waiting on the planet. PlanetMineFunction adds to it, and ResourcePickUp and
    /// PlanetSpeedMaxFunction take from it.
    /// </summary>
    public float[,] planetResourceCount = new float[60, 3];
    public Text[,] planetResourceText = new Text[60, 3];
    /// <summary>
    /// Per-second mining rate for each slot, with gameSpeed included. The Visible twin divides
    /// gameSpeed out.
    /// </summary>
    public float[,] planetResourcePerSec = new float[60, 3];
    public float[,] planetResourcePerSecVisible = new float[60, 3];
    public Text[,] planetResourcePerSecText = new Text[60, 3];
    /// <summary>
    /// Used with speed to get the one-way travel time as distance / speed.
    /// </summary>
    public float[] planetDistance;

    /// <summary>
    /// secondsToPlanet is the one-way time and secondsToCompleteTripTotal is twice that. Timers
    /// rewrites secondsToCompleteTripLeft each frame from tripEndDate.
    /// </summary>
    public float[] secondsToPlanet;
    public float[] secondsToCompleteTripTotal;
    public float[] secondsToCompleteTripLeft;
    /// <summary>
    /// What the ship carries per slot, from pickup at the halfway point until drop-off.
    /// ResourceDropOff resets it to 0, and the partial pickups rely on that because they add to it
    /// instead of assigning it.
    /// </summary>
    public float[,] resourceCountOnShip = new float[60, 3];
    public float[] tripPercentComplete;

    /// <summary>
    /// Trips are timed by wall-clock dates rather than by a countdown, so progress is measured
    /// against DateTime.Now and not frame time. StartTrips adjusts these dates using the time since
    /// the game was closed.
    /// </summary>
    public DateTime[] tripStartDate = new DateTime[60];
    public DateTime[] tripEndDate = new DateTime[60];
    public TimeSpan[] timespanToCompleteTripTotal = new TimeSpan[60];
    public TimeSpan[] timespanToCompleteTripCurrent = new TimeSpan[60];
    /// <summary>
    /// Scratch value, written only by RecalculateSpecificRouteTimer.
    /// </summary>
    public float newSecondsToCompleteTripTotal;

    /// <summary>
    /// Levels start at 1. After initialization the cost base is 5% of the unlock price, and the
    /// cost field holds the price of the next level.
    /// </summary>
    public float[] miningSpeed;
    public float[] miningSpeedVisible;
    public int[] miningSpeedLevel;
    public float[] miningSpeedUpgradeCostBase;
    public float[] miningSpeedUpgradeCost;

    public float[] speed;
    public float[] speedVisible;
    public int[] speedLevel;
    public float[] speedUpgradeCost;
    public float[] speedUpgradeCostBase;

    public float[] cargo;
    public float[] cargoVisible;
    public int[] cargoLevel;
    public float[] cargoUpgradeCost;
    public float[] cargoUpgradeCostBase;

    /// <summary>
    /// Cached WaitForSeconds objects can be yielded again and again without creating a new one each
    /// time. PlanetMineFunction yields timer1, which waits 0.1 s.
    /// </summary>
    public WaitForSeconds timer0 = new WaitForSeconds(0.02f);
    public WaitForSeconds timer1 = new WaitForSeconds(0.1f);
    public WaitForSeconds timer2 = new WaitForSeconds(0.5f);
    public WaitForSeconds timer3 = new WaitForSeconds(1f);
    public WaitForSeconds timer4 = new WaitForSeconds(0.0167f);

    public int a;
    public int b;
    public int c;
    public int d;
    public int i;
    public int l;
    public int m;
    public int n;
    public int u;
    public int y;
    public int z;
    public int ab;

    /// <summary>
    /// ResourcePickUp sets this flag and ResourceDropOff clears it. It makes a trip load cargo
    /// once, not on every frame of the trip's second half.
    /// </summary>
    public bool[] resourcesPickedUpBool;
    /// <summary>
    /// Scratch for the cargo room still free during a partial pickup.
    /// </summary>
    public float cargoTempLeftover;

    /// <summary>
    /// Sum of the three upgrade levels, so a fresh planet has a level of 3.
    /// </summary>
    public int[] planetTotalLevel;

    /// <summary>
    /// Slot numbers from 0 to 2, in the order cargo is filled when it cannot take everything.
    /// SetDefaultPriority and SetNewPriorities write them, and ResourceRealShippingPlanetCalc uses
    /// them to share out shipping capacity.
    /// </summary>
    public int[] planetResourcePriority1;
    public int[] planetResourcePriority2;
    public int[] planetResourcePriority3;

    public float[,] planetResourceProductionPerSec;

    /// <summary>
    /// Estimated per-second arrival at home for each slot. ResourceRealShippingPlanetCalc rewrites
    /// it every 2 s, and PlanetSpeedMaxFunction moves this amount each second for fast-mode
    /// planets.
    /// </summary>
    public float[,] resourceInPerSecPlanet = new float[60, 3];
    public float[,] resourceOutPerSecPlanet = new float[60, 3];

    /// <summary>
    /// Per planet these hold mining output valued at resource base values, shipping capacity per
    /// second, and the smaller of the two. The total adds up the actual values of unlocked planets.
    /// </summary>
    public float[] planetValueProductionPerSec;
    public float[] planetShippingValuePerSec;
    public float[] planetActualValuePerSec;
    public float[] cashSpentOnPlanetUpgrades;
    public float allPlanetActualValuePerSec;

    /// <summary>
    /// For each planet whose values have been computed, exactly one of the pair is true. A planet
    /// counts as mine-limited when shipping keeps up with or exceeds production.
    /// </summary>
    public bool[] planetMineLimited;
    public bool[] planetShippingLimited;

    /// <summary>
    /// Six matching pop-up sets, numbered 0 to 5, which ResourceDropOffAnimation uses in turn. Each
    /// set has a parent object, a transform, and three text, image and box entries, one per
    /// resource slot.
    /// </summary>
    public GameObject resourceDropOffTextObject0;
    public Image resourceDropOffTextObjectImage0;
    public Transform resourceDropOffTextObjectTransform0;
    public Text[] resourceDropOffText0;
    public Image[] resourceDropOffImage0;
    public GameObject[] resourceDropOffTextBox0;

    public GameObject resourceDropOffTextObject1;
    public Image resourceDropOffTextObjectImage1;
    public Transform resourceDropOffTextObjectTransform1;
    public Text[] resourceDropOffText1;
    public GameObject[] resourceDropOffTextBox1;
    public Image[] resourceDropOffImage1;

    public GameObject resourceDropOffTextObject2;
    public Image resourceDropOffTextObjectImage2;
    public Transform resourceDropOffTextObjectTransform2;
    public Text[] resourceDropOffText2;
    public GameObject[] resourceDropOffTextBox2;
    public Image[] resourceDropOffImage2;

    public GameObject resourceDropOffTextObject3;
    public Image resourceDropOffTextObjectImage3;
    public Transform resourceDropOffTextObjectTransform3;
    public Text[] resourceDropOffText3;
    public GameObject[] resourceDropOffTextBox3;
    public Image[] resourceDropOffImage3;

    public GameObject resourceDropOffTextObject4;
    public Image resourceDropOffTextObjectImage4;
    public Transform resourceDropOffTextObjectTransform4;
    public Text[] resourceDropOffText4;
    public GameObject[] resourceDropOffTextBox4;
    public Image[] resourceDropOffImage4;

    public GameObject resourceDropOffTextObject5;
    public Image resourceDropOffTextObjectImage5;
    public Transform resourceDropOffTextObjectTransform5;
    public Text[] resourceDropOffText5;
    public GameObject[] resourceDropOffTextBox5;
    public Image[] resourceDropOffImage5;

    /// <summary>
    /// The next pop-up set to use. It cycles through 0 to 5 and wraps back to 0.
    /// </summary>
    public int resourceDropOffAnimationCounter;

    /// <summary>
    /// Per-planet positions that the drop-off pop-up is moved to.
    /// </summary>
    public Transform[] shipHomeTransform;

    /// <summary>
    /// Multiplier built into miningSpeed directly and into speed doubled.
    /// ChangeBeginningTimerAdjustment sets it from the unlock count, and the GameSpeed methods set
    /// it to fixed values.
    /// </summary>
    public float gameSpeed;

    /// <summary>
    /// managerAssignedBool says whether a planet has a manager, and managerAssignedInt says which
    /// entry of the managers arrays applies to it. managerBonus is scratch that each rate
    /// calculation overwrites.
    /// </summary>
    public bool[] managerAssignedBool;
    public float managerBonus;

    public int[] managerAssignedInt;

    /// <summary>
    /// Each of these is a factor for one stat that is 1 when its bonus is inactive. The
    /// TotalBonusCalc methods rebuild them before every rate calculation.
    /// </summary>
    public float mineProjectBonus;
    public float speedProjectBonus;
    public float cargoProjectBonus;

    public float mineTotalBonus;
    public float speedTotalBonus;
    public float cargoTotalBonus;

    public float mineStarterBundleBonus;
    public float speedStarterBundleBonus;
    public float cargoStarterBundleBonus;

    public float mineEpicBundleBonus;
    public float speedEpicBundleBonus;
    public float cargoEpicBundleBonus;

    public float mineAdBoostBonus;

    /// <summary>
    /// Highest unlocked planet index. The per-planet loops run up to and including it and skip
    /// locked planets below it.
    /// </summary>
    public int bestPlanetUnlocked;
    public int bestPlanetUnlockedEver;
    /// <summary>
    /// Only ever raised, by CalculateHighMineRatePlanet.
    /// </summary>
    public float highestCurrentMineRate;

    /// <summary>
    /// True while a planet's round trip is shorter than 0.25 s. Such planets skip the timed trip in
    /// Timers and ship through PlanetSpeedMaxFunction instead.
    /// </summary>
    public bool[] planetSpeedPastMax;
    /// <summary>
    /// Any GameSpeed method above 1x sets this flag, and GameSpeed1x clears it.
    /// </summary>
    public bool gameSpeedCheatActiveBool;

    public Button[] planetButton;
    public GameObject upgradeDescriptionPanel;

    /// <summary>
    /// Fills the planet table and then prepares the derived state. The order of the closing calls
    /// matters: BestPlanetUnlockedCalc sets homebase.planetsUnlocked, and
    /// ChangeBeginningTimerAdjustment reads it to choose gameSpeed.
    /// </summary>
    public void PlanetsInitialization() {

        // locked planets start at level 1
        for (int x = 0; x < planetUnlocked.Length; x++) {
            // Locked planets are reset to level 1 because the rate and cost formulas use level -
            // 1. At level 1 they give base mining 0.25, speed 1, cargo 5 and a cost factor of
            // 1.3^0 = 1. Unlocked planets keep the levels they already have.
            if (!planetUnlocked[x]) {
                miningSpeedLevel[x] = 1;
                speedLevel[x] = 1;
                cargoLevel[x] = 1;
            }
        }

        //! planet0
        planetName[0] = "BALOR";
        // Each planet block sets distance, slot count, resource type and yield per slot, and
        // unlock price. The cost bases written in each block are all replaced by the loop after
        // the table.
        planetDistance[0] = 18;
        planetResourcesAvailable[0] = 1;
        planetResource[0, 0] = 0;
        // A single-slot planet sends its whole mining rate to slot 0.
        planetResourceYield[0, 0] = 100;

        miningSpeedUpgradeCostBase[0] = 2;
        speedUpgradeCostBase[0] = 2;
        cargoUpgradeCostBase[0] = 2;
        planetUnlockPrice[0] = 100;

        //! planet1
        planetName[1] = "DRASTA";
        planetDistance[1] = 19;
        planetResourcesAvailable[1] = 2;
        planetResource[1, 0] = 0;
        planetResource[1, 1] = 1;
        // Slot 0 gets 80% of the mining rate and slot 1 gets 20%.
        planetResourceYield[1, 0] = 80;
        planetResourceYield[1, 1] = 20;

        miningSpeedUpgradeCostBase[1] = 3;
        speedUpgradeCostBase[1] = 3;
        cargoUpgradeCostBase[1] = 3;
        planetUnlockPrice[1] = 200;

        //! planet2
        planetName[2] = "ANADIUS";
        planetDistance[2] = 19;
        planetResourcesAvailable[2] = 2;
        planetResource[2, 0] = 0;
        planetResource[2, 1] = 1;
        planetResourceYield[2, 0] = 50;
        planetResourceYield[2, 1] = 50;

        miningSpeedUpgradeCostBase[2] = 6;
        speedUpgradeCostBase[2] = 6;
        cargoUpgradeCostBase[2] = 6;
        planetUnlockPrice[2] = 500;

        //! planet3
        planetName[3] = "DHOLEN";
        planetDistance[3] = 19;
        planetResourcesAvailable[3] = 2;
        planetResource[3, 0] = 1;
        planetResource[3, 1] = 2;
        planetResourceYield[3, 0] = 80;
        planetResourceYield[3, 1] = 20;

        miningSpeedUpgradeCostBase[3] = 10;
        speedUpgradeCostBase[3] = 10;
        cargoUpgradeCostBase[3] = 10;
        planetUnlockPrice[3] = 1250;

        //! planet4
        planetName[4] = "VERR";
        planetDistance[4] = 20;
        // A three-slot planet. Its yields of 50, 30 and 20 split a mining rate of 2 into 1, 0.6
        // and 0.4 per second.
        planetResourcesAvailable[4] = 3;
        planetResource[4, 0] = 2;
        planetResource[4, 1] = 1;
        planetResource[4, 2] = 0;
        planetResourceYield[4, 0] = 50;
        planetResourceYield[4, 1] = 30;
        planetResourceYield[4, 2] = 20;

        miningSpeedUpgradeCostBase[4] = 19;
        speedUpgradeCostBase[4] = 19;
        cargoUpgradeCostBase[4] = 19;
        planetUnlockPrice[4] = 5000;

        //! planet5
        planetName[5] = "NEWTON";
        planetDistance[5] = 21;
        planetResourcesAvailable[5] = 1;
        planetResource[5, 0] = 2;
        planetResourceYield[5, 0] = 100;

        miningSpeedUpgradeCostBase[5] = 32;
        speedUpgradeCostBase[5] = 32;
        cargoUpgradeCostBase[5] = 32;
        planetUnlockPrice[5] = 9000;

        //! planet6
        planetName[6] = "WIDOW";
        planetDistance[6] = 22;
        planetResourcesAvailable[6] = 3;
        planetResource[6, 0] = 1;
        planetResource[6, 1] = 0;
        planetResource[6, 2] = 3;
        planetResourceYield[6, 0] = 40;
        planetResourceYield[6, 1] = 40;
        planetResourceYield[6, 2] = 20;

        miningSpeedUpgradeCostBase[6] = 57;
        speedUpgradeCostBase[6] = 57;
        cargoUpgradeCostBase[6] = 57;
        planetUnlockPrice[6] = 15000;

        //planet7
        planetName[7] = "ACHERON";
        planetDistance[7] = 23;
        planetResourcesAvailable[7] = 2;
        planetResource[7, 0] = 3;
        planetResource[7, 1] = 0;
        planetResourceYield[7, 0] = 60;
        planetResourceYield[7, 1] = 40;

        miningSpeedUpgradeCostBase[7] = 103;
        speedUpgradeCostBase[7] = 103;
        cargoUpgradeCostBase[7] = 103;
        planetUnlockPrice[7] = 25000;

        //planet8
        planetName[8] = "YANGTZE";
        planetDistance[8] = 23;
        planetResourcesAvailable[8] = 2;
        planetResource[8, 0] = 3;
        planetResource[8, 1] = 4;
        planetResourceYield[8, 0] = 80;
        planetResourceYield[8, 1] = 20;

        miningSpeedUpgradeCostBase[8] = 186;
        speedUpgradeCostBase[8] = 186;
        cargoUpgradeCostBase[8] = 186;
        planetUnlockPrice[8] = 40000;

        //planet9
        planetName[9] = "SOLVEIG";
        planetDistance[9] = 25;
        planetResourcesAvailable[9] = 3;
        planetResource[9, 0] = 4;
        planetResource[9, 1] = 3;
        planetResource[9, 2] = 2;
        planetResourceYield[9, 0] = 50;
        planetResourceYield[9, 1] = 30;
        planetResourceYield[9, 2] = 20;

        miningSpeedUpgradeCostBase[9] = 334;
        speedUpgradeCostBase[9] = 334;
        cargoUpgradeCostBase[9] = 334;
        planetUnlockPrice[9] = 75000;

        //planet10
        planetName[10] = "IMIR";
        planetDistance[10] = 26;
        planetResourcesAvailable[10] = 1;
        planetResource[10, 0] = 4;
        planetResourceYield[10, 0] = 100;

        miningSpeedUpgradeCostBase[10] = 602;
        speedUpgradeCostBase[10] = 602;
        cargoUpgradeCostBase[10] = 602;
        planetUnlockPrice[10] = 150000;

        //planet11
        planetName[11] = "RELIC";
        planetDistance[11] = 28;
        planetResourcesAvailable[11] = 3;
        planetResource[11, 0] = 2;
        planetResource[11, 1] = 3;
        planetResource[11, 2] = 5;
        planetResourceYield[11, 0] = 45;
        planetResourceYield[11, 1] = 35;
        planetResourceYield[11, 2] = 20;

        miningSpeedUpgradeCostBase[11] = 1083;
        speedUpgradeCostBase[11] = 1083;
        cargoUpgradeCostBase[11] = 1083;
        planetUnlockPrice[11] = 250000;

        //planet12
        planetName[12] = "NITH";
        planetDistance[12] = 30;
        planetResourcesAvailable[12] = 2;
        planetResource[12, 0] = 5;
        planetResource[12, 1] = 4;
        planetResourceYield[12, 0] = 80;
        planetResourceYield[12, 1] = 20;

        miningSpeedUpgradeCostBase[12] = 1949;
        speedUpgradeCostBase[12] = 1949;
        cargoUpgradeCostBase[12] = 1949;
        planetUnlockPrice[12] = 400000;

        //planet13
        planetName[13] = "BATALLA";
        planetDistance[13] = 33;
        planetResourcesAvailable[13] = 3;
        planetResource[13, 0] = 0;
        planetResource[13, 1] = 1;
        planetResource[13, 2] = 6;
        planetResourceYield[13, 0] = 40;
        planetResourceYield[13, 1] = 40;
        planetResourceYield[13, 2] = 20;

        miningSpeedUpgradeCostBase[13] = 3508;
        speedUpgradeCostBase[13] = 3508;
        cargoUpgradeCostBase[13] = 3508;
        planetUnlockPrice[13] = 800000;

        //planet14
        planetName[14] = "MICAH";
        planetDistance[14] = 35;
        planetResourcesAvailable[14] = 2;
        planetResource[14, 0] = 6;
        planetResource[14, 1] = 5;
        planetResourceYield[14, 0] = 50;
        planetResourceYield[14, 1] = 50;

        miningSpeedUpgradeCostBase[14] = 6398;
        speedUpgradeCostBase[14] = 6398;
        cargoUpgradeCostBase[14] = 6398;
        planetUnlockPrice[14] = 1500000;

        //planet15
        planetName[15] = "PRANAS";
        planetDistance[15] = 37;
        planetResourcesAvailable[15] = 1;
        planetResource[15, 0] = 6;
        planetResourceYield[15, 0] = 100;

        miningSpeedUpgradeCostBase[15] = 11367;
        speedUpgradeCostBase[15] = 11367;
        cargoUpgradeCostBase[15] = 11367;
        planetUnlockPrice[15] = 3000000;

        //planet16
        planetName[16] = "CASTELLUS";
        planetDistance[16] = 40;
        planetResourcesAvailable[16] = 3;
        planetResource[16, 0] = 4;
        planetResource[16, 1] = 3;
        planetResource[16, 2] = 7;
        planetResourceYield[16, 0] = 40;
        planetResourceYield[16, 1] = 35;
        planetResourceYield[16, 2] = 25;

        miningSpeedUpgradeCostBase[16] = 20461;
        speedUpgradeCostBase[16] = 20461;
        cargoUpgradeCostBase[16] = 20461;
        planetUnlockPrice[16] = 6000000;

        //planet17
        planetName[17] = "GORGON";
        planetDistance[17] = 40;
        planetResourcesAvailable[17] = 2;
        planetResource[17, 0] = 7;
        planetResource[17, 1] = 2;
        planetResourceYield[17, 0] = 80;
        planetResourceYield[17, 1] = 20;

        miningSpeedUpgradeCostBase[17] = 36829;
        speedUpgradeCostBase[17] = 36829;
        cargoUpgradeCostBase[17] = 36829;
        planetUnlockPrice[17] = 12000000;

        //planet18
        planetName[18] = "PARNITHA";
        planetDistance[18] = 45;
        planetResourcesAvailable[18] = 2;
        planetResource[18, 0] = 6;
        planetResource[18, 1] = 8;
        planetResourceYield[18, 0] = 70;
        planetResourceYield[18, 1] = 30;

        miningSpeedUpgradeCostBase[18] = 68134;
        speedUpgradeCostBase[18] = 68134;
        cargoUpgradeCostBase[18] = 68134;
        planetUnlockPrice[18] = 25000000;

        //planet19
        planetName[19] = "ORISONI";
        planetDistance[19] = 48;
        planetResourcesAvailable[19] = 2;
        planetResource[19, 0] = 8;
        planetResource[19, 1] = 7;
        planetResourceYield[19, 0] = 70;
        planetResourceYield[19, 1] = 30;

        miningSpeedUpgradeCostBase[19] = 129454;
        speedUpgradeCostBase[19] = 129454;
        cargoUpgradeCostBase[19] = 129454;
        planetUnlockPrice[19] = 50000000;

        //planet20
        planetName[20] = "THESEUS";
        planetDistance[20] = 51;
        planetResourcesAvailable[20] = 1;
        planetResource[20, 0] = 8;
        planetResourceYield[20, 0] = 100;

        miningSpeedUpgradeCostBase[20] = 252435;
        speedUpgradeCostBase[20] = 252435;
        cargoUpgradeCostBase[20] = 252435;
        // Prices are floats, which keep about seven significant digits, so large prices are stored
        // only to that accuracy.
        planetUnlockPrice[20] = 100000000;

        //planet21
        planetName[21] = "ZELENE";
        planetDistance[21] = 54;
        planetResourcesAvailable[21] = 2;
        planetResource[21, 0] = 5;
        planetResource[21, 1] = 9;
        planetResourceYield[21, 0] = 70;
        planetResourceYield[21, 1] = 30;

        miningSpeedUpgradeCostBase[21] = 504870;
        speedUpgradeCostBase[21] = 504870;
        cargoUpgradeCostBase[21] = 504870;
        planetUnlockPrice[21] = 200000000;

        //planet22
        planetName[22] = "HAN";
        planetDistance[22] = 57;
        planetResourcesAvailable[22] = 3;
        planetResource[22, 0] = 9;
        planetResource[22, 1] = 7;
        planetResource[22, 2] = 6;
        planetResourceYield[22, 0] = 70;
        planetResourceYield[22, 1] = 20;
        planetResourceYield[22, 2] = 10;

        miningSpeedUpgradeCostBase[22] = 1009741;
        speedUpgradeCostBase[22] = 1009741;
        cargoUpgradeCostBase[22] = 1009741;
        planetUnlockPrice[22] = 400000000;

        //planet23
        planetName[23] = "STRENNUS";
        planetDistance[23] = 58;
        planetResourcesAvailable[23] = 2;
        planetResource[23, 0] = 9;
        planetResource[23, 1] = 8;
        planetResourceYield[23, 0] = 70;
        planetResourceYield[23, 1] = 30;

        miningSpeedUpgradeCostBase[23] = 2019481;
        speedUpgradeCostBase[23] = 2019481;
        cargoUpgradeCostBase[23] = 2019481;
        planetUnlockPrice[23] = 800000000;

        //planet24
        planetName[24] = "OSUN";
        planetDistance[24] = 60;
        planetResourcesAvailable[24] = 2;
        planetResource[24, 0] = 4;
        planetResource[24, 1] = 10;
        planetResourceYield[24, 0] = 60;
        planetResourceYield[24, 1] = 40;

        miningSpeedUpgradeCostBase[24] = 4038963;
        speedUpgradeCostBase[24] = 4038963;
        cargoUpgradeCostBase[24] = 4038963;
        planetUnlockPrice[24] = 1600000000;

        //planet25
        planetName[25] = "PLOITARI";
        planetDistance[25] = 63;
        planetResourcesAvailable[25] = 2;
        planetResource[25, 0] = 10;
        planetResource[25, 1] = 7;
        planetResourceYield[25, 0] = 50;
        planetResourceYield[25, 1] = 50;

        miningSpeedUpgradeCostBase[25] = 8077926;
        speedUpgradeCostBase[25] = 8077926;
        cargoUpgradeCostBase[25] = 8077926;
        planetUnlockPrice[25] = 3200000000;

        //planet26
        planetName[26] = "ELYSTA";
        planetDistance[26] = 67;
        planetResourcesAvailable[26] = 1;
        planetResource[26, 0] = 10;
        planetResourceYield[26, 0] = 100;

        miningSpeedUpgradeCostBase[26] = 16000000;
        speedUpgradeCostBase[26] = 16000000;
        cargoUpgradeCostBase[26] = 16000000;
        planetUnlockPrice[26] = 6400000000;

        //planet27
        planetName[27] = "TIKKUN";
        planetDistance[27] = 70;
        planetResourcesAvailable[27] = 3;
        planetResource[27, 0] = 10;
        planetResource[27, 1] = 9;
        planetResource[27, 2] = 11;
        planetResourceYield[27, 0] = 40;
        planetResourceYield[27, 1] = 35;
        planetResourceYield[27, 2] = 25;

        miningSpeedUpgradeCostBase[27] = 32000000;
        speedUpgradeCostBase[27] = 32000000;
        cargoUpgradeCostBase[27] = 32000000;
        planetUnlockPrice[27] = 12500000000;

        //planet28
        planetName[28] = "SATENT";
        planetDistance[28] = 72;
        planetResourcesAvailable[28] = 2;
        planetResource[28, 0] = 11;
        planetResource[28, 1] = 9;
        planetResourceYield[28, 0] = 60;
        planetResourceYield[28, 1] = 40;

        miningSpeedUpgradeCostBase[28] = 64000000;
        speedUpgradeCostBase[28] = 64000000;
        cargoUpgradeCostBase[28] = 64000000;
        planetUnlockPrice[28] = 25000000000;

        //planet29
        planetName[29] = "URLA RAST";
        planetDistance[29] = 73;
        planetResourcesAvailable[29] = 2;
        planetResource[29, 0] = 11;
        planetResource[29, 1] = 7;
        planetResourceYield[29, 0] = 90;
        planetResourceYield[29, 1] = 10;

        miningSpeedUpgradeCostBase[29] = 128000000;
        speedUpgradeCostBase[29] = 128000000;
        cargoUpgradeCostBase[29] = 128000000;
        planetUnlockPrice[29] = 50000000000;

        //planet30
        planetName[30] = "VULAR";
        planetDistance[30] = 75;
        planetResourcesAvailable[30] = 2;
        planetResource[30, 0] = 11;
        planetResource[30, 1] = 12;
        planetResourceYield[30, 0] = 70;
        planetResourceYield[30, 1] = 30;

        miningSpeedUpgradeCostBase[30] = 256000000;
        speedUpgradeCostBase[30] = 256000000;
        cargoUpgradeCostBase[30] = 256000000;
        planetUnlockPrice[30] = 100000000000;

        //planet31
        planetName[31] = "Nibiru";
        planetDistance[31] = 76;
        planetResourcesAvailable[31] = 2;
        planetResource[31, 0] = 12;
        planetResource[31, 1] = 10;
        planetResourceYield[31, 0] = 60;
        planetResourceYield[31, 1] = 40;

        miningSpeedUpgradeCostBase[31] = 600000000;
        speedUpgradeCostBase[31] = 600000000;
        cargoUpgradeCostBase[31] = 600000000;
        planetUnlockPrice[31] = 250000000000;

        //planet32
        planetName[32] = "XENA";
        planetDistance[32] = 78;
        planetResourcesAvailable[32] = 1;
        planetResource[32, 0] = 12;
        planetResourceYield[32, 0] = 100;

        miningSpeedUpgradeCostBase[32] = 1500000000;
        speedUpgradeCostBase[32] = 1500000000;
        cargoUpgradeCostBase[32] = 1500000000;
        planetUnlockPrice[32] = 600000000000;

        //planet33
        planetName[33] = "RUPERT";
        planetDistance[33] = 78;
        planetResourcesAvailable[33] = 3;
        planetResource[33, 0] = 11;
        planetResource[33, 1] = 12;
        planetResource[33, 2] = 13;
        planetResourceYield[33, 0] = 55;
        planetResourceYield[33, 1] = 30;
        planetResourceYield[33, 2] = 15;

        miningSpeedUpgradeCostBase[33] = 4000000000;
        speedUpgradeCostBase[33] = 4000000000;
        cargoUpgradeCostBase[33] = 4000000000;
        planetUnlockPrice[33] = 1500000000000;

        //planet34
        planetName[34] = "PAX";
        planetDistance[34] = 80;
        planetResourcesAvailable[34] = 2;
        planetResource[34, 0] = 13;
        planetResource[34, 1] = 8;
        planetResourceYield[34, 0] = 50;
        planetResourceYield[34, 1] = 50;

        miningSpeedUpgradeCostBase[34] = 10000000000;
        speedUpgradeCostBase[34] = 10000000000;
        cargoUpgradeCostBase[34] = 10000000000;
        planetUnlockPrice[34] = 4000000000000;

        //planet35
        planetName[35] = "IVYRA";
        planetDistance[35] = 81;
        planetResourcesAvailable[35] = 1;
        planetResource[35, 0] = 13;
        planetResourceYield[35, 0] = 100;

        miningSpeedUpgradeCostBase[35] = 250000000000;
        speedUpgradeCostBase[35] = 25000000000;
        cargoUpgradeCostBase[35] = 25000000000;
        planetUnlockPrice[35] = 10000000000000;

        //planet36
        planetName[36] = "UTRITIS";
        planetDistance[36] = 82;
        planetResourcesAvailable[36] = 2;
        planetResource[36, 0] = 13;
        planetResource[36, 1] = 14;
        planetResourceYield[36, 0] = 100;
        planetResourceYield[36, 1] = 20;

        miningSpeedUpgradeCostBase[36] = 630000000000;
        speedUpgradeCostBase[36] = 63000000000;
        cargoUpgradeCostBase[36] = 63000000000;
        planetUnlockPrice[36] = 25000000000000;

        //planet37
        planetName[37] = "DOSIE";
        planetDistance[37] = 84;
        planetResourcesAvailable[37] = 2;
        planetResource[37, 0] = 14;
        planetResource[37, 1] = 12;
        planetResourceYield[37, 0] = 50;
        planetResourceYield[37, 1] = 50;

        miningSpeedUpgradeCostBase[37] = 160000000000;
        speedUpgradeCostBase[37] = 160000000000;
        cargoUpgradeCostBase[37] = 160000000000;
        planetUnlockPrice[37] = 62000000000000;

        //planet38
        planetName[38] = "ZULU";
        planetDistance[38] = 84;
        planetResourcesAvailable[38] = 1;
        planetResource[38, 0] = 14;
        planetResourceYield[38, 0] = 100;

        miningSpeedUpgradeCostBase[38] = 390000000000;
        speedUpgradeCostBase[38] = 390000000000;
        cargoUpgradeCostBase[38] = 390000000000;
        planetUnlockPrice[38] = 160000000000000;

        //planet39
        planetName[39] = "UNICAE";
        planetDistance[39] = 85;
        planetResourcesAvailable[39] = 2;
        planetResource[39, 0] = 14;
        planetResource[39, 1] = 15;
        planetResourceYield[39, 0] = 80;
        planetResourceYield[39, 1] = 20;

        miningSpeedUpgradeCostBase[39] = 1000000000000;
        speedUpgradeCostBase[39] = 1000000000000;
        cargoUpgradeCostBase[39] = 1000000000000;
        planetUnlockPrice[39] = 400000000000000;

        //planet40
        planetName[40] = "DUNE";
        planetDistance[40] = 87;
        planetResourcesAvailable[40] = 2;
        planetResource[40, 0] = 12;
        planetResource[40, 1] = 15;
        planetResourceYield[40, 0] = 60;
        planetResourceYield[40, 1] = 40;

        miningSpeedUpgradeCostBase[40] = 2500000000000;
        speedUpgradeCostBase[40] = 2500000000000;
        cargoUpgradeCostBase[40] = 2500000000000;
        planetUnlockPrice[40] = 1000000000000000;

        //planet41
        planetName[41] = "NARAKA";
        planetDistance[41] = 88;
        planetResourcesAvailable[41] = 1;
        planetResource[41, 0] = 15;
        planetResourceYield[41, 0] = 100;

        miningSpeedUpgradeCostBase[41] = 6200000000000;
        speedUpgradeCostBase[41] = 6200000000000;
        cargoUpgradeCostBase[41] = 6200000000000;
        planetUnlockPrice[41] = 2500000000000000;

        //planet42
        planetName[42] = "DAEDALUS";
        planetDistance[42] = 89;
        planetResourcesAvailable[42] = 3;
        planetResource[42, 0] = 15;
        planetResource[42, 1] = 14;
        planetResource[42, 2] = 16;
        planetResourceYield[42, 0] = 60;
        planetResourceYield[42, 1] = 25;
        planetResourceYield[42, 2] = 15;

        miningSpeedUpgradeCostBase[42] = 15000000000000;
        speedUpgradeCostBase[42] = 15000000000000;
        cargoUpgradeCostBase[42] = 15000000000000;
        planetUnlockPrice[42] = 6200000000000000;

        //planet43
        planetName[43] = "CLOVIS";
        planetDistance[43] = 91;
        planetResourcesAvailable[43] = 2;
        planetResource[43, 0] = 16;
        planetResource[43, 1] = 15;
        planetResourceYield[43, 0] = 50;
        planetResourceYield[43, 1] = 50;

        miningSpeedUpgradeCostBase[43] = 39000000000000;
        speedUpgradeCostBase[43] = 39000000000000;
        cargoUpgradeCostBase[43] = 39000000000000;
        planetUnlockPrice[43] = 15000000000000000;

        //planet44
        planetName[44] = "ZERO";
        planetDistance[44] = 92;
        planetResourcesAvailable[44] = 1;
        planetResource[44, 0] = 16;
        planetResourceYield[44, 0] = 100;

        miningSpeedUpgradeCostBase[44] = 100000000000000;
        speedUpgradeCostBase[44] = 100000000000000;
        cargoUpgradeCostBase[44] = 100000000000000;
        planetUnlockPrice[44] = 40000000000000000;

        //planet45
        planetName[45] = "SOTOMI";
        planetDistance[45] = 92;
        planetResourcesAvailable[45] = 2;
        planetResource[45, 0] = 16;
        planetResource[45, 1] = 17;
        planetResourceYield[45, 0] = 75;
        planetResourceYield[45, 1] = 25;

        miningSpeedUpgradeCostBase[45] = 240000000000000;
        speedUpgradeCostBase[45] = 240000000000000;
        cargoUpgradeCostBase[45] = 240000000000000;
        planetUnlockPrice[45] = 100000000000000000;

        //planet46
        planetName[46] = "REMIDIAN";
        planetDistance[46] = 93;
        planetResourcesAvailable[46] = 2;
        planetResource[46, 0] = 17;
        planetResource[46, 1] = 15;
        planetResourceYield[46, 0] = 60;
        planetResourceYield[46, 1] = 40;

        miningSpeedUpgradeCostBase[46] = 600000000000000;
        speedUpgradeCostBase[46] = 600000000000000;
        cargoUpgradeCostBase[46] = 600000000000000;
        planetUnlockPrice[46] = 250000000000000000;

        //planet47
        planetName[47] = "MUSE";
        planetDistance[47] = 95;
        planetResourcesAvailable[47] = 1;
        planetResource[47, 0] = 17;
        planetResourceYield[47, 0] = 100;

        miningSpeedUpgradeCostBase[47] = 1500000000000000;
        speedUpgradeCostBase[47] = 1500000000000000;
        cargoUpgradeCostBase[47] = 1500000000000000;
        planetUnlockPrice[47] = 600000000000000000;

        //planet48
        planetName[48] = "ARABIS";
        planetDistance[48] = 97;
        planetResourcesAvailable[48] = 2;
        planetResource[48, 0] = 17;
        planetResource[48, 1] = 18;
        planetResourceYield[48, 0] = 80;
        planetResourceYield[48, 1] = 20;

        miningSpeedUpgradeCostBase[48] = 3800000000000000;
        speedUpgradeCostBase[48] = 3800000000000000;
        cargoUpgradeCostBase[48] = 3800000000000000;
        planetUnlockPrice[48] = 1500000000000000000;

        //planet49
        planetName[49] = "VESNA";
        planetDistance[49] = 100;
        planetResourcesAvailable[49] = 2;
        planetResource[49, 0] = 18;
        planetResource[49, 1] = 16;
        planetResourceYield[49, 0] = 60;
        planetResourceYield[49, 1] = 40;

        miningSpeedUpgradeCostBase[49] = 9200000000000000;
        speedUpgradeCostBase[49] = 9200000000000000;
        cargoUpgradeCostBase[49] = 9200000000000000;
        planetUnlockPrice[49] = 3800000000000000000;

        //planet50
        planetName[50] = "CHANDRA";
        planetDistance[50] = 102;
        planetResourcesAvailable[50] = 1;
        planetResource[50, 0] = 18;
        planetResourceYield[50, 0] = 100;

        miningSpeedUpgradeCostBase[50] = 24000000000000000;
        speedUpgradeCostBase[50] = 24000000000000000;
        cargoUpgradeCostBase[50] = 24000000000000000;
        planetUnlockPrice[50] = 10000000000000000000;

        //planet51
        planetName[51] = "VEGA";
        planetDistance[51] = 103;
        planetResourcesAvailable[51] = 3;
        planetResource[51, 0] = 18;
        planetResource[51, 1] = 13;
        planetResource[51, 2] = 19;
        planetResourceYield[51, 0] = 70;
        planetResourceYield[51, 1] = 20;
        planetResourceYield[51, 2] = 10;

        miningSpeedUpgradeCostBase[51] = 59000000000000000;
        speedUpgradeCostBase[51] = 59000000000000000;
        cargoUpgradeCostBase[51] = 59000000000000000;
        // From here on, the literals are larger than the biggest 64-bit unsigned integer. Without
        // the f suffix they would not compile, so they are written as float literals.
        planetUnlockPrice[51] = 25000000000000000000f;

        //planet52
        planetName[52] = "CRIUS";
        planetDistance[52] = 105;
        planetResourcesAvailable[52] = 2;
        planetResource[52, 0] = 19;
        planetResource[52, 1] = 16;
        planetResourceYield[52, 0] = 50;
        planetResourceYield[52, 1] = 50;

        miningSpeedUpgradeCostBase[52] = 150000000000000000;
        speedUpgradeCostBase[52] = 150000000000000000;
        cargoUpgradeCostBase[52] = 150000000000000000;
        planetUnlockPrice[52] = 60000000000000000000f;

        //planet53
        planetName[53] = "SINGHANA";
        planetDistance[53] = 107;
        planetResourcesAvailable[53] = 2;
        planetResource[53, 0] = 19;
        planetResourceYield[53, 0] = 100;

        miningSpeedUpgradeCostBase[53] = 370000000000000000;
        speedUpgradeCostBase[53] = 370000000000000000;
        cargoUpgradeCostBase[53] = 370000000000000000;
        planetUnlockPrice[53] = 150000000000000000000f;

        // set all upgrade base costs to 5% of planet unlock price
        for (int x = 0; x < miningSpeedUpgradeCostBase.Length; x++) {
            miningSpeedUpgradeCostBase[x] = planetUnlockPrice[x] * 0.05f;
            speedUpgradeCostBase[x] = planetUnlockPrice[x] * 0.05f;
            cargoUpgradeCostBase[x] = planetUnlockPrice[x] * 0.05f;
        }

        BestPlanetUnlockedCalc();
        // Needs homebase.planetsUnlocked, which the line above has just set.
        ChangeBeginningTimerAdjustment();
        // Works from the round-trip totals as they stand at this point. A total of 0 does not
        // count as past max.
        PlanetMaxSpeedCheckAll();

        // Started by name, so it can also be stopped by name. It repeats every 2 s for as long as
        // this object runs it.
        StartCoroutine("ResourceRealShippingPlanetCalc");
    }

    /// <summary>
    /// Trip progress is checked on every rendered frame.
    /// </summary>
    void Update() => Timers();

    /// <summary>
    /// Started by name. Calling this twice runs two copies, and mining then doubles.
    /// </summary>
    public void StartPlanetMineFunction() => StartCoroutine("PlanetMineFunction");

    /// <summary>
    /// Scans every planet. bestPlanetUnlocked ends as the highest unlocked index and
    /// homebase.planetsUnlocked as the count of unlocked planets. If planets 0, 1 and 4 are
    /// unlocked, the result is a best of 4 and a count of 3. With none unlocked both stay 0, and
    /// loops bounded by bestPlanetUnlocked + 1 still visit index 0.
    /// </summary>
    public void BestPlanetUnlockedCalc() {
        bestPlanetUnlocked = 0;
        homebase.planetsUnlocked = 0;
        for (int i = 0; i < planetUnlocked.Length; i++) {
            if (planetUnlocked[i]) {
                bestPlanetUnlocked = i;
                homebase.planetsUnlocked++;
            }
        }
    }

    /// <summary>
    /// Recomputes every unlocked planet up to bestPlanetUnlocked by setting c, which
    /// MiningSpeedCalc, ShipSpeedCalc, CargoCalc and CalculatePlanetLevel all read.
    /// AllPlanetsValuePerSec rebuilds the values of all planets on each pass. The last pass runs
    /// after every planet's rates are current, so it leaves the final figures.
    /// </summary>
    public void AllPlanetCalcs() {
        for (int i = 0; i < bestPlanetUnlocked + 1; i++) {
            if (planetUnlocked[i]) {
                c = i;
                MiningSpeedCalc();
                ShipSpeedCalc();
                CargoCalc();
                CalculatePlanetLevel();
                // x covers slots 0 to planetResourcesAvailable - 1. Higher slots are never written
                // here and keep their earlier rate.
                for (int x = 0; x <= planetResourcesAvailable[i] - 1; x++) {
                    planetResourcePerSec[i, x] = miningSpeed[i] * planetResourceYield[i, x] / 100;
                    // Dividing out gameSpeed gives the rate shown to the player.
                    planetResourcePerSecVisible[i, x] = planetResourcePerSec[i, x] / gameSpeed;
                }
                AllPlanetsValuePerSec();
            }
        }
    }

    /// <summary>
    /// Reads the planet index from c.
    /// </summary>
    public void CalculatePlanetLevel() => planetTotalLevel[c] = miningSpeedLevel[c] + speedLevel[c] + cargoLevel[c];

    /// <summary>
    /// Does one pass of AllPlanetCalcs for the selected planet only. It ends with
    /// SinglePlanetValuePerSec, which updates that planet's values but not
    /// allPlanetActualValuePerSec.
    /// </summary>
    public void SinglePlanetCalc() {
        c = IntSelect.planetSelectInt;

        MiningSpeedCalc();
        ShipSpeedCalc();
        CargoCalc();
        CalculatePlanetLevel();
        for (int i = 0; i <= planetResourcesAvailable[c] - 1; i++) {
            planetResourcePerSec[c, i] = miningSpeed[c] * planetResourceYield[c, i] / 100;
            planetResourcePerSecVisible[c, i] = planetResourcePerSec[c, i] / gameSpeed;
        }
        SinglePlanetValuePerSec();
    }

    public void MiningSpeedCalc() {
        // Must run first, because the formula below multiplies by the mineTotalBonus it writes.
        MineTotalBonusCalc();

        // A manager adds its mineRate entry as a fraction of extra speed, so an entry of 0.5
        // multiplies the rate by 1.5. With no manager the factor is 1.
        if (managerAssignedBool[c]) {
            managerBonus = managers.mineRate[managerAssignedInt[c]];
        }
        else {
            managerBonus = 0;
        }

        // At level L the base rate is 0.25 + (L-1) * 0.1 * ((L-1) * 0.17 + 1). Level 11 gives 0.25
        // + 10 * 0.1 * 2.7 = 2.95. This is multiplied by the boost, manager, colony, prestige,
        // global and beacon factors and by gameSpeed. Each colony mine bonus count adds 25%, so 2
        // counts give 1.5.
        miningSpeed[c] = (0.25f + (miningSpeedLevel[c] - 1) * 0.1f * ((miningSpeedLevel[c] - 1) * 1.7f / 10 + 1)) * boosts.boostMiningSpeedBonus[c] * (1 + managerBonus) * (1 + colonize.mineBonusCount[c] * 0.25f) * prestige.prestigeRewardBenefit[0] * mineTotalBonus * beacon.planetMineBonus[c] * gameSpeed;
        miningSpeedVisible[c] = miningSpeed[c] / gameSpeed;
    }

    public void ShipSpeedCalc() {
        // Fills speedTotalBonus before the formula below uses it.
        SpeedTotalBonusCalc();

        // Uses the manager's shipSpeed entry the same way mining uses mineRate.
        if (managerAssignedBool[c]) {
            managerBonus = managers.shipSpeed[managerAssignedInt[c]];
        }
        else {
            managerBonus = 0;
        }

        // At level L the base speed is 1 + (L-1) * 0.2 * ((L-1)/15 + 1), so level 16 gives 1 + 15
        // * 0.2 * 2 = 7. It is multiplied by the bonus factors and by twice gameSpeed. Each colony
        // speed count adds 50%.
        speed[c] = (1f + (speedLevel[c] - 1) * 0.2f * ((speedLevel[c] - 1) / 15f + 1)) * boosts.boostShipSpeedBonus[c] * (1 + managerBonus) * (1 + colonize.speedBonusCount[c] * 0.5f) * prestige.prestigeRewardBenefit[1] * speedTotalBonus * beacon.planetSpeedBonus[c] * (gameSpeed * 2);
        speedVisible[c] = speed[c] / (gameSpeed * 2);

        // Planet 0 at distance 18 with a final speed of 2 takes 9 s out and 18 s for the round
        // trip. A speed of 0 gives infinity under float division rather than an exception.
        secondsToPlanet[c] = planetDistance[c] / speed[c];
        secondsToCompleteTripTotal[c] = secondsToPlanet[c] * 2;
    }

    /// <summary>
    /// Checks planet c. A round trip under 0.25 s puts the planet into fast mode: the ship object
    /// is hidden, the slider background is shown, and dialogue text 26 plays. The dialogue plays
    /// only on the change from false to true, so it does not repeat.
    /// </summary>
    public void PlanetMaxSpeedCheck() {
        // For planet 0, with its round trip of 36 / speed, the speed must pass 144 to fall under
        // 0.25 s. A total at or below 1e-11, such as an uncomputed 0, leaves the planet in normal
        // mode.
        if (secondsToCompleteTripTotal[c] < 0.25f && secondsToCompleteTripTotal[c] > 0.00000000001f) {
            if (planetSpeedPastMax[c] == false) {
                spaceships.shipObject[c].SetActive(false);
                spaceships.sliderBackgroundObject[c].SetActive(true);
                dialogue.currentTextInt = 26;
                dialogue.AnimateTextStart();
            }
            planetSpeedPastMax[c] = true;
        }
        else {
            // The ship is shown again only if the planet was in fast mode, so repeated checks in
            // normal mode do not touch the objects.
            if (planetSpeedPastMax[c]) {
                spaceships.shipObject[c].SetActive(true);
                spaceships.sliderBackgroundObject[c].SetActive(false);
            }
            planetSpeedPastMax[c] = false;
        }
    }

    /// <summary>
    /// Checks every index up to bestPlanetUnlocked, locked planets included, and leaves c equal to
    /// bestPlanetUnlocked.
    /// </summary>
    public void PlanetMaxSpeedCheckAll() {
        for (int i = 0; i <= bestPlanetUnlocked; i++) {
            c = i;
            PlanetMaxSpeedCheck();
        }
    }

    public void CargoCalc() {
        // Fills cargoTotalBonus before the formula below uses it.
        CargoTotalBonusCalc();

        if (managerAssignedBool[c]) {
            managerBonus = managers.cargo[managerAssignedInt[c]];
        }
        else {
            managerBonus = 0;
        }

        // At level L the base capacity is 5 + (L-1) * 2 * (1 + (L-1)/20), so level 21 gives 5 + 20
        // * 2 * 2 = 85. Each colony cargo count adds 50%. Cargo has no gameSpeed factor, so
        // cargoVisible is the same value.
        cargo[c] = (5 + (cargoLevel[c] - 1) * 2 * (1 + (cargoLevel[c] - 1) / 20f)) * boosts.boostCargoBonus[c] * (1 + managerBonus) * (1 + colonize.cargoBonusCount[c] * 0.5f) * prestige.prestigeRewardBenefit[2] * beacon.planetCargoBonus[c] * cargoTotalBonus;
        cargoVisible[c] = cargo[c];
    }

    /// <summary>
    /// Builds the global mining factor from project, bundle, ad boost and manager-wide bonuses.
    /// Project 34 counts only when project 18 is also unlocked. With everything active the product
    /// is 1.5 * 1.5 * 2 * 1.2 = 5.4, times (1 + managerGlobalMineRateTotal).
    /// </summary>
    public void MineTotalBonusCalc() {
        // project bonus

        if (projects.projectUnlockedBool[18]) {
            mineProjectBonus = 1.25f;
            if (projects.projectUnlockedBool[34]) {
                mineProjectBonus = 1.50f;
            }
        }
        else {
            mineProjectBonus = 1;
        }

        // starter bundle bonus

        if (homebase.starterBundleUnlockedBool == true) {
            mineStarterBundleBonus = 1.5f;
        }
        else {
            mineStarterBundleBonus = 1;
        }

        // epic bundle bonus

        if (homebase.epicBundleUnlockedBool == true) {
            mineEpicBundleBonus = 2f;
        }
        else {
            mineEpicBundleBonus = 1;
        }

        // ad boost bonus

        if (boosts.adBoostActive == true) {
            mineAdBoostBonus = 1.2f;
        }
        else {
            mineAdBoostBonus = 1;
        }

        // total $ bonus

        mineTotalBonus = mineProjectBonus * mineStarterBundleBonus * mineEpicBundleBonus * mineAdBoostBonus * (1f + managers.managerGlobalMineRateTotal);
    }

    /// <summary>
    /// Same pattern for ship speed, without an ad boost. Project 35 counts only together with
    /// project 19. With everything active the product is 1.5 * 1.25 * 1.5 = 2.8125, times (1 +
    /// managerGlobalShipSpeedTotal).
    /// </summary>
    public void SpeedTotalBonusCalc() {
        // project bonus

        if (projects.projectUnlockedBool[19]) {
            speedProjectBonus = 1.25f;
            if (projects.projectUnlockedBool[35]) {
                speedProjectBonus = 1.50f;
            }
        }
        else {
            speedProjectBonus = 1;
        }

        // starter bundle bonus

        if (homebase.starterBundleUnlockedBool == true) {
            speedStarterBundleBonus = 1.25f;
        }
        else {
            speedStarterBundleBonus = 1;
        }

        // epic bundle bonus

        if (homebase.epicBundleUnlockedBool == true) {
            speedEpicBundleBonus = 1.5f;
        }
        else {
            speedEpicBundleBonus = 1;
        }

        // total speed bonus

        speedTotalBonus = speedProjectBonus * speedStarterBundleBonus * speedEpicBundleBonus * (1f + managers.managerGlobalShipSpeedTotal);
    }

    /// <summary>
    /// Same pattern for cargo, using projects 20 and 36. With everything active the product is
    /// again 2.8125, times (1 + managerGlobalCargoTotal).
    /// </summary>
    public void CargoTotalBonusCalc() {
        // project bonus

        if (projects.projectUnlockedBool[20]) {
            cargoProjectBonus = 1.25f;
            if (projects.projectUnlockedBool[36]) {
                cargoProjectBonus = 1.50f;
            }
        }
        else {
            cargoProjectBonus = 1;
        }

        // starter bundle bonus

        if (homebase.starterBundleUnlockedBool == true) {
            cargoStarterBundleBonus = 1.25f;
        }
        else {
            cargoStarterBundleBonus = 1;
        }

        // epic bundle bonus

        if (homebase.epicBundleUnlockedBool == true) {
            cargoEpicBundleBonus = 1.5f;
        }
        else {
            cargoEpicBundleBonus = 1;
        }

        // total cargo bonus

        cargoTotalBonus = cargoProjectBonus * cargoStarterBundleBonus * cargoEpicBundleBonus * (1f + managers.managerGlobalCargoTotal);
    }

    /// <summary>
    /// Every 0.1 s adds a tenth of each slot's per-second rate to the planet stock, so a rate of
    /// 2.36 adds 0.236 per tick. The stock has no cap here and only shrinks through pickups or the
    /// fast-mode transfer. The loop never ends on its own.
    /// </summary>
    public IEnumerator PlanetMineFunction() {
        while (true) {
            for (int i = 0; i < bestPlanetUnlocked + 1; i++) {
                if (planetUnlocked[i]) {
                    for (int x = 0; x <= planetResourcesAvailable[i] - 1; x++) {
                        planetResourceCount[i, x] += planetResourcePerSec[i, x] * 0.1f;
                    }
                }
            }
            yield return timer1;
        }
    }

    /// <summary>
    /// Chooses gameSpeed from the unlock count and prestige.galaxiesSold. Fewer planets run faster,
    /// and faster still before any galaxy is sold. Two planets with no sales give 2.8, two planets
    /// after a sale give 1.6, and 12 to 19 planets give 0.9. A count of 0 falls through to 0.8, the
    /// same as 20 or more. Rates already computed keep the old speed until they are recalculated.
    /// </summary>
    public void ChangeBeginningTimerAdjustment() {
        if (homebase.planetsUnlocked == 1) {
            if (prestige.galaxiesSold == 0) {
                gameSpeed = 3.2f;
            }
            else {
                gameSpeed = 2.2f;
            }
        }
        else if (homebase.planetsUnlocked == 2) {
            if (prestige.galaxiesSold == 0) {
                gameSpeed = 2.8f;
            }
            else {
                gameSpeed = 1.6f;
            }
        }
        else if (homebase.planetsUnlocked == 3) {
            if (prestige.galaxiesSold == 0) {
                gameSpeed = 2.2f;
            }
            else {
                gameSpeed = 1.4f;
            }
        }
        else if (homebase.planetsUnlocked == 4) {
            if (prestige.galaxiesSold == 0) {
                gameSpeed = 1.4f;
            }
            else {
                gameSpeed = 1.1f;
            }
        }
        else if (homebase.planetsUnlocked >= 5 && homebase.planetsUnlocked < 12) {
            gameSpeed = 1f;
        }
        else if (homebase.planetsUnlocked >= 12 && homebase.planetsUnlocked < 20) {
            gameSpeed = 0.9f;
        }
        else {
            gameSpeed = 0.8f;
        }
    }

    // production values and shipping

    public void SinglePlanetValuePerSec() {
        // Uses d as the planet index, separate from the c used by the rate methods.
        d = IntSelect.planetSelectInt;

        // Adds up all three slots. Unused slots have a rate of 0, so whatever type index they hold
        // adds nothing.
        planetValueProductionPerSec[d] =
            planetResourcePerSec[d, 0] * homebase.resourceBaseValue[planetResource[d, 0]] +
            planetResourcePerSec[d, 1] * homebase.resourceBaseValue[planetResource[d, 1]] +
            planetResourcePerSec[d, 2] * homebase.resourceBaseValue[planetResource[d, 2]];

        // Shipping capacity is one cargo load per round trip. Cargo 5 over distance 18 at speed 2
        // takes an 18 s trip, giving about 0.28 per second.
        planetShippingValuePerSec[d] = cargo[d] / (planetDistance[d] / speed[d] * 2f);

        // A tie counts as mine-limited. The actual value is always the smaller of production and
        // shipping.
        if (planetShippingValuePerSec[d] >= planetValueProductionPerSec[d]) {
            planetActualValuePerSec[d] = planetValueProductionPerSec[d];
            planetMineLimited[d] = true;
            planetShippingLimited[d] = false;
        }
        else {
            planetActualValuePerSec[d] = planetShippingValuePerSec[d];
            planetMineLimited[d] = false;
            planetShippingLimited[d] = true;
        }
    }

    /// <summary>
    /// Runs the same calculation for every unlocked planet up to bestPlanetUnlocked. The total is
    /// reset first and summed again, so repeated calls do not count anything twice.
    /// </summary>
    public void AllPlanetsValuePerSec() {
        allPlanetActualValuePerSec = 0;

        for (int i = 0; i < bestPlanetUnlocked + 1; i++) {
            if (planetUnlocked[i]) {
                // production value per planet
                planetValueProductionPerSec[i] =
                    planetResourcePerSec[i, 0] * homebase.resourceBaseValue[planetResource[i, 0]] +
                    planetResourcePerSec[i, 1] * homebase.resourceBaseValue[planetResource[i, 1]] +
                    planetResourcePerSec[i, 2] * homebase.resourceBaseValue[planetResource[i, 2]];

                // shipping value per planet
                planetShippingValuePerSec[i] = cargo[i] / (planetDistance[i] / speed[i] * 2f);

                // compare mine vs ship to get actual production per planet
                if (planetShippingValuePerSec[i] >= planetValueProductionPerSec[i]) {
                    planetActualValuePerSec[i] = planetValueProductionPerSec[i];
                    planetMineLimited[i] = true;
                    planetShippingLimited[i] = false;
                }
                else {
                    planetActualValuePerSec[i] = planetShippingValuePerSec[i];
                    planetMineLimited[i] = false;
                    planetShippingLimited[i] = true;
                }
                allPlanetActualValuePerSec = allPlanetActualValuePerSec + planetActualValuePerSec[i];
            }
        }
    }

    /// <summary>
    /// Plays the click sound even when the purchase fails. If there is enough cash, the stored cost
    /// is paid and recorded, the level rises, and rates and the next price are recomputed. The UI,
    /// colony availability and two task counters are then updated. The stored cost must already
    /// match the current level, which is how MiningSpeedUpgradeCostCalc leaves it after each
    /// purchase.
    /// </summary>
    public void MiningSpeedUpgrade() {
        sounds.Sound0();
        c = IntSelect.planetSelectInt;

        // Using >= means that exactly enough cash still buys the level.
        if (homebase.cash >= miningSpeedUpgradeCost[c]) {
            homebase.cash -= miningSpeedUpgradeCost[c];
            uiManager.CashUpdate();
            cashSpentOnPlanetUpgrades[c] += miningSpeedUpgradeCost[c];
            miningSpeedLevel[IntSelect.planetSelectInt]++;
            // Runs before the cost calculation, which then prices the level just reached.
            SinglePlanetCalc();
            MiningSpeedUpgradeCostCalc();
            for (int i = 0; i <= planetResourcesAvailable[c] - 1; i++) {
                planetResourcePerSec[c, i] = miningSpeed[c] * planetResourceYield[c, i] / 100;
            }
            uiManager.MiningSpeedUpgradeUpdate();

            // colonize.p is set to the selected planet before ColonizeAvailableCheck is called.
            colonize.p = IntSelect.planetSelectInt;
            colonize.ColonizeAvailableCheck();

            // task check

            if (tasks.taskReady[7]) {
                tasks.taskCurrentProgress2[7]++;
            }

            if (tasks.taskReady[20]) {
                tasks.taskCurrentProgress2[20]++;
            }
        }
    }

    /// <summary>
    /// Prices the selected planet's next mining level as round(base * 1.3^(L-1)), times the
    /// prestige factor and up to three project discounts of 5% per colony level. Planet 0 (base 5)
    /// at level 3 gives round(8.45) = 8. With projects 50 and 6 unlocked at colony level 2, that
    /// becomes 8 * 0.9 * 0.9 = 6.48.
    /// </summary>
    public void MiningSpeedUpgradeCostCalc() {
        float projectBonus;

        if (projects.projectUnlockedBool[50] == true) {
            projectBonus = (1f - (colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f));
        }
        else {
            projectBonus = 1f;
        }

        float projectBonus2;

        if (projects.projectUnlockedBool[6] == true) {
            projectBonus2 = (1f - (colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f));
        }
        else {
            projectBonus2 = 1f;
        }

        float projectBonus3;

        if (projects.projectUnlockedBool[7] == true) {
            projectBonus3 = (1f - (colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f));
        }
        else {
            projectBonus3 = 1f;
        }

        // Rounding happens before the multipliers, so the final cost can be fractional. Each
        // discount factor reaches 0 at colony level 20.
        miningSpeedUpgradeCost[IntSelect.planetSelectInt] = Mathf.Round(miningSpeedUpgradeCostBase[IntSelect.planetSelectInt] * Mathf.Pow(1.3f, (miningSpeedLevel[IntSelect.planetSelectInt] - 1))) * prestige.prestigeRewardBenefit[5] * projectBonus * projectBonus2 * projectBonus3;
    }

    /// <summary>
    /// Works like MiningSpeedUpgrade for ship speed, but also reshapes the trip already under way.
    /// SinglePlanetCalc writes the new speed and round-trip total first.
    /// RecalculateSpecificRouteTimer then uses that new speed while taking the old trip length from
    /// the trip dates.
    /// </summary>
    public void TravelSpeedUgrade() {
        sounds.Sound0();
        c = IntSelect.planetSelectInt;
        if (homebase.cash >= speedUpgradeCost[c]) {
            homebase.cash -= speedUpgradeCost[c];
            uiManager.CashUpdate();
            cashSpentOnPlanetUpgrades[c] += speedUpgradeCost[c];
            speedLevel[c]++;
            SinglePlanetCalc();
            TravelSpeedUpgradeCostCalc();
            uiManager.TravelSpeedUpgradeUpdate();
            // Must come before anything that restarts the trip, and before the next Timers frame
            // rewrites the seconds left.
            RecalculateSpecificRouteTimer();
            SinglePlanetValuePerSec();
            colonize.p = IntSelect.planetSelectInt;
            colonize.ColonizeAvailableCheck();

            // task check

            if (tasks.taskReady[7]) {
                tasks.taskCurrentProgress2[7]++;
            }

            if (tasks.taskReady[20]) {
                tasks.taskCurrentProgress2[20]++;
            }
        }
    }

    /// <summary>
    /// Same pricing rule and discounts as MiningSpeedUpgradeCostCalc, applied to the speed level
    /// and speed cost base.
    /// </summary>
    public void TravelSpeedUpgradeCostCalc() {
        float projectBonus;

        if (projects.projectUnlockedBool[50] == true) {
            projectBonus = (1f - (colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f));
        }
        else {
            projectBonus = 1f;
        }

        float projectBonus2;

        if (projects.projectUnlockedBool[6] == true) {
            projectBonus2 = (1f - (colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f));
        }
        else {
            projectBonus2 = 1f;
        }

        float projectBonus3;

        if (projects.projectUnlockedBool[7] == true) {
            projectBonus3 = (1f - (colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f));
        }
        else {
            projectBonus3 = 1f;
        }

        speedUpgradeCost[IntSelect.planetSelectInt] = Mathf.Round(speedUpgradeCostBase[IntSelect.planetSelectInt] * Mathf.Pow(1.3f, (speedLevel[IntSelect.planetSelectInt] - 1))) * prestige.prestigeRewardBenefit[5] * projectBonus * projectBonus2 * projectBonus3;
    }

    /// <summary>
    /// Works like the other upgrades, for cargo. The trip is not reshaped, because cargo only
    /// matters at the next pickup.
    /// </summary>
    public void CargoUgrade() {
        sounds.Sound0();
        c = IntSelect.planetSelectInt;
        if (homebase.cash >= cargoUpgradeCost[c]) {
            homebase.cash -= cargoUpgradeCost[c];
            uiManager.CashUpdate();
            cashSpentOnPlanetUpgrades[c] += cargoUpgradeCost[c];
            cargoLevel[c]++;
            SinglePlanetCalc();
            CargoUpgradeCostCalc();
            uiManager.CargoUpgradeUpdate();
            SinglePlanetValuePerSec();

            colonize.p = IntSelect.planetSelectInt;
            colonize.ColonizeAvailableCheck();

            // task check

            if (tasks.taskReady[7]) {
                tasks.taskCurrentProgress2[7]++;
            }

            if (tasks.taskReady[20]) {
                tasks.taskCurrentProgress2[20]++;
            }
        }
    }

    /// <summary>
    /// Same pricing rule and discounts as MiningSpeedUpgradeCostCalc, applied to the cargo level
    /// and cargo cost base.
    /// </summary>
    public void CargoUpgradeCostCalc() {
        float projectBonus;

        if (projects.projectUnlockedBool[50] == true) {
            projectBonus = (1f - (colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f));
        }
        else {
            projectBonus = 1f;
        }

        float projectBonus2;

        if (projects.projectUnlockedBool[6] == true) {
            projectBonus2 = (1f - (colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f));
        }
        else {
            projectBonus2 = 1f;
        }

        float projectBonus3;

        if (projects.projectUnlockedBool[7] == true) {
            projectBonus3 = (1f - (colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f));
        }
        else {
            projectBonus3 = 1f;
        }

        cargoUpgradeCost[IntSelect.planetSelectInt] = Mathf.Round(cargoUpgradeCostBase[IntSelect.planetSelectInt] * Mathf.Pow(1.3f, (cargoLevel[IntSelect.planetSelectInt] - 1))) * prestige.prestigeRewardBenefit[5] * projectBonus * projectBonus2 * projectBonus3;
    }

    /// <summary>
    /// Re-times the trip of each unlocked planet that is not in fast mode, comparing
    /// saveLoad.secondsSinceClose with the time the trip still had left. Trips with a bad stored
    /// time are restarted from now, and all other trips keep their stored dates.
    /// </summary>
    public void StartTrips() {
        for (int i = 0; i < bestPlanetUnlocked + 1; i++) {
            if (planetUnlocked[i] && planetSpeedPastMax[i] == false) {
                // If at least the remaining time has passed, a fresh trip is placed so that the
                // fraction saveLoad.idleProgressRemainder[i] of it is still to go. With a total of
                // 20 s and a remainder of 0.25, the trip starts 15 s ago and ends 5 s from now.
                if (saveLoad.secondsSinceClose >= timespanToCompleteTripCurrent[i].TotalSeconds) {
                    secondsToPlanet[i] = planetDistance[i] / speed[i];
                    secondsToCompleteTripTotal[i] = secondsToPlanet[i] * 2;
                    secondsToCompleteTripLeft[i] = secondsToCompleteTripTotal[i];
                    tripStartDate[i] = System.DateTime.Now.AddSeconds(secondsToCompleteTripTotal[i] * -1 * (1 - saveLoad.idleProgressRemainder[i]));
                    tripEndDate[i] = tripStartDate[i].AddSeconds(secondsToCompleteTripTotal[i]);
                    // The end date that stands is now plus the remaining fraction of the total.
                    tripEndDate[i] = System.DateTime.Now.AddSeconds(secondsToCompleteTripTotal[i] * (saveLoad.idleProgressRemainder[i]));
                }
                else if (timespanToCompleteTripCurrent[i].TotalSeconds < 0
                         || timespanToCompleteTripCurrent[i].TotalSeconds > 2000
                         || saveLoad.secondsSinceClose < 0) {
                    // RestartTrip reads its planet index from l.
                    l = i;
                    RestartTrip();
                }
            }
        }
    }

    /// <summary>
    /// Starts a full round trip for planet l from now, with the total worked out from the current
    /// distance and speed. Fast-mode planets are skipped, because PlanetSpeedMaxFunction keeps
    /// their dates itself.
    /// </summary>
    public void RestartTrip() {
        if (planetSpeedPastMax[l] == false) {
            secondsToPlanet[l] = planetDistance[l] / speed[l];
            secondsToCompleteTripTotal[l] = secondsToPlanet[l] * 2;
            tripStartDate[l] = System.DateTime.Now;
            tripEndDate[l] = tripStartDate[l].AddSeconds(secondsToCompleteTripTotal[l]);
        }
    }

    /// <summary>
    /// Called every frame from Update. For each unlocked planet not in fast mode it measures the
    /// time left until tripEndDate and updates the seconds left and the fraction done. It loads
    /// cargo once the time left drops below half the total, and unloads once 0.1 s or less remains.
    /// </summary>
    public void Timers() {
        for (int i = 0; i < bestPlanetUnlocked + 1; i++) {
            if (planetUnlocked[i] && planetSpeedPastMax[i] == false) {
                timespanToCompleteTripCurrent[i] = tripEndDate[i] - System.DateTime.Now;
                // A time left of 10 hours (36000 s) or more is treated as invalid, and the trip is
                // restarted in the else branch.
                if (timespanToCompleteTripCurrent[i].TotalHours < 10) {
                    secondsToCompleteTripLeft[i] = (float)timespanToCompleteTripCurrent[i].TotalSeconds;
                    // A total of 18 s with 4.5 s left gives (18 - 4.5) / 18 = 0.75.
                    tripPercentComplete[i] = (secondsToCompleteTripTotal[i] - secondsToCompleteTripLeft[i]) / secondsToCompleteTripTotal[i];
                    // resourcesPickedUpBool keeps the pickup from repeating on later frames of the
                    // trip's second half.
                    if (resourcesPickedUpBool[i] == false && secondsToCompleteTripTotal[i] / 2 > timespanToCompleteTripCurrent[i].TotalSeconds) {
                        l = i;
                        ResourcePickUp();
                    }
                    // Drop-off restarts the trip and moves the end date forward, so it fires once
                    // per trip. A negative time left, as after a long pause, unloads at once.
                    if (timespanToCompleteTripCurrent[i].TotalSeconds <= 0.1f) {
                        l = i;
                        ResourceDropOff();
                    }
                }
                else {
                    l = i;
                    RestartTrip();
                }
            }
        }
    }

    /// <summary>
    /// Orders the selected planet's slots by the homebase.resourceBaseValue of their resource type,
    /// highest first, with ties going to the lower slot. One-slot planets are left unchanged.
    /// planetResourcePriority3 is written only for three-slot planets.
    /// </summary>
    public void SetDefaultPriority() {
        l = IntSelect.planetSelectInt;
        if (planetResourcesAvailable[IntSelect.planetSelectInt] == 2) {
            // With two slots worth 3 and 5, priority 1 is slot 1 and priority 2 is slot 0.
            if (homebase.resourceBaseValue[planetResource[l, 0]] >= homebase.resourceBaseValue[planetResource[l, 1]]) {
                planetResourcePriority1[IntSelect.planetSelectInt] = 0;
                planetResourcePriority2[IntSelect.planetSelectInt] = 1;
            }
            else {
                planetResourcePriority1[IntSelect.planetSelectInt] = 1;
                planetResourcePriority2[IntSelect.planetSelectInt] = 0;
            }
        }
        if (planetResourcesAvailable[IntSelect.planetSelectInt] == 3) {
            // With three slots worth 4, 9 and 2, the second branch gives the order 1, 0, 2.
            if (homebase.resourceBaseValue[planetResource[l, 0]] >= homebase.resourceBaseValue[planetResource[l, 1]] && homebase.resourceBaseValue[planetResource[l, 0]] >= homebase.resourceBaseValue[planetResource[l, 2]]) {
                planetResourcePriority1[IntSelect.planetSelectInt] = 0;
                if (homebase.resourceBaseValue[planetResource[l, 1]] >= homebase.resourceBaseValue[planetResource[l, 2]]) {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 1;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 2;
                }
                else {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 2;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 1;
                }
            }
            else if (homebase.resourceBaseValue[planetResource[l, 1]] >= homebase.resourceBaseValue[planetResource[l, 0]] && homebase.resourceBaseValue[planetResource[l, 1]] >= homebase.resourceBaseValue[planetResource[l, 2]]) {
                planetResourcePriority1[IntSelect.planetSelectInt] = 1;
                if (homebase.resourceBaseValue[planetResource[l, 0]] >= homebase.resourceBaseValue[planetResource[l, 2]]) {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 0;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 2;
                }
                else {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 2;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 0;
                }
            }
            else if (homebase.resourceBaseValue[planetResource[l, 2]] >= homebase.resourceBaseValue[planetResource[l, 0]] && homebase.resourceBaseValue[planetResource[l, 2]] >= homebase.resourceBaseValue[planetResource[l, 2]]) {
                planetResourcePriority1[IntSelect.planetSelectInt] = 2;
                if (homebase.resourceBaseValue[planetResource[l, 0]] >= homebase.resourceBaseValue[planetResource[l, 1]]) {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 0;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 1;
                }
                else {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 1;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 0;
                }
            }
        }
    }

    /// <summary>
    /// Keeps planetResourcePriority1 as already chosen and fills the remaining ranks. With two
    /// slots, priority 2 is the other slot. With three, the other two are ordered by base value,
    /// highest first, with ties to the lower slot.
    /// </summary>
    public void SetNewPriorities() {
        if (planetResourcesAvailable[IntSelect.planetSelectInt] == 2) {
            if (planetResourcePriority1[IntSelect.planetSelectInt] == 0) {
                planetResourcePriority2[IntSelect.planetSelectInt] = 1;
            }
            else {
                planetResourcePriority2[IntSelect.planetSelectInt] = 0;
            }
        }
        if (planetResourcesAvailable[IntSelect.planetSelectInt] == 3) {
            if (planetResourcePriority1[IntSelect.planetSelectInt] == 0) {
                if (homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 1]] >= homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 2]]) {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 1;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 2;
                }
                else {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 2;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 1;
                }
            }
            else if (planetResourcePriority1[IntSelect.planetSelectInt] == 1) {
                if (homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 0]] >= homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 2]]) {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 0;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 2;
                }
                else {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 2;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 0;
                }
            }
            else {
                // If priority 1 is slot 2, slot 0 is worth 3 and slot 1 is worth 7, the order
                // becomes 2, 1, 0.
                if (homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 0]] >= homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 1]]) {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 0;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 1;
                }
                else {
                    planetResourcePriority2[IntSelect.planetSelectInt] = 1;
                    planetResourcePriority3[IntSelect.planetSelectInt] = 0;
                }
            }
        }
    }

    /// <summary>
    /// Loads planet l's ship at the halfway point. If cargo can hold the whole stock, every slot is
    /// taken, rounded, and the planet is emptied. Otherwise slots fill in priority order: each
    /// takes the rest of the cargo if its stock covers it, else its whole rounded stock, and the
    /// shortfall passes on. With cargo 10 and slot 0 first with 6.4 and slot 1 with 8, the ship
    /// takes 6 and 4.
    /// </summary>
    public void ResourcePickUp() {
        // The sum includes all three slots. Unused slots stay 0, because the stock is only written
        // for slots below planetResourcesAvailable.
        if (cargo[l] >= planetResourceCount[l, 0] + planetResourceCount[l, 1] + planetResourceCount[l, 2]) {
            for (int i = 0; i <= planetResourcesAvailable[l] - 1; i++) {
                // Each slot's amount is rounded to a whole number, and the fraction dropped is
                // cleared along with the rest.
                resourceCountOnShip[l, i] = Mathf.Round(planetResourceCount[l, i]);
                planetResourceCount[l, i] = 0;
            }
        }
        else {
            // A single slot takes a full load. The check above guarantees that its stock is larger
            // than the cargo.
            if (planetResourcesAvailable[l] == 1) {
                resourceCountOnShip[l, 0] = cargo[l];
                planetResourceCount[l, 0] = planetResourceCount[l, 0] - cargo[l];
            }
            else if (planetResourcesAvailable[l] == 2) {
                if (planetResourcePriority1[l] == 0) {
                    if (planetResourceCount[l, 0] >= cargo[l]) {
                        resourceCountOnShip[l, 0] = cargo[l];
                        planetResourceCount[l, 0] = planetResourceCount[l, 0] - resourceCountOnShip[l, 0];
                    }
                    else {
                        // Adds to the ship count, which relies on ResourceDropOff having reset it
                        // to 0 at the end of the previous trip.
                        resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + Mathf.Round(planetResourceCount[l, 0]);
                        planetResourceCount[l, 0] = 0;
                        cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0];
                        if (planetResourceCount[l, 1] >= cargoTempLeftover) {
                            resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + cargoTempLeftover;
                            planetResourceCount[l, 1] = planetResourceCount[l, 1] - cargoTempLeftover;
                        }
                        else {
                            resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + Mathf.Round(planetResourceCount[l, 1]);
                            planetResourceCount[l, 1] = 0;
                        }
                    }
                }
                else {
                    if (planetResourceCount[l, 1] >= cargo[l]) {
                        resourceCountOnShip[l, 1] = cargo[l];
                        planetResourceCount[l, 1] = planetResourceCount[l, 1] - resourceCountOnShip[l, 1];
                    }
                    else {
                        resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + Mathf.Round(planetResourceCount[l, 1]);
                        planetResourceCount[l, 1] = 0;
                        cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 1];
                        if (planetResourceCount[l, 0] >= cargoTempLeftover) {
                            resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + cargoTempLeftover;
                            planetResourceCount[l, 0] = planetResourceCount[l, 0] - cargoTempLeftover;
                        }
                        else {
                            resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + Mathf.Round(planetResourceCount[l, 0]);
                            planetResourceCount[l, 0] = 0;
                        }
                    }
                }
            }
            else if (planetResourcesAvailable[l] == 3)
            {
                if (planetResourcePriority1[l] == 0) // resource0
                {
                    if (planetResourceCount[l, 0] >= cargo[l]) {
                        resourceCountOnShip[l, 0] = cargo[l];
                        planetResourceCount[l, 0] = planetResourceCount[l, 0] - resourceCountOnShip[l, 0];
                    }
                    else {
                        resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + Mathf.Round(planetResourceCount[l, 0]);
                        planetResourceCount[l, 0] = 0;
                        cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0];
                        if (planetResourcePriority2[l] == 1) // resource 1
                        {
                            if (planetResourceCount[l, 1] >= cargoTempLeftover) {
                                resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + cargoTempLeftover;
                                planetResourceCount[l, 1] = planetResourceCount[l, 1] - cargoTempLeftover;
                            }
                            else {
                                resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + Mathf.Round(planetResourceCount[l, 1]);
                                planetResourceCount[l, 1] = 0;
                                // The leftover is worked out again from everything now aboard,
                                // rather than reduced step by step.
                                cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0] - resourceCountOnShip[l, 1];
                                if (planetResourceCount[l, 2] >= cargoTempLeftover) {
                                    resourceCountOnShip[l, 2] = resourceCountOnShip[l, 2] + cargoTempLeftover;
                                    planetResourceCount[l, 2] = planetResourceCount[l, 2] - cargoTempLeftover;
                                }
                                else {
                                    resourceCountOnShip[l, 2] = resourceCountOnShip[l, 2] + Mathf.Round(planetResourceCount[l, 2]);
                                    planetResourceCount[l, 2] = 0;
                                }
                            }
                        }
                        else {
                            if (planetResourceCount[l, 2] >= cargoTempLeftover) {
                                resourceCountOnShip[l, 2] = resourceCountOnShip[l, 2] + cargoTempLeftover;
                                planetResourceCount[l, 2] = planetResourceCount[l, 2] - cargoTempLeftover;
                            }
                            else {
                                resourceCountOnShip[l, 2] = resourceCountOnShip[l, 2] + Mathf.Round(planetResourceCount[l, 2]);
                                planetResourceCount[l, 2] = 0;
                                cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0] - resourceCountOnShip[l, 2];
                                if (planetResourceCount[l, 1] >= cargoTempLeftover) {
                                    resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + cargoTempLeftover;
                                    planetResourceCount[l, 1] = planetResourceCount[l, 1] - cargoTempLeftover;
                                }
                                else {
                                    resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + Mathf.Round(planetResourceCount[l, 1]);
                                    planetResourceCount[l, 1] = 0;
                                }
                            }
                        }
                    }
                }

                else if (planetResourcePriority1[l] == 1) // resource1
                {
                    if (planetResourceCount[l, 1] >= cargo[l]) {
                        resourceCountOnShip[l, 1] = cargo[l];
                        planetResourceCount[l, 1] = planetResourceCount[l, 1] - resourceCountOnShip[l, 1];
                    }
                    else {
                        resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + Mathf.Round(planetResourceCount[l, 1]);
                        planetResourceCount[l, 1] = 0;
                        cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 1];
                        if (planetResourcePriority2[l] == 0) // resource 0
                        {
                            if (planetResourceCount[l, 0] >= cargoTempLeftover) {
                                resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + cargoTempLeftover;
                                planetResourceCount[l, 0] = planetResourceCount[l, 0] - cargoTempLeftover;
                            }
                            else {
                                resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + Mathf.Round(planetResourceCount[l, 0]);
                                planetResourceCount[l, 0] = 0;
                                cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0] - resourceCountOnShip[l, 1];
                                if (planetResourceCount[l, 2] >= cargoTempLeftover) {
                                    resourceCountOnShip[l, 2] = resourceCountOnShip[l, 2] + cargoTempLeftover;
                                    planetResourceCount[l, 2] = planetResourceCount[l, 2] - cargoTempLeftover;
                                }
                                else {
                                    resourceCountOnShip[l, 2] = resourceCountOnShip[l, 2] + Mathf.Round(planetResourceCount[l, 2]);
                                    planetResourceCount[l, 2] = 0;
                                }
                            }
                        }
                        else {
                            if (planetResourceCount[l, 2] >= cargoTempLeftover) {
                                resourceCountOnShip[l, 2] = resourceCountOnShip[l, 2] + cargoTempLeftover;
                                planetResourceCount[l, 2] = planetResourceCount[l, 2] - cargoTempLeftover;
                            }
                            else {
                                resourceCountOnShip[l, 2] = resourceCountOnShip[l, 2] + Mathf.Round(planetResourceCount[l, 2]);
                                planetResourceCount[l, 2] = 0;
                                cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 1] - resourceCountOnShip[l, 2];
                                if (planetResourceCount[l, 0] >= cargoTempLeftover) {
                                    resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + cargoTempLeftover;
                                    planetResourceCount[l, 0] = planetResourceCount[l, 0] - cargoTempLeftover;
                                }
                                else {
                                    resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + Mathf.Round(planetResourceCount[l, 0]);
                                    planetResourceCount[l, 0] = 0;
                                }
                            }
                        }
                    }
                }

                else if (planetResourcePriority1[l] == 2) // resource2
                {
                    if (planetResourceCount[l, 2] >= cargo[l]) {
                        resourceCountOnShip[l, 2] = cargo[l];
                        planetResourceCount[l, 2] = planetResourceCount[l, 2] - resourceCountOnShip[l, 2];
                    }
                    else {
                        resourceCountOnShip[l, 2] = resourceCountOnShip[l, 2] + Mathf.Round(planetResourceCount[l, 2]);
                        planetResourceCount[l, 2] = 0;
                        cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 2];
                        if (planetResourcePriority2[l] == 0) // resource 0
                        {
                            if (planetResourceCount[l, 0] >= cargoTempLeftover) {
                                resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + cargoTempLeftover;
                                planetResourceCount[l, 0] = planetResourceCount[l, 0] - cargoTempLeftover;
                            }
                            else {
                                resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + Mathf.Round(planetResourceCount[l, 0]);
                                planetResourceCount[l, 0] = 0;
                                cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0] - resourceCountOnShip[l, 2];
                                if (planetResourceCount[l, 1] >= cargoTempLeftover) {
                                    resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + cargoTempLeftover;
                                    planetResourceCount[l, 1] = planetResourceCount[l, 1] - cargoTempLeftover;
                                }
                                else {
                                    resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + Mathf.Round(planetResourceCount[l, 1]);
                                    planetResourceCount[l, 1] = 0;
                                }
                            }
                        }
                        else {
                            if (planetResourceCount[l, 1] >= cargoTempLeftover) {
                                resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + cargoTempLeftover;
                                planetResourceCount[l, 1] = planetResourceCount[l, 1] - cargoTempLeftover;
                            }
                            else {
                                resourceCountOnShip[l, 1] = resourceCountOnShip[l, 1] + Mathf.Round(planetResourceCount[l, 1]);
                                planetResourceCount[l, 1] = 0;
                                cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 1] - resourceCountOnShip[l, 2];
                                if (planetResourceCount[l, 0] >= cargoTempLeftover) {
                                    resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + cargoTempLeftover;
                                    planetResourceCount[l, 0] = planetResourceCount[l, 0] - cargoTempLeftover;
                                }
                                else {
                                    resourceCountOnShip[l, 0] = resourceCountOnShip[l, 0] + Mathf.Round(planetResourceCount[l, 0]);
                                    planetResourceCount[l, 0] = 0;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Set on every path, even when nothing was loaded, so the pickup runs once per trip.
        resourcesPickedUpBool[l] = true;
    }

    /// <summary>
    /// Unloads planet l's ship into homebase. The index is copied to a because the animation
    /// coroutine reads it. The coroutine starts before the loop because it runs at once up to its
    /// first yield, so it reads the amounts before they are zeroed. Each loaded slot adds its
    /// rounded amount to the home stock and both gathered tallies. The flag is then cleared and a
    /// new trip is started.
    /// </summary>
    public void ResourceDropOff() {
        a = l;
        StartCoroutine("ResourceDropOffAnimation");

        for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
            if (resourceCountOnShip[a, i] > 0) {
                homebase.resourceCount[planetResource[a, i]] = homebase.resourceCount[planetResource[a, i]] + Mathf.Round(resourceCountOnShip[a, i]);
                homebase.resourceGatheredThisGalaxy[planetResource[a, i]] = homebase.resourceGatheredThisGalaxy[planetResource[a, i]] + Mathf.Round(resourceCountOnShip[a, i]);
                homebase.resourceGatheredTotal[planetResource[a, i]] = homebase.resourceGatheredTotal[planetResource[a, i]] + Mathf.Round(resourceCountOnShip[a, i]);
                resourceCountOnShip[a, i] = 0;
            }
        }
        resourcesPickedUpBool[a] = false;
        // RestartTrip reads l, which still equals a here.
        RestartTrip();
    }

    public void RecalculateSpecificRouteTimer() {
        // This reads secondsToCompleteTripLeft as last written by Timers, so it must run before
        // any code resets the trip.
        // The old trip length comes from the trip's dates: the total may already hold the new one.
        float oldSecondsToCompleteTripTotal = (float)(tripEndDate[IntSelect.planetSelectInt] - tripStartDate[IntSelect.planetSelectInt]).TotalSeconds;
        tripPercentComplete[IntSelect.planetSelectInt] = (oldSecondsToCompleteTripTotal - secondsToCompleteTripLeft[IntSelect.planetSelectInt]) / oldSecondsToCompleteTripTotal;
        newSecondsToCompleteTripTotal = planetDistance[IntSelect.planetSelectInt] / speed[IntSelect.planetSelectInt] * 2;
        // An old 20 s trip with 5 s left is 0.75 done. With a new total of 10 s, the stored total
        // becomes 10 + (20 - 10) * 0.75 = 17.5. The trip, 15 s in, then ends 2.5 s from now, the
        // same quarter of the new trip that was left of the old one.
        secondsToCompleteTripTotal[IntSelect.planetSelectInt] = newSecondsToCompleteTripTotal + ((oldSecondsToCompleteTripTotal - newSecondsToCompleteTripTotal) * tripPercentComplete[IntSelect.planetSelectInt]);
        tripEndDate[IntSelect.planetSelectInt] = tripStartDate[IntSelect.planetSelectInt].AddSeconds(secondsToCompleteTripTotal[IntSelect.planetSelectInt]);
        // PlanetMaxSpeedCheck reads c, so c is set to the selected planet first. A faster ship can
        // switch the planet into fast mode here.
        c = IntSelect.planetSelectInt;
        PlanetMaxSpeedCheck();
    }

    /// <summary>
    /// Shows a pop-up at planet a's home position with each loaded amount and its resource sprite,
    /// holds it for 0.3 s, fades it over 0.5 s and then hides it. The counter picks one of six
    /// pop-up sets in turn and wraps after set 5, so up to six drop-offs can be on screen without
    /// sharing a set.
    /// </summary>
    public IEnumerator ResourceDropOffAnimation() {
        if (resourceDropOffAnimationCounter == 0) {
            resourceDropOffAnimationCounter++;
            resourceDropOffTextObjectTransform0.transform.localPosition = shipHomeTransform[a].localPosition;
            resourceDropOffTextObject0.SetActive(true);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                resourceDropOffTextBox0[i].SetActive(true);
                // The amounts come from resourceCountOnShip, which ResourceDropOff zeroes right
                // after this first part runs.
                resourceDropOffText0[i].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, i], false, false);
                resourceDropOffImage0[i].sprite = uiManager.resourceSpriteArray[planetResource[a, i]];
                // Alpha is reset to full because the last use of this pop-up set left it faded to
                // 0.
                resourceDropOffText0[i].canvasRenderer.SetAlpha(1f);
                resourceDropOffImage0[i].canvasRenderer.SetAlpha(1f);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                // CrossFadeAlpha with ignoreTimeScale false fades over 0.5 s of scaled time.
                resourceDropOffText0[i].CrossFadeAlpha(0, 0.5f, false);
                resourceDropOffImage0[i].CrossFadeAlpha(0, 0.5f, false);
            }
            yield return new WaitForSeconds(0.5f);
            // Only boxes 1 and 2 are switched off. Box 0 is switched on again for every drop-off,
            // since every planet in the table has at least one slot, and the parent object is
            // hidden anyway.
            resourceDropOffTextBox0[1].SetActive(false);
            resourceDropOffTextBox0[2].SetActive(false);
            resourceDropOffTextObject0.SetActive(false);
        }
        else if (resourceDropOffAnimationCounter == 1) {
            resourceDropOffAnimationCounter++;
            // Same sequence on pop-up set 1.
            resourceDropOffTextObjectTransform1.transform.localPosition = shipHomeTransform[a].localPosition;
            resourceDropOffTextObject1.SetActive(true);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                resourceDropOffTextBox1[i].SetActive(true);
                resourceDropOffText1[i].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, i], false, false);
                resourceDropOffImage1[i].sprite = uiManager.resourceSpriteArray[planetResource[a, i]];
                resourceDropOffText1[i].canvasRenderer.SetAlpha(1f);
                resourceDropOffImage1[i].canvasRenderer.SetAlpha(1f);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                resourceDropOffText1[i].CrossFadeAlpha(0, 0.5f, false);
                resourceDropOffImage1[i].CrossFadeAlpha(0, 0.5f, false);
            }
            yield return new WaitForSeconds(0.4f);
            resourceDropOffTextBox1[1].SetActive(false);
            resourceDropOffTextBox1[2].SetActive(false);
            resourceDropOffTextObject1.SetActive(false);
        }
        else if (resourceDropOffAnimationCounter == 2) {
            resourceDropOffAnimationCounter++;
            // Same sequence on pop-up set 2.
            resourceDropOffTextObjectTransform2.transform.localPosition = shipHomeTransform[a].localPosition;
            resourceDropOffTextObject2.SetActive(true);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                resourceDropOffTextBox2[i].SetActive(true);
                resourceDropOffText2[i].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, i], false, false);
                resourceDropOffImage2[i].sprite = uiManager.resourceSpriteArray[planetResource[a, i]];
                resourceDropOffText2[i].canvasRenderer.SetAlpha(1f);
                resourceDropOffImage2[i].canvasRenderer.SetAlpha(1f);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                resourceDropOffText2[i].CrossFadeAlpha(0, 0.5f, false);
                resourceDropOffImage2[i].CrossFadeAlpha(0, 0.5f, false);
            }
            yield return new WaitForSeconds(0.4f);
            resourceDropOffTextBox2[1].SetActive(false);
            resourceDropOffTextBox2[2].SetActive(false);
            resourceDropOffTextObject2.SetActive(false);
        }
        else if (resourceDropOffAnimationCounter == 3) {
            resourceDropOffAnimationCounter++;
            // Same sequence on pop-up set 3.
            resourceDropOffTextObjectTransform3.transform.localPosition = shipHomeTransform[a].localPosition;
            resourceDropOffTextObject3.SetActive(true);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                resourceDropOffTextBox3[i].SetActive(true);
                resourceDropOffText3[i].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, i], false, false);
                resourceDropOffImage3[i].sprite = uiManager.resourceSpriteArray[planetResource[a, i]];
                resourceDropOffText3[i].canvasRenderer.SetAlpha(1f);
                resourceDropOffImage3[i].canvasRenderer.SetAlpha(1f);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                resourceDropOffText3[i].CrossFadeAlpha(0, 0.5f, false);
                resourceDropOffImage3[i].CrossFadeAlpha(0, 0.5f, false);
            }
            yield return new WaitForSeconds(0.4f);
            resourceDropOffTextBox3[1].SetActive(false);
            resourceDropOffTextBox3[2].SetActive(false);
            resourceDropOffTextObject3.SetActive(false);
        }
        else if (resourceDropOffAnimationCounter == 4) {
            resourceDropOffAnimationCounter++;
            // Same sequence on pop-up set 4.
            resourceDropOffTextObjectTransform4.transform.localPosition = shipHomeTransform[a].localPosition;
            resourceDropOffTextObject4.SetActive(true);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                resourceDropOffTextBox4[i].SetActive(true);
                resourceDropOffText4[i].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, i], false, false);
                resourceDropOffImage4[i].sprite = uiManager.resourceSpriteArray[planetResource[a, i]];
                resourceDropOffText4[i].canvasRenderer.SetAlpha(1f);
                resourceDropOffImage4[i].canvasRenderer.SetAlpha(1f);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                resourceDropOffText4[i].CrossFadeAlpha(0, 0.5f, false);
                resourceDropOffImage4[i].CrossFadeAlpha(0, 0.5f, false);
            }
            yield return new WaitForSeconds(0.4f);
            resourceDropOffTextBox4[1].SetActive(false);
            resourceDropOffTextBox4[2].SetActive(false);
            resourceDropOffTextObject4.SetActive(false);
        }
        else if (resourceDropOffAnimationCounter == 5) {
            // The last set resets the counter to 0, so the next drop-off uses set 0 again.
            resourceDropOffAnimationCounter = 0;
            resourceDropOffTextObjectTransform5.transform.localPosition = shipHomeTransform[a].localPosition;
            resourceDropOffTextObject5.SetActive(true);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                resourceDropOffTextBox5[i].SetActive(true);
                resourceDropOffText5[i].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, i], false, false);
                resourceDropOffImage5[i].sprite = uiManager.resourceSpriteArray[planetResource[a, i]];
                resourceDropOffText5[i].canvasRenderer.SetAlpha(1f);
                resourceDropOffImage5[i].canvasRenderer.SetAlpha(1f);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i <= planetResourcesAvailable[a] - 1; i++) {
                resourceDropOffText5[i].CrossFadeAlpha(0, 0.5f, false);
                resourceDropOffImage5[i].CrossFadeAlpha(0, 0.5f, false);
            }
            yield return new WaitForSeconds(0.4f);
            resourceDropOffTextBox5[1].SetActive(false);
            resourceDropOffTextBox5[2].SetActive(false);
            resourceDropOffTextObject5.SetActive(false);
        }
    }

    /// <summary>
    /// Returns to normal speed. Every rate is recomputed with gameSpeed 1 and the flag is cleared.
    /// The smelting and crafting speed bonuses are recomputed before their smelters change speed, a
    /// step the faster variants do not take.
    /// </summary>
    public void GameSpeed1x() {
        gameSpeed = 1;
        AllPlanetCalcs();
        gameSpeedCheatActiveBool = false;
        smelting.SmelterSpeedBonusTotalCalc();
        crafting.SmelterSpeedBonusTotalCalc();
        smelting.SmeltersChangeSpeed();
        crafting.SmeltersChangeSpeed();
    }

    /// <summary>
    /// Mining rates and ship speeds both double compared with 1x. Trips already under way keep
    /// their end dates, so only trips started later use the shorter round trip.
    /// </summary>
    public void GameSpeed2x() {
        gameSpeed = 2;
        AllPlanetCalcs();
        gameSpeedCheatActiveBool = true;
        smelting.SmeltersChangeSpeed();
        crafting.SmeltersChangeSpeed();
    }

    /// <summary>
    /// Sets four times normal speed, with the same recalculation as the 2x variant.
    /// </summary>
    public void GameSpeed4x() {
        gameSpeed = 4;
        AllPlanetCalcs();
        gameSpeedCheatActiveBool = true;
        smelting.SmeltersChangeSpeed();
        crafting.SmeltersChangeSpeed();
    }

    /// <summary>
    /// Sets eight times normal speed. More round trips fall under 0.25 s once their trips are next
    /// re-checked.
    /// </summary>
    public void GameSpeed8x() {
        gameSpeed = 8;
        AllPlanetCalcs();
        gameSpeedCheatActiveBool = true;
        smelting.SmeltersChangeSpeed();
        crafting.SmeltersChangeSpeed();
    }

    /// <summary>
    /// Sets sixteen times normal speed, with the same recalculation and flag as the other fast
    /// variants.
    /// </summary>
    public void GameSpeed16x() {
        gameSpeed = 16;
        AllPlanetCalcs();
        gameSpeedCheatActiveBool = true;
        smelting.SmeltersChangeSpeed();
        crafting.SmeltersChangeSpeed();
    }

    /// <summary>
    /// Sets thirty-two times normal speed, with the same recalculation and flag as the other fast
    /// variants.
    /// </summary>
    public void GameSpeed32x() {
        gameSpeed = 32;
        AllPlanetCalcs();
        gameSpeedCheatActiveBool = true;
        smelting.SmeltersChangeSpeed();
        crafting.SmeltersChangeSpeed();
    }

    /// <summary>
    /// Raises highestCurrentMineRate to the largest miningSpeed among indices up to
    /// bestPlanetUnlocked, locked planets included. It never lowers the value, so a drop in rates
    /// leaves the old peak. The value includes gameSpeed.
    /// </summary>
    public void CalculateHighMineRatePlanet() {
        for (int i = 0; i < bestPlanetUnlocked + 1; i++) {
            if (miningSpeed[i] > highestCurrentMineRate) {
                highestCurrentMineRate = miningSpeed[i];
            }
        }
    }

    public IEnumerator ResourceRealShippingPlanetCalc() {
        while (true) {
            for (int i = 0; i < bestPlanetUnlocked + 1; i++) {
                // A mine-limited planet can ship everything it mines, so each slot's arrival
                // equals its mining rate.
                if (planetMineLimited[i]) {
                    for (int y = 0; y < planetResourcesAvailable[i]; y++) {
                        resourceInPerSecPlanet[i, y] = planetResourcePerSec[i, y];
                    }
                }
                else {
                    // Otherwise shipping capacity is handed out in priority order, starting from
                    // zero, and each resource gets at most its production. For example, with
                    // capacity 10/s and priority-1 and priority-2 rates of 6/s each, the results are
                    // 6 and 4.
                    for (int y = 0; y < planetResourcesAvailable[i]; y++) {
                        resourceInPerSecPlanet[i, y] = 0;
                    }
                    if (planetShippingValuePerSec[i] >= planetResourcePerSec[i, planetResourcePriority1[i]]) {
                        resourceInPerSecPlanet[i, planetResourcePriority1[i]] = planetResourcePerSec[i, planetResourcePriority1[i]];
                        if (planetResourcesAvailable[i] > 1) {
                            if (planetShippingValuePerSec[i] >= planetResourcePerSec[i, planetResourcePriority1[i]] + planetResourcePerSec[i, planetResourcePriority2[i]]) {
                                resourceInPerSecPlanet[i, planetResourcePriority2[i]] = planetResourcePerSec[i, planetResourcePriority2[i]];
                                if (planetResourcesAvailable[i] > 2) {
                                    // The third-ranked slot receives all the capacity left after
                                    // the first two.
                                    resourceInPerSecPlanet[i, planetResourcePriority3[i]] = planetShippingValuePerSec[i] - planetResourcePerSec[i, planetResourcePriority1[i]] - planetResourcePerSec[i, planetResourcePriority2[i]];
                                }
                            }
                            else {
                                // Capacity that covers the first slot but not both goes partly to
                                // the second slot, and the third keeps the 0 set above.
                                resourceInPerSecPlanet[i, planetResourcePriority2[i]] = planetShippingValuePerSec[i] - planetResourcePerSec[i, planetResourcePriority1[i]];
                            }
                        }
                    }
                    else {
                        // If capacity is below the first slot's rate, all of it goes to that slot
                        // and the other slots stay 0.
                        resourceInPerSecPlanet[i, planetResourcePriority1[i]] = planetShippingValuePerSec[i];
                    }
                }
            }
            // Runs after every planet has been updated, so homebase reads a complete set of rates.
            homebase.ResourceInOutCalc();
            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// Started by name, which is what lets the stop method below end it by name.
    /// </summary>
    public void PlanetSpeedFunctionStart() => StartCoroutine("PlanetSpeedMaxFunction");

    /// <summary>
    /// Stopping by name only affects coroutines started by name, as the one above is.
    /// </summary>
    public void PlanetSpeedFunctionStop() => StopCoroutine("PlanetSpeedMaxFunction");

    /// <summary>
    /// Once a second, for each unlocked fast-mode planet, moves each slot's resourceInPerSecPlanet
    /// amount from the planet stock into homebase and both gathered tallies. The planet stock is
    /// clamped at 0. The trip dates are also reset to now each time, so if the planet leaves fast
    /// mode, Timers resumes with a trip that started within the last second.
    /// </summary>
    public IEnumerator PlanetSpeedMaxFunction() {
        while (true) {
            for (int i = 0; i <= bestPlanetUnlocked; i++) {
                if (planetSpeedPastMax[i] && planetUnlocked[i]) {
                    for (int y = 0; y < planetResourcesAvailable[i]; y++) {
                        homebase.resourceCount[planetResource[i, y]] += resourceInPerSecPlanet[i, y];
                        planetResourceCount[i, y] -= resourceInPerSecPlanet[i, y];
                        homebase.resourceGatheredTotal[planetResource[i, y]] += resourceInPerSecPlanet[i, y];
                        homebase.resourceGatheredThisGalaxy[planetResource[i, y]] += resourceInPerSecPlanet[i, y];
                        if (planetResourceCount[i, y] < 0) {
                            planetResourceCount[i, y] = 0;
                        }
                    }

                    // The round-trip total is refreshed from the current speed, so
                    // PlanetMaxSpeedCheck later sees the latest value.
                    secondsToPlanet[i] = planetDistance[i] / speed[i];
                    secondsToCompleteTripTotal[i] = secondsToPlanet[i] * 2;
                    tripStartDate[i] = System.DateTime.Now;
                    tripEndDate[i] = tripStartDate[i].AddSeconds(secondsToCompleteTripTotal[i]);
                    timespanToCompleteTripCurrent[i] = tripEndDate[i] - System.DateTime.Now;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Refreshes the one-way and round-trip times for every index up to bestPlanetUnlocked, locked
    /// planets included, without touching the trip dates. Timers keeps using the old end dates
    /// until the trips restart.
    /// </summary>
    public void CalculateAllSecondsToCompleteTrips() {
        for (int i = 0; i <= bestPlanetUnlocked; i++) {
            secondsToPlanet[i] = planetDistance[i] / speed[i];
            secondsToCompleteTripTotal[i] = secondsToPlanet[i] * 2;
        }
    }
}
