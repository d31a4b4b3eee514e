/*
 * Keeps the research-project tables and applies each project's effects when it is bought. Start
 * fills parallel arrays for projects 0 to 67, all indexed by project number: name, description, up
 * to three cost slots and up to three prerequisite projects. It then scales the costs by a
 * prestige multiplier, records the highest unlocked index and starts a loop that recounts
 * affordable projects every three seconds for the bottom-bar badge. ProjectUnlock is the purchase
 * path: it reads the chosen project from the static IntSelect.projectSelectInt, deducts its costs
 * from homebase, sets its unlocked flag, refreshes availability and the panels, then calls that
 * project's effect in other systems such as smelting, crafting, planets, colonize, rovers,
 * managers and beacon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Projects : MonoBehaviour
{

    /// <summary>
    /// Each of these references is used directly, with no null check, on the paths that touch it,
    /// so all must be assigned in the scene before those paths run.
    /// </summary>
    public Homebase homebase;
    public UIManager uiManager;
    public Planets planets;
    public Sounds sounds;
    public Shipments shipments;
    public Rovers rovers;
    public Managers managers;
    public Smelting smelting;
    public Crafting crafting;
    public Colonize colonize;
    public Prestige prestige;
    public Achievements achievements;
    public Tasks tasks;
    public Dialogue dialogue;
    public Beacon beacon;

    /// <summary>
    /// Cost actually charged, per [project, slot]. ProjectCostCalcAll sets each used slot to the
    /// base cost times the prestige multiplier, rounded and clamped to at least 1, and leaves
    /// unused slots at 0.
    /// </summary>
    public float[,] resourceCountRequired = new float[80, 3];
    /// <summary>
    /// Unscaled cost per [project, slot], written once in Start and kept apart from the scaled
    /// table so ProjectCostCalcAll can be rerun without compounding earlier scaling.
    /// </summary>
    public float[,] resourceCountRequiredBase = new float[80, 3];
    /// <summary>
    /// Not allocated here: Start writes indices 0 to 67 into projectName, projectDescription and
    /// resourcesRequired, so these arrays must already hold at least 68 entries.
    /// </summary>
    public string[] projectName;
    public string[] projectDescription;
    /// <summary>
    /// Number of used cost slots per project, 1 to 3 in the table. Cost scaling and the value total
    /// stop at this count, while ProjectUnlock's deduction and ProjectsAffordableCheck always read
    /// all three slots.
    /// </summary>
    public int[] resourcesRequired;
    /// <summary>
    /// Index into homebase.resourceCount, resourceActualValue and resourceBaseValue for each
    /// [project, slot]; an unused slot keeps the default 0 and so points at resource 0.
    /// </summary>
    public int[,] resourceNumber = new int[80, 3];

    public bool[] projectAvailableBool; // works out which projects should be available for display, same as in colonize
    /// <summary>
    /// Its length bounds the loops in ProjectCostCalcAll, HighestProjectUnlockedCalc and
    /// ProjectsAffordableCheck, and since those loops also index the [80, 3] tables it must not
    /// exceed 80.
    /// </summary>
    public bool[] projectUnlockedBool;
    /// <summary>
    /// Up to three prerequisite project indices per project. A value of 0 counts as an empty slot,
    /// so a dependency on project 0 cannot be expressed here and is handled by hand in
    /// DetermineAvailableProjects.
    /// </summary>
    public int[,] projectDependency = new int[80, 3];

    public Sprite[] projectCornerSprite;
    public Image projectDetailCornerImage;
    public GameObject projectDetailCornerImageObject;
    /// <summary>
    /// Largest project index whose unlocked flag has been seen true; HighestProjectUnlockedCalc
    /// only ever raises it.
    /// </summary>
    public int highestProjectUnlocked;

    /// <summary>
    /// Badge on the projects bottom-bar button; ProjectsAffordableCheck either shows it with the
    /// affordable count or hides it.
    /// </summary>
    public GameObject projectBottomBarRedDotObject;
    public Text projectBottomBarRedDotText;
    /// <summary>
    /// Count of projects that are available, not yet unlocked and payable from current resources,
    /// recomputed from zero on each ProjectsAffordableCheck.
    /// </summary>
    public int projectsCurrentlyAffordable;
    public int a;
    public int b;

    /// <summary>
    /// The table fill must come first, because ProjectCostCalcAll reads the base costs and slot
    /// counts written here and the first affordability pass reads the scaled costs that it
    /// produces.
    /// </summary>
    private void Start()
    {

        // Each entry sets the name, description, slot count, the resource index and base cost of
        // each used slot, and the first prerequisite. Slots left unset keep resource 0 with a base
        // cost of 0, so the three-slot deduction and comparison subtract 0 and compare against 0
        // for them. Project 0 lists project 1 as its prerequisite, but DetermineAvailableProjects
        // also opens it once project 3 is unlocked.
        projectName[0] = "Smelter";
        projectDescription[0] = "Refine ores into more valuable materials";
        resourcesRequired[0] = 2;
        resourceNumber[0, 0] = 0;
        resourceNumber[0, 1] = 1;
        resourceCountRequiredBase[0, 0] = 600;
        resourceCountRequiredBase[0, 1] = 250;
        projectDependency[0, 0] = 1;

        // Telescope projects form one prerequisite chain, 1, 4, 9, 10, 11, 26, 27, 28, 29 and then
        // 37 to 46. In that order they map to Telescope1Unlock through Telescope19Unlock, so
        // Telescope k reveals the planets from index 3k+1 onward: three per tier, and two for the
        // last.
        projectName[1] = "Telescope 1";
        projectDescription[1] = "Extends vision to 3 more planets";
        resourcesRequired[1] = 2;
        resourceNumber[1, 0] = 1;
        resourceNumber[1, 1] = 30;
        resourceCountRequiredBase[1, 0] = 1500;
        resourceCountRequiredBase[1, 1] = 5;
        projectDependency[1, 0] = 15;

        projectName[2] = "Crafter";
        projectDescription[2] = "Crafts items from raw materials";
        resourcesRequired[2] = 2;
        resourceNumber[2, 0] = 2;
        resourceNumber[2, 1] = 31;
        resourceCountRequiredBase[2, 0] = 5000;
        resourceCountRequiredBase[2, 1] = 5;
        // Prerequisite 0 is read as empty, so the loop in DetermineAvailableProjects never opens
        // this project; instead it is set available whenever project 0 is unlocked and unavailable
        // otherwise.
        projectDependency[2, 0] = 0;

        // Also listed with prerequisite 0; DetermineAvailableProjects marks it available on every
        // call, which makes it one of the starting projects alongside project 15.
        projectName[3] = "Asteroid Miner";
        projectDescription[3] = "Ability to mine asteroids for ore";
        resourcesRequired[3] = 2;
        resourceNumber[3, 0] = 0;
        resourceNumber[3, 1] = 1;
        resourceCountRequiredBase[3, 0] = 400;
        resourceCountRequiredBase[3, 1] = 100;
        projectDependency[3, 0] = 0;

        projectName[4] = "Telescope 2";
        projectDescription[4] = "Extends vision to 3 more planets";
        resourcesRequired[4] = 2;
        resourceNumber[4, 0] = 32;
        resourceNumber[4, 1] = 3;
        resourceCountRequiredBase[4, 0] = 10;
        resourceCountRequiredBase[4, 1] = 500;
        projectDependency[4, 0] = 1;

        // The scouting tiers chain 21, 30, 31 and then 5. Their unlock methods set the colonize
        // request cap to 4, 5 and 6 in turn, so this order keeps the absolute cap rising.
        projectName[5] = "Colonization Superior Scouting";
        projectDescription[5] = "Increases max colonization tasks available from 5 to 6";
        resourcesRequired[5] = 1;
        resourceNumber[5, 0] = 7;
        resourceCountRequiredBase[5, 0] = 25000;
        projectDependency[5, 0] = 31;

        // Tax incentive tiers chain 50, 6 and then 7; none of the three has a branch in
        // ProjectUnlock, so buying one only sets its unlocked flag and updates the shared
        // bookkeeping.
        projectName[6] = "Colony Advanced Tax Incentives";
        projectDescription[6] = "Planet upgrade prices reduced by 5% more per colony level (mine, speed, cargo)";
        resourcesRequired[6] = 1;
        resourceNumber[6, 0] = 37;
        resourceCountRequiredBase[6, 0] = 60;
        projectDependency[6, 0] = 50;

        projectName[7] = "Colony Superior Tax Incentives";
        projectDescription[7] = "Planet upgrade prices reduced by 5% more per colony level (mine, speed, cargo)";
        resourcesRequired[7] = 1;
        resourceNumber[7, 0] = 42;
        resourceCountRequiredBase[7, 0] = 60;
        projectDependency[7, 0] = 6;

        projectName[8] = "Cargo Logistics";
        projectDescription[8] = "Ability to prioritize which ore to pick up first, even if it isn't the most valuable";
        resourcesRequired[8] = 2;
        resourceNumber[8, 0] = 34;
        resourceNumber[8, 1] = 75;
        resourceCountRequiredBase[8, 0] = 10;
        resourceCountRequiredBase[8, 1] = 3;
        projectDependency[8, 0] = 10;

        projectName[9] = "Telescope 3";
        projectDescription[9] = "Extends vision to 3 more planets";
        resourcesRequired[9] = 2;
        resourceNumber[9, 0] = 71;
        resourceNumber[9, 1] = 33;
        resourceCountRequiredBase[9, 0] = 10;
        resourceCountRequiredBase[9, 1] = 15;
        projectDependency[9, 0] = 4;

        projectName[10] = "Telescope 4";
        projectDescription[10] = "Extends vision to 3 more planets";
        resourcesRequired[10] = 2;
        resourceNumber[10, 0] = 73;
        resourceNumber[10, 1] = 34;
        resourceCountRequiredBase[10, 0] = 5;
        resourceCountRequiredBase[10, 1] = 20;
        projectDependency[10, 0] = 9;

        projectName[11] = "Telescope 5";
        projectDescription[11] = "Extends vision to 3 more planets";
        resourcesRequired[11] = 2;
        resourceNumber[11, 0] = 75;
        resourceNumber[11, 1] = 36;
        resourceCountRequiredBase[11, 0] = 3;
        resourceCountRequiredBase[11, 1] = 10;
        projectDependency[11, 0] = 10;

        projectName[12] = "Rover";
        projectDescription[12] = "Ability to scan planets for valuable items";
        resourcesRequired[12] = 1;
        resourceNumber[12, 0] = 70;
        resourceCountRequiredBase[12, 0] = 10;
        projectDependency[12, 0] = 3;

        // Three colonization efficiency tiers chain 25, 59 and then 13, and ProjectUnlock sends
        // all three to the same colonize.ColonizationEfficiencyUnlock call.
        projectName[13] = "Colonization Superior Efficiency";
        projectDescription[13] = "Colonization costs 20% less resources";
        resourcesRequired[13] = 2;
        resourceNumber[13, 0] = 42;
        resourceNumber[13, 1] = 80;
        resourceCountRequiredBase[13, 0] = 50;
        resourceCountRequiredBase[13, 1] = 15;
        projectDependency[13, 0] = 59;

        // DetermineAvailableProjects clears both the unlocked and the available flag of this
        // project on every call, so it never stays in the list whatever the state of its
        // prerequisite 13.
        projectName[14] = "Rover 3";
        projectDescription[14] = "Unlocks 3rd rover";
        resourcesRequired[14] = 2;
        resourceNumber[14, 0] = 41;
        resourceNumber[14, 1] = 80;
        resourceCountRequiredBase[14, 0] = 10;
        resourceCountRequiredBase[14, 1] = 5;
        projectDependency[14, 0] = 13;

        // Prerequisite 1 is listed, but DetermineAvailableProjects marks this project available on
        // every call regardless.
        projectName[15] = "Management";
        projectDescription[15] = "Hire and assign managers to planets";
        resourcesRequired[15] = 2;
        resourceNumber[15, 0] = 0;
        resourceNumber[15, 1] = 1;
        resourceCountRequiredBase[15, 0] = 400;
        resourceCountRequiredBase[15, 1] = 50;
        projectDependency[15, 0] = 1;

        projectName[16] = "Advanced Furnace";
        projectDescription[16] = "All smelters speed x 1.20";
        resourcesRequired[16] = 2;
        resourceNumber[16, 0] = 74;
        resourceNumber[16, 1] = 34;
        resourceCountRequiredBase[16, 0] = 3;
        resourceCountRequiredBase[16, 1] = 10;
        projectDependency[16, 0] = 0;

        projectName[17] = "Advanced Crafter";
        projectDescription[17] = "All crafters speed x 1.20";
        resourcesRequired[17] = 2;
        resourceNumber[17, 0] = 76;
        resourceNumber[17, 1] = 36;
        resourceCountRequiredBase[17, 0] = 5;
        resourceCountRequiredBase[17, 1] = 50;
        projectDependency[17, 0] = 2;

        projectName[18] = "Advanced Mining";
        projectDescription[18] = "All planet mine rates x 1.25";
        resourcesRequired[18] = 2;
        resourceNumber[18, 0] = 72;
        resourceNumber[18, 1] = 34;
        resourceCountRequiredBase[18, 0] = 5;
        resourceCountRequiredBase[18, 1] = 20;
        projectDependency[18, 0] = 12;

        projectName[19] = "Advanced Thrusters";
        projectDescription[19] = "All ship speeds x 1.25";
        resourcesRequired[19] = 2;
        resourceNumber[19, 0] = 74;
        resourceNumber[19, 1] = 36;
        resourceCountRequiredBase[19, 0] = 2;
        resourceCountRequiredBase[19, 1] = 10;
        projectDependency[19, 0] = 18;

        projectName[20] = "Advanced Cargo Handling";
        projectDescription[20] = "All ship cargo x 1.25";
        resourcesRequired[20] = 2;
        resourceNumber[20, 0] = 73;
        resourceNumber[20, 1] = 35;
        resourceCountRequiredBase[20, 0] = 5;
        resourceCountRequiredBase[20, 1] = 25;
        projectDependency[20, 0] = 18;

        projectName[21] = "Colonization";
        projectDescription[21] = "Complete planet requests to colonize them and earn bonuses";
        resourcesRequired[21] = 2;
        resourceNumber[21, 0] = 30;
        resourceNumber[21, 1] = 31;
        resourceCountRequiredBase[21, 0] = 20;
        resourceCountRequiredBase[21, 1] = 10;
        projectDependency[21, 0] = 15;

        projectName[22] = "Rover Advanced Logistics";
        projectDescription[22] = "Unlocks an additional mission choice for new scans";
        resourcesRequired[22] = 3;
        resourceNumber[22, 0] = 37;
        resourceNumber[22, 1] = 72;
        resourceNumber[22, 2] = 76;
        resourceCountRequiredBase[22, 0] = 20;
        resourceCountRequiredBase[22, 1] = 20;
        resourceCountRequiredBase[22, 2] = 10;
        projectDependency[22, 0] = 11;

        projectName[23] = "Rover Scanning Module";
        projectDescription[23] = "+5% chance of rovers finding all rewards";
        resourcesRequired[23] = 2;
        resourceNumber[23, 0] = 34;
        resourceNumber[23, 1] = 78;
        resourceCountRequiredBase[23, 0] = 100;
        resourceCountRequiredBase[23, 1] = 1;
        projectDependency[23, 0] = 22;

        projectName[24] = "Market Insight";
        projectDescription[24] = "Ability to forecast upcoming market changes";
        resourcesRequired[24] = 2;
        resourceNumber[24, 0] = 35;
        resourceNumber[24, 1] = 73;
        resourceCountRequiredBase[24, 0] = 20;
        resourceCountRequiredBase[24, 1] = 10;
        projectDependency[24, 0] = 10;

        projectName[25] = "Colonization Efficiency";
        projectDescription[25] = "Colonization costs 20% less resources";
        resourcesRequired[25] = 2;
        resourceNumber[25, 0] = 35;
        resourceNumber[25, 1] = 73;
        resourceCountRequiredBase[25, 0] = 15;
        resourceCountRequiredBase[25, 1] = 10;
        projectDependency[25, 0] = 21;

        projectName[26] = "Telescope 6";
        projectDescription[26] = "Extends vision to 3 more planets";
        resourcesRequired[26] = 2;
        resourceNumber[26, 0] = 77;
        resourceNumber[26, 1] = 37;
        resourceCountRequiredBase[26, 0] = 3;
        resourceCountRequiredBase[26, 1] = 25;
        projectDependency[26, 0] = 11;

        projectName[27] = "Telescope 7";
        projectDescription[27] = "Extends vision to 3 more planets";
        resourcesRequired[27] = 2;
        resourceNumber[27, 0] = 79;
        resourceNumber[27, 1] = 39;
        resourceCountRequiredBase[27, 0] = 3;
        resourceCountRequiredBase[27, 1] = 20;
        projectDependency[27, 0] = 26;

        projectName[28] = "Telescope 8";
        projectDescription[28] = "Extends vision to 3 more planets";
        resourcesRequired[28] = 2;
        resourceNumber[28, 0] = 80;
        resourceNumber[28, 1] = 40;
        resourceCountRequiredBase[28, 0] = 3;
        resourceCountRequiredBase[28, 1] = 10;
        projectDependency[28, 0] = 27;

        projectName[29] = "Telescope 9";
        projectDescription[29] = "Extends vision to 3 more planets";
        resourcesRequired[29] = 2;
        resourceNumber[29, 0] = 81;
        resourceNumber[29, 1] = 41;
        resourceCountRequiredBase[29, 0] = 3;
        resourceCountRequiredBase[29, 1] = 10;
        projectDependency[29, 0] = 28;

        projectName[30] = "Colonization Scouting";
        projectDescription[30] = "Increases max colonization tasks available from 3 to 4";
        resourcesRequired[30] = 1;
        resourceNumber[30, 0] = 71;
        resourceCountRequiredBase[30, 0] = 15;
        projectDependency[30, 0] = 21;

        projectName[31] = "Colonization Advanced Scouting";
        projectDescription[31] = "Increases max colonization tasks available from 4 to 5";
        resourcesRequired[31] = 1;
        resourceNumber[31, 0] = 35;
        resourceCountRequiredBase[31, 0] = 40;
        projectDependency[31, 0] = 30;

        projectName[32] = "Smelting Efficiency";
        projectDescription[32] = "Decreases ingredients required by 20% for all smelters";
        resourcesRequired[32] = 1;
        resourceNumber[32, 0] = 37;
        resourceCountRequiredBase[32, 0] = 200;
        projectDependency[32, 0] = 16;

        projectName[33] = "Crafting Efficiency";
        projectDescription[33] = "Decreases ingredients required by 20% for all crafters";
        resourcesRequired[33] = 1;
        resourceNumber[33, 0] = 79;
        resourceCountRequiredBase[33, 0] = 30;
        projectDependency[33, 0] = 17;

        // With two prerequisites, only one of them is needed: DetermineAvailableProjects sets the
        // flag as soon as either 19 or 20 is unlocked. The same holds for projects 50, 53 and 54.
        projectName[34] = "Superior Mining";
        projectDescription[34] = "All planet mine rates x 1.25";
        resourcesRequired[34] = 2;
        resourceNumber[34, 0] = 80;
        resourceNumber[34, 1] = 39;
        resourceCountRequiredBase[34, 0] = 10;
        resourceCountRequiredBase[34, 1] = 25;
        projectDependency[34, 0] = 19;
        projectDependency[34, 1] = 20;

        projectName[35] = "Superior Thrusters";
        projectDescription[35] = "All ship speeds x 1.25";
        resourcesRequired[35] = 1;
        resourceNumber[35, 0] = 81;
        resourceCountRequiredBase[35, 0] = 4;
        projectDependency[35, 0] = 34;

        projectName[36] = "Superior Cargo Handling";
        projectDescription[36] = "All ship cargo x 1.25";
        resourcesRequired[36] = 1;
        resourceNumber[36, 0] = 40;
        resourceCountRequiredBase[36, 0] = 50;
        projectDependency[36, 0] = 34;

        projectName[37] = "Telescope 10";
        projectDescription[37] = "Extends vision to 3 more planets";
        resourcesRequired[37] = 2;
        resourceNumber[37, 0] = 82;
        resourceNumber[37, 1] = 42;
        resourceCountRequiredBase[37, 0] = 3;
        resourceCountRequiredBase[37, 1] = 10;
        projectDependency[37, 0] = 29;

        projectName[38] = "Telescope 11";
        projectDescription[38] = "Extends vision to 3 more planets";
        resourcesRequired[38] = 2;
        resourceNumber[38, 0] = 83;
        resourceNumber[38, 1] = 43;
        resourceCountRequiredBase[38, 0] = 3;
        resourceCountRequiredBase[38, 1] = 10;
        projectDependency[38, 0] = 37;

        projectName[39] = "Telescope 12";
        projectDescription[39] = "Extends vision to 3 more planets";
        resourcesRequired[39] = 2;
        resourceNumber[39, 0] = 84;
        resourceNumber[39, 1] = 44;
        resourceCountRequiredBase[39, 0] = 3;
        resourceCountRequiredBase[39, 1] = 10;
        projectDependency[39, 0] = 38;

        projectName[40] = "Telescope 13";
        projectDescription[40] = "Extends vision to 3 more planets";
        resourcesRequired[40] = 2;
        resourceNumber[40, 0] = 86;
        resourceNumber[40, 1] = 45;
        resourceCountRequiredBase[40, 0] = 3;
        resourceCountRequiredBase[40, 1] = 10;
        projectDependency[40, 0] = 39;

        projectName[41] = "Telescope 14";
        projectDescription[41] = "Extends vision to 3 more planets";
        resourcesRequired[41] = 2;
        resourceNumber[41, 0] = 88;
        resourceNumber[41, 1] = 46;
        resourceCountRequiredBase[41, 0] = 3;
        resourceCountRequiredBase[41, 1] = 10;
        projectDependency[41, 0] = 40;

        projectName[42] = "Telescope 15";
        projectDescription[42] = "Extends vision to 3 more planets";
        resourcesRequired[42] = 2;
        resourceNumber[42, 0] = 83;
        resourceNumber[42, 1] = 47;
        resourceCountRequiredBase[42, 0] = 3;
        resourceCountRequiredBase[42, 1] = 10;
        projectDependency[42, 0] = 41;

        projectName[43] = "Telescope 16";
        projectDescription[43] = "Extends vision to 3 more planets";
        resourcesRequired[43] = 2;
        resourceNumber[43, 0] = 83;
        resourceNumber[43, 1] = 48;
        resourceCountRequiredBase[43, 0] = 3;
        resourceCountRequiredBase[43, 1] = 10;
        projectDependency[43, 0] = 42;

        projectName[44] = "Telescope 17";
        projectDescription[44] = "Extends vision to 3 more planets";
        resourcesRequired[44] = 2;
        resourceNumber[44, 0] = 83;
        resourceNumber[44, 1] = 49;
        resourceCountRequiredBase[44, 0] = 3;
        resourceCountRequiredBase[44, 1] = 10;
        projectDependency[44, 0] = 43;

        projectName[45] = "Telescope 18";
        projectDescription[45] = "Extends vision to 3 more planets";
        resourcesRequired[45] = 2;
        resourceNumber[45, 0] = 83;
        resourceNumber[45, 1] = 50;
        resourceCountRequiredBase[45, 0] = 3;
        resourceCountRequiredBase[45, 1] = 10;
        projectDependency[45, 0] = 44;

        projectName[46] = "Telescope 19";
        projectDescription[46] = "Extends vision to 2 more planets";
        resourcesRequired[46] = 2;
        resourceNumber[46, 0] = 83;
        resourceNumber[46, 1] = 43;
        resourceCountRequiredBase[46, 0] = 3;
        resourceCountRequiredBase[46, 1] = 10;
        projectDependency[46, 0] = 45;

        projectName[47] = "Resource Details";
        projectDescription[47] = "Adds a detail panel with resource stats. Accessed from resource panel";
        resourcesRequired[47] = 1;
        resourceNumber[47, 0] = 72;
        resourceCountRequiredBase[47, 0] = 3;
        projectDependency[47, 0] = 4;

        projectName[48] = "Asteroid Refined Drilling";
        projectDescription[48] = "10% chance of an asteroid containing 20x normal value worth of alloy";
        resourcesRequired[48] = 2;
        resourceNumber[48, 0] = 33;
        resourceNumber[48, 1] = 32;
        resourceCountRequiredBase[48, 0] = 40;
        resourceCountRequiredBase[48, 1] = 80;
        projectDependency[48, 0] = 9;

        // Beacon

        projectName[49] = "Beacon";
        projectDescription[49] = "Constructs a beacon that provides bonuses to clusters of planets";
        resourcesRequired[49] = 1;
        resourceNumber[49, 0] = 31;
        resourceCountRequiredBase[49, 0] = 15;
        projectDependency[49, 0] = 1;

        projectName[50] = "Colony Tax Incentives";
        projectDescription[50] = "Planet upgrade prices reduced by 5% per colony level (mine, speed, cargo)";
        resourcesRequired[50] = 1;
        resourceNumber[50, 0] = 34;
        resourceCountRequiredBase[50, 0] = 60;
        projectDependency[50, 0] = 25;
        projectDependency[50, 1] = 30;

        projectName[51] = "Advanced Alloy Value";
        projectDescription[51] = "x1.15 to all alloy values";
        resourcesRequired[51] = 2;
        resourceNumber[51, 0] = 75;
        resourceNumber[51, 1] = 35;
        resourceCountRequiredBase[51, 0] = 3;
        resourceCountRequiredBase[51, 1] = 10;
        projectDependency[51, 0] = 16;

        projectName[52] = "Advanced Item Value";
        projectDescription[52] = "x1.15 to all item values";
        resourcesRequired[52] = 2;
        resourceNumber[52, 0] = 76;
        resourceNumber[52, 1] = 35;
        resourceCountRequiredBase[52, 0] = 1;
        resourceCountRequiredBase[52, 1] = 5;
        projectDependency[52, 0] = 17;

        projectName[53] = "Superior Furnace";
        projectDescription[53] = "All smelters speed x1.20";
        resourcesRequired[53] = 3;
        resourceNumber[53, 0] = 41;
        resourceNumber[53, 1] = 40;
        resourceNumber[53, 2] = 39;
        resourceCountRequiredBase[53, 0] = 5;
        resourceCountRequiredBase[53, 1] = 20;
        resourceCountRequiredBase[53, 2] = 50;
        projectDependency[53, 0] = 51;
        projectDependency[53, 1] = 32;

        projectName[54] = "Superior Crafting";
        projectDescription[54] = "All crafters speed x1.20";
        resourcesRequired[54] = 3;
        resourceNumber[54, 0] = 82;
        resourceNumber[54, 1] = 81;
        resourceNumber[54, 2] = 80;
        resourceCountRequiredBase[54, 0] = 2;
        resourceCountRequiredBase[54, 1] = 10;
        resourceCountRequiredBase[54, 2] = 20;
        projectDependency[54, 0] = 52;
        projectDependency[54, 1] = 33;

        projectName[55] = "Manager Training";
        projectDescription[55] = "All manager benefits x1.10";
        resourcesRequired[55] = 2;
        resourceNumber[55, 0] = 80;
        resourceNumber[55, 1] = 38;
        resourceCountRequiredBase[55, 0] = 1;
        resourceCountRequiredBase[55, 1] = 50;
        projectDependency[55, 0] = 26;

        projectName[56] = "Advanced Manager Training";
        projectDescription[56] = "All manager benefits x1.10";
        resourcesRequired[56] = 2;
        resourceNumber[56, 0] = 83;
        resourceNumber[56, 1] = 81;
        resourceCountRequiredBase[56, 0] = 2;
        resourceCountRequiredBase[56, 1] = 10;
        projectDependency[56, 0] = 37;

        projectName[57] = "Superior Manager Training";
        projectDescription[57] = "All manager benefits x1.10";
        resourcesRequired[57] = 1;
        resourceNumber[57, 0] = 44;
        resourceCountRequiredBase[57, 0] = 200;
        projectDependency[57, 0] = 40;

        // Ore targeting tiers chain 8, 58 and then 65. The two later tiers each add 15 to the
        // priority ore's yield on the planets unlocked at the moment of purchase.
        projectName[58] = "Ore Targeting";
        projectDescription[58] = "Prioritized ore on each planet receives +15% yield bonus (total will be 115%)";
        resourcesRequired[58] = 2;
        resourceNumber[58, 0] = 73;
        resourceNumber[58, 1] = 72;
        resourceCountRequiredBase[58, 0] = 100;
        resourceCountRequiredBase[58, 1] = 50;
        projectDependency[58, 0] = 8;

        projectName[59] = "Colonization Advanced Efficiency";
        projectDescription[59] = "Colonization costs 20% less resources";
        resourcesRequired[59] = 2;
        resourceNumber[59, 0] = 38;
        resourceNumber[59, 1] = 77;
        resourceCountRequiredBase[59, 0] = 40;
        resourceCountRequiredBase[59, 1] = 10;
        projectDependency[59, 0] = 25;

        projectName[60] = "Smelting Specialist";
        projectDescription[60] = "10% chance to smelt double of an alloy";
        resourcesRequired[60] = 2;
        resourceNumber[60, 0] = 78;
        resourceNumber[60, 1] = 81;
        resourceCountRequiredBase[60, 0] = 5;
        resourceCountRequiredBase[60, 1] = 2;
        projectDependency[60, 0] = 51;

        projectName[61] = "Crafting Specialist";
        projectDescription[61] = "10% chance to craft double of an item";
        resourcesRequired[61] = 2;
        resourceNumber[61, 0] = 81;
        resourceNumber[61, 1] = 83;
        resourceCountRequiredBase[61, 0] = 3;
        resourceCountRequiredBase[61, 1] = 2;
        projectDependency[61, 0] = 52;

        projectName[62] = "Preferred Vendor";
        projectDescription[62] = "Price of building new smelters and crafters reduced by 50%";
        resourcesRequired[62] = 3;
        resourceNumber[62, 0] = 71;
        resourceNumber[62, 1] = 73;
        resourceNumber[62, 2] = 75;
        resourceCountRequiredBase[62, 0] = 200;
        resourceCountRequiredBase[62, 1] = 75;
        resourceCountRequiredBase[62, 2] = 40;
        projectDependency[62, 0] = 53;

        projectName[63] = "Superior Alloy Value";
        projectDescription[63] = "x1.15 to all alloy values";
        resourcesRequired[63] = 2;
        resourceNumber[63, 0] = 7;
        resourceNumber[63, 1] = 77;
        resourceCountRequiredBase[63, 0] = 250000;
        resourceCountRequiredBase[63, 1] = 30;
        projectDependency[63, 0] = 51;

        projectName[64] = "Superior Item Value";
        projectDescription[64] = "x1.15 to all item values";
        resourcesRequired[64] = 2;
        resourceNumber[64, 0] = 42;
        resourceNumber[64, 1] = 80;
        resourceCountRequiredBase[64, 0] = 200;
        resourceCountRequiredBase[64, 1] = 25;
        projectDependency[64, 0] = 52;

        projectName[65] = "Advanced Ore Targeting";
        projectDescription[65] = "Prioritized ore on each planet receives +30% yield bonus";
        resourcesRequired[65] = 2;
        resourceNumber[65, 0] = 78;
        resourceNumber[65, 1] = 82;
        resourceCountRequiredBase[65, 0] = 100;
        resourceCountRequiredBase[65, 1] = 15;
        projectDependency[65, 0] = 58;

        projectName[66] = "Inside Trader";
        projectDescription[66] = "+15% chance of positive market fluctuations (on all future changes)";
        resourcesRequired[66] = 2;
        resourceNumber[66, 0] = 38;
        resourceNumber[66, 1] = 76;
        resourceCountRequiredBase[66, 0] = 25;
        resourceCountRequiredBase[66, 1] = 10;
        projectDependency[66, 0] = 24;

        // Like several other entries, this one has no branch in ProjectUnlock, so this class does
        // nothing on purchase beyond setting its flag and the shared bookkeeping.
        projectName[67] = "Furnace Overdrive";
        projectDescription[67] = "Ability to put 1 furnace into overdrive. Smelt speed x2, but ingredients cost +50%";
        resourcesRequired[67] = 2;
        resourceNumber[67, 0] = 43;
        resourceNumber[67, 1] = 85;
        resourceCountRequiredBase[67, 0] = 20;
        resourceCountRequiredBase[67, 1] = 1;
        projectDependency[67, 0] = 53;

        // Must follow the table fill; the affordability pass that the coroutine runs next compares
        // against the scaled costs written here.
        ProjectCostCalcAll();
        HighestProjectUnlockedCalc();

        // Started by its name string, which is what a StopCoroutine call would have to match. Its
        // first pass runs immediately, before the first three-second wait.
        StartCoroutine("ProjectsAffordableCheckFunction");

    }


    /// <summary>
    /// Rebuilds every used cost slot from its base value times prestige.prestigeRewardBenefit[6],
    /// rounded to the nearest integer. A base of 250 with a multiplier of 0.8 becomes 200, while a
    /// base of 1 with a multiplier of 0.4 gives 0.4, which rounds to 0 and is clamped to 1. Since
    /// it always starts from the base table, running it again does not compound.
    /// </summary>
    public void ProjectCostCalcAll()
    {
        for (int i = 0; i < projectUnlockedBool.Length; i++)
        {
            // Only slots below resourcesRequired[i] are written, so unused slots keep whatever
            // they already held, which for the tables filled in Start is 0.
            for (int j = 0; j < resourcesRequired[i]    ; j++)
            {
                resourceCountRequired[i, j] = Mathf.RoundToInt(resourceCountRequiredBase[i, j] * prestige.prestigeRewardBenefit[6]);
                // Keeps every used slot costing at least one unit even when the scaling rounds it
                // down to 0.
                if (resourceCountRequired[i, j] < 1) { resourceCountRequired[i, j] = 1; }
            }
            
        }
    }

    /// <summary>
    /// Buys the project at IntSelect.projectSelectInt without checking balances, so callers are
    /// expected to confirm affordability first. The steps run in a fixed order: deduction, flag,
    /// availability, panels, badge, then the project's own effect, the task hook, the value total
    /// and the highest index.
    /// </summary>
    public void ProjectUnlock()
    {
        sounds.Sound0();
        // All three slots are deducted regardless of resourcesRequired; an unused slot subtracts
        // its cost of 0 from resource 0.
        homebase.resourceCount[resourceNumber[IntSelect.projectSelectInt, 0]] -= resourceCountRequired[IntSelect.projectSelectInt, 0];
        homebase.resourceCount[resourceNumber[IntSelect.projectSelectInt, 1]] -= resourceCountRequired[IntSelect.projectSelectInt, 1];
        homebase.resourceCount[resourceNumber[IntSelect.projectSelectInt, 2]] -= resourceCountRequired[IntSelect.projectSelectInt, 2];

        // Set before DetermineAvailableProjects, so projects that name this one as a prerequisite
        // become available in the same call. It is also set before the affordability recount, so
        // this project drops out of the count.
        projectUnlockedBool[IntSelect.projectSelectInt] = true;

        // The detail panel is closed before the project panel is rebuilt from the new availability
        // flags.
        uiManager.ProjectDetailPanelClose();
        DetermineAvailableProjects();
        uiManager.ProjectPanelUpdate();
        ProjectsAffordableCheck();


        // Per-project effects, keyed by index. Indices with no branch here, for example 6, 7, 23,
        // 24, 34 to 36, 48, 50, 60 to 62, 66 and 67, change nothing beyond the unlocked flag and
        // the bookkeeping around this chain.
        if (IntSelect.projectSelectInt == 0)
        {
            SmelterUnlock();
        }
        else if (IntSelect.projectSelectInt == 1)
        {
            Telescope1Unlock();
        }
        else if (IntSelect.projectSelectInt == 2)
        {
            CrafterUnlock();
        }
        else if (IntSelect.projectSelectInt == 3)
        {
            AsteroidMinerUnlock();
        }
        else if (IntSelect.projectSelectInt == 4)
        {
            Telescope2Unlock();
        }
        else if (IntSelect.projectSelectInt == 5)
        {
            ColonizationSuperiorScoutingUnlock();
        }
        else if (IntSelect.projectSelectInt == 8)
        {
            CargoLogisticsUnlock();
        }
        else if (IntSelect.projectSelectInt == 9)
        {
            Telescope3Unlock();
        }
        else if (IntSelect.projectSelectInt == 10)
        {
            Telescope4Unlock();
        }
        else if (IntSelect.projectSelectInt == 11)
        {
            Telescope5Unlock();
        }
        else if (IntSelect.projectSelectInt == 12)
        {
            RoverUnlock();
        }
        else if (IntSelect.projectSelectInt == 13)
        {
            // Project 13, like projects 25 and 59 below, reruns colonization efficiency in
            // colonize.
            colonize.ColonizationEfficiencyUnlock();
        }
        else if (IntSelect.projectSelectInt == 14)
        {
            Rover3Unlock();
        }
        else if (IntSelect.projectSelectInt == 15)
        {
            ManagersUnlock();
        }
        else if (IntSelect.projectSelectInt == 16)
        {
            AdvancedFurnaceUnlock();
        }
        else if (IntSelect.projectSelectInt == 17)
        {
            AdvancedCrafterUnlock();
        }
        else if (IntSelect.projectSelectInt == 18)
        {
            AdvancedMining();
        }
        else if (IntSelect.projectSelectInt == 19)
        {
            AdvancedShipSpeed();
        }
        else if (IntSelect.projectSelectInt == 20)
        {
            AdvancedCargo();
        }
        else if (IntSelect.projectSelectInt == 21)
        {
            ColonizationUnlock();
        }
        else if (IntSelect.projectSelectInt == 22)
        {
            RoverExtraMissionUnlock();
        }
        else if (IntSelect.projectSelectInt == 25)
        {
            colonize.ColonizationEfficiencyUnlock();
        }
        else if (IntSelect.projectSelectInt == 26)
        {
            Telescope6Unlock();
        }
        else if (IntSelect.projectSelectInt == 27)
        {
            Telescope7Unlock();
        }
        else if (IntSelect.projectSelectInt == 28)
        {
            Telescope8Unlock();
        }
        else if (IntSelect.projectSelectInt == 29)
        {
            Telescope9Unlock();
        }
        else if (IntSelect.projectSelectInt == 30)
        {
            ColonizationScoutingUnlock();
        }
        else if (IntSelect.projectSelectInt == 31)
        {
            ColonizationAdvancedScoutingUnlock();
        }
        else if (IntSelect.projectSelectInt == 32)
        {
            // Smelting Efficiency and Crafting Efficiency only trigger a recompute of ingredient
            // counts in their own system.
            smelting.CalculateAllIngredientCountRequired();
        }
        else if (IntSelect.projectSelectInt == 33)
        {
            crafting.CalculateAllIngredientCountRequired();
        }
        else if (IntSelect.projectSelectInt == 37)
        {
            Telescope10Unlock();
        }
        else if (IntSelect.projectSelectInt == 38)
        {
            Telescope11Unlock();
        }
        else if (IntSelect.projectSelectInt == 39)
        {
            Telescope12Unlock();
        }
        else if (IntSelect.projectSelectInt == 40)
        {
            Telescope13Unlock();
        }
        else if (IntSelect.projectSelectInt == 41)
        {
            Telescope14Unlock();
        }
        else if (IntSelect.projectSelectInt == 42)
        {
            Telescope15Unlock();
        }
        else if (IntSelect.projectSelectInt == 43)
        {
            Telescope16Unlock();
        }
        else if (IntSelect.projectSelectInt == 44)
        {
            Telescope17Unlock();
        }
        else if (IntSelect.projectSelectInt == 45)
        {
            Telescope18Unlock();
        }
        else if (IntSelect.projectSelectInt == 46)
        {
            Telescope19Unlock();
        }
        else if (IntSelect.projectSelectInt == 47)
        {
            // Resource Details starts no system; it only plays dialogue text 23.
            dialogue.currentTextInt = 23;
            dialogue.AnimateTextStart();
        }
        else if (IntSelect.projectSelectInt == 49)
        {
            // BeaconInitialization runs on every unlock of project 49. The help arrow and dialogue
            // 27 run only while beaconUnlockedOnceBool is false, and the flag is set here, so they
            // show once per true-to-false reset of that flag.
            beacon.BeaconInitialization();
            if (beacon.beaconUnlockedOnceBool == false)
            {
                beacon.beaconUnlockedOnceBool = true;
                beacon.helpArrow.SetActive(true);
                dialogue.currentTextInt = 27;
                dialogue.AnimateTextStart();
            }
        }
        else if (IntSelect.projectSelectInt == 51)
        {
            // The alloy and item value projects 51, 52, 63 and 64 all share one recompute of
            // resource values in homebase.
            homebase.CalculateResourceActualValueAllActiveEver();
        }
        else if (IntSelect.projectSelectInt == 52)
        {
            homebase.CalculateResourceActualValueAllActiveEver();
        }
        else if (IntSelect.projectSelectInt == 53)
        {
            smelting.SmeltersChangeSpeed();
        }
        else if (IntSelect.projectSelectInt == 54)
        {
            // The crafting component uses the same smelter-named members as smelting, such as
            // SmeltersChangeSpeed and smeltersUnlocked, so this is the crafter speed update for
            // Superior Crafting.
            crafting.SmeltersChangeSpeed();
        }
        else if (IntSelect.projectSelectInt == 55)
        {
            // All three manager training tiers, 55 to 57, recompute manager stats first and then
            // all planet stats.
            managers.CalculateManagerStatsAll();
            planets.AllPlanetCalcs();
        }
        else if (IntSelect.projectSelectInt == 56)
        {
            managers.CalculateManagerStatsAll();
            planets.AllPlanetCalcs();
        }
        else if (IntSelect.projectSelectInt == 57)
        {
            managers.CalculateManagerStatsAll();
            planets.AllPlanetCalcs();
        }
        else if (IntSelect.projectSelectInt == 58)
        {
            // Projects 58 and 65 apply their yield bonus once, at purchase time, and only to the
            // planets unlocked at that moment.
            ActivateTargetOreBonuses();
        }
        else if (IntSelect.projectSelectInt == 59)
        {
            colonize.ColonizationEfficiencyUnlock();
        }
        else if (IntSelect.projectSelectInt == 63)
        {
            homebase.CalculateResourceActualValueAllActiveEver();
        }
        else if (IntSelect.projectSelectInt == 64)
        {
            homebase.CalculateResourceActualValueAllActiveEver();
        }
        else if (IntSelect.projectSelectInt == 65)
        {
            ActivateAdvancedTargetOreBonuses();
        }


        // Task 14 is advanced by a purchase only while it is marked ready; at any other time the
        // purchase does not count toward it.
        if (tasks.taskReady[14] == true)
        {
            tasks.taskCurrentProgress2[14] = 1;
        }

        

        // Adds the market worth of what was spent to
        // homebase.projectsUnlockedValueTotalThisGalaxy, using the scaled costs. For example, a
        // project costing 600 of a resource valued 2 and 250 of one valued 10 adds 1200 + 2500 =
        // 3700.
        for (int i = 0; i < resourcesRequired[IntSelect.projectSelectInt]; i++)
        {
            // A resource whose current value is 0 or below is reset to its base value before it is
            // multiplied. The reset is written back into homebase, not just used for this sum.
            if (homebase.resourceActualValue[resourceNumber[IntSelect.projectSelectInt, i]] <= 0)
            { homebase.resourceActualValue[resourceNumber[IntSelect.projectSelectInt, i]] = homebase.resourceBaseValue[resourceNumber[IntSelect.projectSelectInt, i]]; }

            homebase.projectsUnlockedValueTotalThisGalaxy += resourceCountRequired[IntSelect.projectSelectInt, i] * homebase.resourceActualValue[resourceNumber[IntSelect.projectSelectInt, i]];
        }

        // Runs after the flag is set so that the new project can raise highestProjectUnlocked.
        HighestProjectUnlockedCalc();

    }

    /// <summary>
    /// Rebuilds availability from the prerequisite table, then applies hardcoded overrides. The
    /// loop never resets a flag that is already true, so availability persists between calls; only
    /// the overrides below switch flags to false.
    /// </summary>
    public void DetermineAvailableProjects()
    {
        for (int i = 0; i < projectAvailableBool.Length; i++)
        {
            // Within one project, the first slot naming an unlocked prerequisite sets the flag,
            // and later slots are skipped because the flag is already true. This makes the check
            // an OR across up to three prerequisites.
            for (int j = 0; j < 3; j++)
            {
                if (projectAvailableBool[i] == false)
                {
                    // The nonzero test makes 0 mean an empty slot; without it, every project with
                    // an unused slot would open as soon as project 0 was unlocked.
                    if (projectUnlockedBool[projectDependency[i, j]] == true && projectDependency[i, j] != 0)
                    {
                        projectAvailableBool[i] = true;
                    }
                    else { projectAvailableBool[i] = false; }
                };

            }
        }

        // Projects 2 and 16 name no prerequisite in the table and are tied to project 0 here.
        // Project 2 is also closed again while project 0 is not unlocked, whereas project 16 keeps
        // whatever the loop left.
        if (projectUnlockedBool[0] == true)
        {
            projectAvailableBool[2] = true;
            projectAvailableBool[16] = true;
        }
        else {projectAvailableBool[2] = false;}

        // Project 0's table prerequisite is project 1, so this adds a second route: unlocking
        // project 3 also opens it.
        if (projectUnlockedBool[3] == true)
        {
            projectAvailableBool[0] = true;
        }

        // Projects 3 and 15 are available from the start, and project 14 is forced locked and
        // hidden on every call.
        projectAvailableBool[3] = true;
        projectAvailableBool[15] = true;
        projectUnlockedBool[14] = false;
        projectAvailableBool[14] = false;

    }

    /// <summary>
    /// Opens the alloy panel and the second bottom-bar button, sets one smelter with recipe 0,
    /// marks resource 30 discovered, restarts the smelt timer and recalculates smelter speed
    /// bonuses.
    /// </summary>
    public void SmelterUnlock()
    {
        uiManager.resourcePanelAlloyButtonText.color = uiManager.whiteColor;
        uiManager.resourcePanelAlloyButton.interactable = true;
        uiManager.bottomBarButton[1].interactable = true;
        smelting.smeltersUnlocked = 1;
        smelting.recipeUnlocked[0] = true;
        homebase.resourceDiscovered[30] = true;
        // Only raises maxAlloyUnlocked to 30; a value already above 30 is kept.
        if (homebase.maxAlloyUnlocked < 30) {homebase.maxAlloyUnlocked = 30; }
        smelting.StopSmeltFunctionTimer(); smelting.StartSmeltFunctionTimer();
        smelting.SmelterSpeedBonusTotalCalc();
        achievements.GooglePlayAchievementsCheck();

        // Tutorial arrows appear only while prestige.galaxiesSold is 0, so after a galaxy has been
        // sold the unlock skips them.
        if (prestige.galaxiesSold == 0)
        {
            uiManager.bottomBarButtonArrowObject[1].SetActive(true);
            uiManager.resourcePanelAlloyButtonArrow.SetActive(true);
        }
        
        
    }

    /// <summary>
    /// Telescope k reveals planets 3k+1 to 3k+3, so k = 1 gives planets 4, 5 and 6. Each revealed
    /// planet's price label is filled at the same time from planets.planetUnlockPrice.
    /// </summary>
    public void Telescope1Unlock()
    {
        uiManager.planetObject[4].SetActive(true);
        uiManager.planetObject[5].SetActive(true);
        uiManager.planetObject[6].SetActive(true);
        // Price text is "$ " followed by the number as formatted by the shared Converter
        // singleton.
        uiManager.planetPriceText[4].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[4], false, false);
        uiManager.planetPriceText[5].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[5], false, false);
        uiManager.planetPriceText[6].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[6], false, false);
        achievements.GooglePlayAchievementsCheck();
    }

    /// <summary>
    /// Mirrors SmelterUnlock on the crafting side: enables the item panel and the top craft button,
    /// sets one crafter with recipe 0, and recalculates maximum resources, speed bonus and recipe
    /// times.
    /// </summary>
    public void CrafterUnlock()
    {
        uiManager.resourcePanelItemButtonText.color = uiManager.whiteColor;
        uiManager.resourcePanelItemButton.interactable = true;
        uiManager.topCraftButtonText.color = uiManager.whiteColor;
        uiManager.topCraftButton.interactable = true;
        crafting.smeltersUnlocked = 1;
        crafting.recipeUnlocked[0] = true;
        // Only raises maxItemUnlocked to 70. Resource 70 is marked discovered both inside this
        // check and again on the next line, so it ends up discovered either way.
        if (homebase.maxItemUnlocked < 70) {homebase.resourceDiscovered[70] = true; homebase.maxItemUnlocked = 70; }
        homebase.resourceDiscovered[70] = true;
        homebase.CalculateMaxResources();
        crafting.StopSmeltFunctionTimer(); crafting.StartSmeltFunctionTimer();
        crafting.SmelterSpeedBonusTotalCalc();
        crafting.CalculateAllRecipeTimes();
        achievements.GooglePlayAchievementsCheck();
    }

    /// <summary>
    /// Enables the same alloy panel button as SmelterUnlock and, while no galaxy has been sold,
    /// plays dialogue 16.
    /// </summary>
    public void AsteroidMinerUnlock()
    {
        uiManager.resourcePanelAlloyButtonText.color = uiManager.whiteColor;
        uiManager.resourcePanelAlloyButton.interactable = true;
        if (prestige.galaxiesSold == 0)
        {
            dialogue.currentTextInt = 16;
            dialogue.AnimateTextStart();
        }
    }

    /// <summary>
    /// k = 2 in the telescope pattern: planets 7, 8 and 9.
    /// </summary>
    public void Telescope2Unlock()
    {
        uiManager.planetObject[7].SetActive(true);
        uiManager.planetObject[8].SetActive(true);
        uiManager.planetObject[9].SetActive(true);
        uiManager.planetPriceText[7].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[7], false, false);
        uiManager.planetPriceText[8].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[8], false, false);
        uiManager.planetPriceText[9].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[9], false, false);
    }

    /// <summary>
    /// Opens shipment slot 1 and sets its next available time to the current local time, so it can
    /// be used at once. Shipments3Unlock does the same for slot 2.
    /// </summary>
    public void Shipments2Unlock()
    {
        shipments.shipmentUnlocked[1] = true;
        shipments.nextShipmentAvailableDate[1] = System.DateTime.Now;
    }

    public void Shipments3Unlock()
    {
        shipments.shipmentUnlocked[2] = true;
        shipments.nextShipmentAvailableDate[2] = System.DateTime.Now;
    }

    /// <summary>
    /// Sets the project 8 flag, which ProjectUnlock has already set before it dispatches here.
    /// </summary>
    public void CargoLogisticsUnlock()
    {
        projectUnlockedBool[8] = true;
    }

    /// <summary>
    /// k = 3: planets 10 to 12.
    /// </summary>
    public void Telescope3Unlock()
    {
        uiManager.planetObject[10].SetActive(true);
        uiManager.planetObject[11].SetActive(true);
        uiManager.planetObject[12].SetActive(true);
        uiManager.planetPriceText[10].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[10], false, false);
        uiManager.planetPriceText[11].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[11], false, false);
        uiManager.planetPriceText[12].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[12], false, false);
    }

    /// <summary>
    /// k = 4: planets 13 to 15.
    /// </summary>
    public void Telescope4Unlock()
    {
        uiManager.planetObject[13].SetActive(true);
        uiManager.planetObject[14].SetActive(true);
        uiManager.planetObject[15].SetActive(true);
        uiManager.planetPriceText[13].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[13], false, false);
        uiManager.planetPriceText[14].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[14], false, false);
        uiManager.planetPriceText[15].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[15], false, false);
    }

    /// <summary>
    /// k = 5: planets 16 to 18. Like Telescope 1 and Telescope 9, this tier also runs an
    /// achievements check.
    /// </summary>
    public void Telescope5Unlock()
    {
        uiManager.planetObject[16].SetActive(true);
        uiManager.planetObject[17].SetActive(true);
        uiManager.planetObject[18].SetActive(true);
        uiManager.planetPriceText[16].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[16], false, false);
        uiManager.planetPriceText[17].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[17], false, false);
        uiManager.planetPriceText[18].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[18], false, false);
        achievements.GooglePlayAchievementsCheck();
    }

    /// <summary>
    /// k = 6: planets 19 to 21.
    /// </summary>
    public void Telescope6Unlock()
    {
        uiManager.planetObject[19].SetActive(true);
        uiManager.planetObject[20].SetActive(true);
        uiManager.planetObject[21].SetActive(true);
        uiManager.planetPriceText[19].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[19], false, false);
        uiManager.planetPriceText[20].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[20], false, false);
        uiManager.planetPriceText[21].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[21], false, false);
    }

    /// <summary>
    /// k = 7: planets 22 to 24.
    /// </summary>
    public void Telescope7Unlock()
    {
        uiManager.planetObject[22].SetActive(true);
        uiManager.planetObject[23].SetActive(true);
        uiManager.planetObject[24].SetActive(true);
        uiManager.planetPriceText[22].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[22], false, false);
        uiManager.planetPriceText[23].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[23], false, false);
        uiManager.planetPriceText[24].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[24], false, false);
    }

    /// <summary>
    /// k = 8: planets 25 to 27.
    /// </summary>
    public void Telescope8Unlock()
    {
        uiManager.planetObject[25].SetActive(true);
        uiManager.planetObject[26].SetActive(true);
        uiManager.planetObject[27].SetActive(true);
        uiManager.planetPriceText[25].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[25], false, false);
        uiManager.planetPriceText[26].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[26], false, false);
        uiManager.planetPriceText[27].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[27], false, false);
    }

    /// <summary>
    /// k = 9: planets 28 to 30, followed by an achievements check.
    /// </summary>
    public void Telescope9Unlock()
    {
        uiManager.planetObject[28].SetActive(true);
        uiManager.planetObject[29].SetActive(true);
        uiManager.planetObject[30].SetActive(true);
        uiManager.planetPriceText[28].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[28], false, false);
        uiManager.planetPriceText[29].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[29], false, false);
        uiManager.planetPriceText[30].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[30], false, false);
        achievements.GooglePlayAchievementsCheck();
    }

    /// <summary>
    /// k = 10: planets 31 to 33.
    /// </summary>
    public void Telescope10Unlock()
    {
        uiManager.planetObject[31].SetActive(true);
        uiManager.planetObject[32].SetActive(true);
        uiManager.planetObject[33].SetActive(true);
        uiManager.planetPriceText[31].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[31], false, false);
        uiManager.planetPriceText[32].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[32], false, false);
        uiManager.planetPriceText[33].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[33], false, false);
    }

    /// <summary>
    /// k = 11: planets 34 to 36.
    /// </summary>
    public void Telescope11Unlock()
    {
        uiManager.planetObject[34].SetActive(true);
        uiManager.planetObject[35].SetActive(true);
        uiManager.planetObject[36].SetActive(true);
        uiManager.planetPriceText[34].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[34], false, false);
        uiManager.planetPriceText[35].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[35], false, false);
        uiManager.planetPriceText[36].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[36], false, false);
    }

    /// <summary>
    /// k = 12: planets 37 to 39.
    /// </summary>
    public void Telescope12Unlock()
    {
        uiManager.planetObject[37].SetActive(true);
        uiManager.planetObject[38].SetActive(true);
        uiManager.planetObject[39].SetActive(true);
        uiManager.planetPriceText[37].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[37], false, false);
        uiManager.planetPriceText[38].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[38], false, false);
        uiManager.planetPriceText[39].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[39], false, false);
    }

    /// <summary>
    /// k = 13: planets 40 to 42.
    /// </summary>
    public void Telescope13Unlock()
    {
        uiManager.planetObject[40].SetActive(true);
        uiManager.planetObject[41].SetActive(true);
        uiManager.planetObject[42].SetActive(true);
        uiManager.planetPriceText[40].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[40], false, false);
        uiManager.planetPriceText[41].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[41], false, false);
        uiManager.planetPriceText[42].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[42], false, false);
    }

    /// <summary>
    /// k = 14: planets 43 to 45.
    /// </summary>
    public void Telescope14Unlock()
    {
        uiManager.planetObject[43].SetActive(true);
        uiManager.planetObject[44].SetActive(true);
        uiManager.planetObject[45].SetActive(true);
        uiManager.planetPriceText[43].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[43], false, false);
        uiManager.planetPriceText[44].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[44], false, false);
        uiManager.planetPriceText[45].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[45], false, false);
    }

    /// <summary>
    /// k = 15: planets 46 to 48.
    /// </summary>
    public void Telescope15Unlock()
    {
        uiManager.planetObject[46].SetActive(true);
        uiManager.planetObject[47].SetActive(true);
        uiManager.planetObject[48].SetActive(true);
        uiManager.planetPriceText[46].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[46], false, false);
        uiManager.planetPriceText[47].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[47], false, false);
        uiManager.planetPriceText[48].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[48], false, false);
    }

    /// <summary>
    /// k = 16: planets 49 to 51.
    /// </summary>
    public void Telescope16Unlock()
    {
        uiManager.planetObject[49].SetActive(true);
        uiManager.planetObject[50].SetActive(true);
        uiManager.planetObject[51].SetActive(true);
        uiManager.planetPriceText[49].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[49], false, false);
        uiManager.planetPriceText[50].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[50], false, false);
        uiManager.planetPriceText[51].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[51], false, false);
    }

    /// <summary>
    /// k = 17: planets 52 to 54.
    /// </summary>
    public void Telescope17Unlock()
    {
        uiManager.planetObject[52].SetActive(true);
        uiManager.planetObject[53].SetActive(true);
        uiManager.planetObject[54].SetActive(true);
        uiManager.planetPriceText[52].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[52], false, false);
        uiManager.planetPriceText[53].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[53], false, false);
        uiManager.planetPriceText[54].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[54], false, false);
    }

    /// <summary>
    /// k = 18: planets 55 to 57.
    /// </summary>
    public void Telescope18Unlock()
    {
        uiManager.planetObject[55].SetActive(true);
        uiManager.planetObject[56].SetActive(true);
        uiManager.planetObject[57].SetActive(true);
        uiManager.planetPriceText[55].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[55], false, false);
        uiManager.planetPriceText[56].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[56], false, false);
        uiManager.planetPriceText[57].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[57], false, false);
    }

    /// <summary>
    /// The last tier breaks the pattern and reveals only two planets, 58 and 59.
    /// </summary>
    public void Telescope19Unlock()
    {
        uiManager.planetObject[58].SetActive(true);
        uiManager.planetObject[59].SetActive(true);
        uiManager.planetPriceText[58].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[58], false, false);
        uiManager.planetPriceText[59].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[59], false, false);
    }

    /// <summary>
    /// Shows the rover control, adds its tutorial arrow only while no galaxy has been sold, then
    /// has rovers recheck which rovers are available.
    /// </summary>
    public void RoverUnlock()
    {
        rovers.roverTopRightObject.SetActive(true);
        if (prestige.galaxiesSold == 0)
        {
            rovers.roverTopRightArrow.SetActive(true);
        }
        rovers.RoversAvailableCheck();
    }

    /// <summary>
    /// Only while no galaxy has been sold, it sets one free manager in slot 0, shows three tutorial
    /// arrows and plays dialogue 12, so managerTutorialArrow must hold at least three entries. The
    /// achievements check runs on every call.
    /// </summary>
    public void ManagersUnlock()
    {
        if (prestige.galaxiesSold == 0)
        {
            managers.freeManagers[0] = 1;
            for (int i = 0; i < 3; i++)
            {
                managers.managerTutorialArrow[i].SetActive(true);
            }

            dialogue.currentTextInt = 12;
            dialogue.AnimateTextStart();
        }

        achievements.GooglePlayAchievementsCheck();
    }

    /// <summary>
    /// Only asks smelting to reapply smelter speeds after the project 16 flag has been set.
    /// </summary>
    public void AdvancedFurnaceUnlock()
    {
        smelting.SmeltersChangeSpeed();
    }

    public void AdvancedCrafterUnlock()
    {
        crafting.SmeltersChangeSpeed();
    }

    /// <summary>
    /// AdvancedMining, AdvancedShipSpeed and AdvancedCargo each only rerun planets.AllPlanetCalcs
    /// after their flag is set; the Superior tiers, 34 to 36, have no such call.
    /// </summary>
    public void AdvancedMining()
    {
        planets.AllPlanetCalcs();
    }

    public void AdvancedShipSpeed()
    {
        planets.AllPlanetCalcs();
    }

    public void AdvancedCargo()
    {
        planets.AllPlanetCalcs();
    }

    /// <summary>
    /// Refreshes the colonize requests, stops and restarts the colony resource-requirement check,
    /// and plays dialogue 24.
    /// </summary>
    public void ColonizationUnlock()
    {
        colonize.ColonizeAvailableCheckAll();
        colonize.ColonyResourceRequirementCheckFunctionStopper();
        colonize.ColonyResourceRequirementCheckFunctionStarter();

        dialogue.currentTextInt = 24;
        dialogue.AnimateTextStart();
    }

    /// <summary>
    /// Rover2Unlock and Rover3Unlock both only ask rovers to recount the rovers available.
    /// </summary>
    public void Rover2Unlock()
    {
        rovers.RoversAvailableCheck();        
    }

    public void Rover3Unlock()
    {
        rovers.RoversAvailableCheck();
    }

    /// <summary>
    /// Raises the mission choices to 3 and then renews missions after the count has changed;
    /// ProjectUnlock calls it for project 22.
    /// </summary>
    public void RoverExtraMissionUnlock()
    {
        rovers.roverMissionsAvailable = 3;
        rovers.MissionsRenew();
    }

    /// <summary>
    /// Recomputes the reward chance for each of the three rovers that is scanning or has a reward
    /// ready. The static IntSelect.roverSelectInt is set to each matching rover before
    /// RewardChanceCalc runs, so afterwards it points at the last match; with no match it is left
    /// unchanged.
    /// </summary>
    public void RoverChanceIncrease()
    {
        for (int i = 0; i < 3; i++)
        {
            if (rovers.roverScanningBool[i] == true || rovers.roverRewardReady[i] == true)
            {
                IntSelect.roverSelectInt = i;
                rovers.RewardChanceCalc();
            }
        }
    }

    /// <summary>
    /// Assigns the cap outright, 4 here and 5 and 6 in the next two tiers, then rechecks the
    /// available requests.
    /// </summary>
    public void ColonizationScoutingUnlock()
    {
        colonize.colonizeAvailableRequestsMax = 4;
        colonize.ColonizeAvailableCheckAll();
    }

    public void ColonizationAdvancedScoutingUnlock()
    {
        colonize.colonizeAvailableRequestsMax = 5;
        colonize.ColonizeAvailableCheckAll();
    }

    public void ColonizationSuperiorScoutingUnlock()
    {
        colonize.colonizeAvailableRequestsMax = 6;
        colonize.ColonizeAvailableCheckAll();
    }

    /// <summary>
    /// Scans every flag and keeps the largest unlocked index found, never lowering the field. For
    /// example, with projects 0, 3 and 15 unlocked and the field at 0, it ends at 15.
    /// </summary>
    public void HighestProjectUnlockedCalc()
    {
        for (int i = 0; i < projectUnlockedBool.Length; i++)
        {
            if (projectUnlockedBool[i] == true && i > highestProjectUnlocked)
            {
                highestProjectUnlocked = i;
            }
        }
    }

    /// <summary>
    /// Never exits on its own: it recounts at once and then again after every three-second wait.
    /// </summary>
    public IEnumerator ProjectsAffordableCheckFunction()
    {
        while (true)
        {
            ProjectsAffordableCheck();
            // WaitForSeconds counts scaled game time, so the interval stretches or pauses along
            // with Time.timeScale.
            yield return new WaitForSeconds(3);
            
        }


    }

    /// <summary>
    /// Counts projects that are available, not yet unlocked and covered in all three cost slots,
    /// then updates the bottom-bar badge from that count.
    /// </summary>
    public void ProjectsAffordableCheck()
    {
        projectsCurrentlyAffordable = 0;
        for (int i = 0; i < projectUnlockedBool.Length; i++)
        {
            // Unused slots compare resource 0 against a cost of 0, so they pass whenever that
            // count is not negative.
            if ( projectAvailableBool[i] == true && projectUnlockedBool[i] == false && homebase.resourceCount[resourceNumber[i, 0]] >= resourceCountRequired[i, 0] && homebase.resourceCount[resourceNumber[i, 1]] >= resourceCountRequired[i, 1] && homebase.resourceCount[resourceNumber[i, 2]] >= resourceCountRequired[i, 2])
            {
                projectsCurrentlyAffordable += 1;
            }
        }

        // The badge stays hidden until task 1 is complete, even if projects are affordable; after
        // that it shows the count as a whole number, such as "2".
        if (projectsCurrentlyAffordable == 0 || tasks.taskComplete[1] == false)
        {
            projectBottomBarRedDotObject.SetActive(false);
        }
        else
        {
            projectBottomBarRedDotObject.SetActive(true);
            projectBottomBarRedDotText.text = projectsCurrentlyAffordable.ToString("f0");
        }
    }

    /// <summary>
    /// For each unlocked planet with an index from 0 to planets.bestPlanetUnlocked, adds 15 to the
    /// yield of its first-priority resource, so a yield of 100 becomes 115. Each call adds again,
    /// so it relies on running once per purchase.
    /// </summary>
    public void ActivateTargetOreBonuses()
    {
        for (int i = 0; i <= planets.bestPlanetUnlocked; i++)
        {
            if (planets.planetUnlocked[i] == true)
            {
                planets.planetResourceYield[i, planets.planetResourcePriority1[i]] += 15;
            }
        }
    }

    /// <summary>
    /// Runs the same loop with the same +15, stacked on the first bonus: a yield of 100 that became
    /// 115 after project 58 becomes 130 after project 65. Planets unlocked after either purchase
    /// are not touched by these loops.
    /// </summary>
    public void ActivateAdvancedTargetOreBonuses()
    {
        for (int i = 0; i <= planets.bestPlanetUnlocked; i++)
        {
            if (planets.planetUnlocked[i] == true)
            {
                planets.planetResourceYield[i, planets.planetResourcePriority1[i]] += 15;
            }
        }
    }

}
