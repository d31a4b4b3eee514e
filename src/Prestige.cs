/*
 * Turns a galaxy's total value into prestige credits, lets the player sell the galaxy for them,
 * and spends credits on unlocking and levelling fourteen reward rooms that scale other game
 * systems. PrestigeInitialization fills the per-room tables and then derives benefits, upgrade
 * costs and counts from the saved unlock flags and levels. CalculateGalaxyValue maps the home
 * base's galaxy value to a decade tier and interpolates credits inside it. SellGalaxy and its
 * double variant bank those credits, record the sale in fixed 400-slot history arrays, and restart
 * the ship animation. NewReward and RewardUpgrade change a room's state and then call
 * recalculations on the other systems; both share the tempInt index with RewardUpgradeCostCalc.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the prestige state and panels; the reward arrays are indexed by room index 0 to 13 and
/// must already be allocated with at least 14 entries before PrestigeInitialization writes to them.
/// </summary>
public class Prestige : MonoBehaviour
{
	public Homebase homebase;
	public Planets planets;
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
	public Dialogue dialogue;


	/// <summary>
	/// Credits the current galaxy would give if sold now: base plus the lounge bonus, doubled when
	/// the exodus bundle is unlocked.
	/// </summary>
	public int prestigePointsGalaxyCurrent;
	public int prestigePointsBase;
	/// <summary>
	/// Base plus lounge credits without the exodus doubling.
	/// </summary>
	public int prestigePointsExodus;
	/// <summary>
	/// Extra credits from room 7, computed as (benefit - 1) times the base credits.
	/// </summary>
	public int prestigePointsLounge;

	public int prestigeRewardsUnlocked;
	/// <summary>
	/// Cost of the next room; only CalculateNewRewardCost writes it, so it stays unchanged after
	/// NewReward until that method is called again.
	/// </summary>
	public int prestigeNewRewardCost;
	public bool[] prestigeRewardUnlockedBool;
	public int[] prestigeRewardUpgradeCost;
	public int[] prestigeRewardLevel;
	/// <summary>
	/// Live multiplier or amount per room. Locked rooms hold a neutral value (1, or 0 for room 9),
	/// so other systems can multiply by it unconditionally.
	/// </summary>
	public float[] prestigeRewardBenefit;
	/// <summary>
	/// Level-1 value per room, also used to show a locked room's preview text.
	/// </summary>
	public float[] prestigeRewardBenefitBase;
	public string[] prestigeRewardBenefitString;
	public string[] prestigeRewardName;
	public int[] prestigeRewardMaxLevel;
	/// <summary>
	/// Additive term in the upgrade cost formula; see RewardUpgradeCostCalc.
	/// </summary>
	public float[] prestigeRewardBaseUpgradeCost;
	/// <summary>
	/// Exponent offset in the upgrade cost formula: a larger value makes every level of that room
	/// cost more.
	/// </summary>
	public float[] prestigeRewardCostIncreaseFactor;

	/// <summary>
	/// Running total of credits gained from sales; CalculateTotalCreditsEarned overwrites it with a
	/// rebuilt figure.
	/// </summary>
	public int prestigePointsEarned;
	public int galaxiesSold;
	/// <summary>
	/// One slot per sale, indexed by galaxiesSold - 1; SellGalaxy stops writing once 399 galaxies
	/// have been sold.
	/// </summary>
	public DateTime[] previousGalaxySoldDate = new DateTime[400];
	public float[] previousGalaxyValue;
	public int prestigeRewardUpgradesPurchased;
	public double allGalaxiesValue;
	public int roomsBuilt;
	public float mostValuableGalaxySold;
	public float roomHighestLevel;

	public DateTime mostRecentGalaxySoldDate;
	public float mostRecentGalaxyValue;
	public float valueDifference;
	public float prestigePointsDifference;
	public float partialRatio;
	/// <summary>
	/// Per-tier upper bound of galaxy value, indexed by tier (1 to 28); each tier spans one power
	/// of ten.
	/// </summary>
	public float[] valueMax;
	public float[] valueMin;
	/// <summary>
	/// Credits given at the bottom of each tier; index 0 is left untouched and tier t also reads
	/// index t + 1 as its top.
	/// </summary>
	public float[] prestigeTierValueBase;


	public GameObject prestigePanelNormal;
	public GameObject prestigePanelConfirm;
	public GameObject prestigePanelConfirmDblList;
	public GameObject prestigePanelConfirmNormalList;
	public GameObject prestigePanelConfirmDblTextObject;
	public bool prestigeConfirmPanelOpenBool;
	public bool prestigeConfirmDblBool;
	public Text prestigePanelConfirmCreditsText;

	public GameObject prestigeConstructRoomPanel;
	public bool prestigeConstructRoomPanelOpenBool;
	/// <summary>
	/// Two tiles in the construct panel; prestigeConstructRoomInt maps each tile to the room index
	/// it offers.
	/// </summary>
	public GameObject[] prestigeConstructRoomTile;
	public Image[] prestigeConstructRoomImage;
	public GameObject[] prestigeConstructRoomOutline;
	public Text[] prestigeConstructRoomNameText;
	public Text[] prestigeConstructRoomBenefitText;
	public Button prestigeConstructRoomButton;
	public Text prestigeConstructRoomCostText;
	public int[] prestigeConstructRoomInt;
	/// <summary>
	/// Rank of each room in the offering order: lower ranks are offered first by
	/// PrestigeConstructRoomPanelOpen.
	/// </summary>
	public int[] roomConstructionOrderInt;
	public Sprite[] roomSprites;
	public GameObject notEnoughCreditsTextObject;
	public GameObject allRoomsUnlockedTextObject;

	public GameObject roomDetailPanel;
	public bool roomDetailPanelOpenBool;
	public Text roomDetailName;
	public Text roomDetailBenefit;
	public Text roomDetailLevel;
	public Text roomDetailMaxLevel;
	public Text roomDetailBenefitPerUpgrade;
	public Image roomDetailImage;
	public string[] roomBenefitPerUpgradeString;
	public bool roomSelectedBool;



	public int totalPrestigeRewards;
	public int prestigeTier;
	/// <summary>
	/// Shared room index: RewardUpgradeCostCalc reads it, so any caller must set it to the intended
	/// room first.
	/// </summary>
	public int tempInt;
	

	/// <summary>
	/// Fills the static per-room tables, the tier bounds and the tier credit bases, then derives
	/// every value that depends on the saved unlock flags and levels. The tables must be filled
	/// before the derived calls run.
	/// </summary>
	public void PrestigeInitialization()
	{
		// Used as the loop bound and as the "no rank yet" start value when choosing rooms to
		// offer, so it must equal the number of table entries.
		totalPrestigeRewards = 14;
		prestigeRewardName[0] = "ENGINEERING";
		prestigeRewardName[1] = "AERONAUTICAL";
		prestigeRewardName[2] = "PACKAGING";
		prestigeRewardName[3] = "FORGE";
		prestigeRewardName[4] = "WORKSHOP";
		prestigeRewardName[5] = "ASTRONOMY";
		prestigeRewardName[6] = "LAB";
		prestigeRewardName[7] = "LOUNGE";
		prestigeRewardName[8] = "ROBOTICS";
		prestigeRewardName[9] = "BACKUP GENERATOR";
		prestigeRewardName[10] = "TERRARIUM";
		prestigeRewardName[11] = "UNDERFORGE";
		prestigeRewardName[12] = "DORMS";
        prestigeRewardName[13] = "SALES";

        // Ranks 0 to 13, each used once; room 3 has rank 1 and is offered right after room 0.
        roomConstructionOrderInt[0] = 0;
		roomConstructionOrderInt[1] = 2;
		roomConstructionOrderInt[2] = 4;
		roomConstructionOrderInt[3] = 1;
		roomConstructionOrderInt[4] = 5;
		roomConstructionOrderInt[5] = 3;
		roomConstructionOrderInt[6] = 6;
		roomConstructionOrderInt[7] = 8;
		roomConstructionOrderInt[8] = 7;
		roomConstructionOrderInt[9] = 9;
		roomConstructionOrderInt[10] = 10;
		roomConstructionOrderInt[11] = 11;
		roomConstructionOrderInt[12] = 12;
        roomConstructionOrderInt[13] = 13;

		prestigeRewardBaseUpgradeCost[0] = 2f;
		prestigeRewardBaseUpgradeCost[1] = 2f;
		prestigeRewardBaseUpgradeCost[2] = 2f;
		prestigeRewardBaseUpgradeCost[3] = 2f;
		prestigeRewardBaseUpgradeCost[4] = 2f;
		prestigeRewardBaseUpgradeCost[5] = 1f;
		prestigeRewardBaseUpgradeCost[6] = 1f;
		prestigeRewardBaseUpgradeCost[7] = 2f;
		prestigeRewardBaseUpgradeCost[8] = 4.5f;
		prestigeRewardBaseUpgradeCost[9] = 6f;
		prestigeRewardBaseUpgradeCost[10] = 5f;
		prestigeRewardBaseUpgradeCost[11] = 5f;
		prestigeRewardBaseUpgradeCost[12] = 5f;
        prestigeRewardBaseUpgradeCost[13] = 6f;

        prestigeRewardCostIncreaseFactor[0] = 2f;
		prestigeRewardCostIncreaseFactor[1] = 2f;
		prestigeRewardCostIncreaseFactor[2] = 2f;
		prestigeRewardCostIncreaseFactor[3] = 2f;
		prestigeRewardCostIncreaseFactor[4] = 2f;
		prestigeRewardCostIncreaseFactor[5] = 13f;
		prestigeRewardCostIncreaseFactor[6] = 13f;
		prestigeRewardCostIncreaseFactor[7] = 2f;
		prestigeRewardCostIncreaseFactor[8] = 10f;
		prestigeRewardCostIncreaseFactor[9] = 5f;
		prestigeRewardCostIncreaseFactor[10] = 5f;
		prestigeRewardCostIncreaseFactor[11] = 5f;
		prestigeRewardCostIncreaseFactor[12] = 5f;
        prestigeRewardCostIncreaseFactor[13] = 5f;

        prestigeRewardBenefitBase[0] = 1.25f;
		prestigeRewardBenefitBase[1] = 1.50f;
		prestigeRewardBenefitBase[2] = 1.50f;
		prestigeRewardBenefitBase[3] = 1.20f;
		prestigeRewardBenefitBase[4] = 1.20f;
		prestigeRewardBenefitBase[5] = 1.10f;
		prestigeRewardBenefitBase[6] = 1.10f;
		prestigeRewardBenefitBase[7] = 1.15f;
		prestigeRewardBenefitBase[8] = 1.10f;
		prestigeRewardBenefitBase[9] = 1800;
		prestigeRewardBenefitBase[10] = 1.10f;
		prestigeRewardBenefitBase[11] = 1.10f;
		prestigeRewardBenefitBase[12] = 1.10f;
        prestigeRewardBenefitBase[13] = 1.15f;

        prestigeRewardMaxLevel[0] = 40;
		prestigeRewardMaxLevel[1] = 40;
		prestigeRewardMaxLevel[2] = 40;
		prestigeRewardMaxLevel[3] = 40;
		prestigeRewardMaxLevel[4] = 40;
		prestigeRewardMaxLevel[5] = 11;
		prestigeRewardMaxLevel[6] = 11;
		prestigeRewardMaxLevel[7] = 37;
		prestigeRewardMaxLevel[8] = 11;
		prestigeRewardMaxLevel[9] = 44;
		prestigeRewardMaxLevel[10] = 11;
		prestigeRewardMaxLevel[11] = 11;
		prestigeRewardMaxLevel[12] = 11;
        prestigeRewardMaxLevel[13] = 40;

        // Display text only; the actual steps live in CalculateRewardBenefits and must be changed
        // together with these strings.
        roomBenefitPerUpgradeString[0] = "+.15";
		roomBenefitPerUpgradeString[1] = "+.25";
		roomBenefitPerUpgradeString[2] = "+.25";
		roomBenefitPerUpgradeString[3] = "+.10";
		roomBenefitPerUpgradeString[4] = "+.10";
		roomBenefitPerUpgradeString[5] = "-4%";
		roomBenefitPerUpgradeString[6] = "-4%";
		roomBenefitPerUpgradeString[7] = "+.05";
		roomBenefitPerUpgradeString[8] = "-.04";
		roomBenefitPerUpgradeString[9] = "+30 Min";
		roomBenefitPerUpgradeString[10] = "-.04";
		roomBenefitPerUpgradeString[11] = "-.04";
		roomBenefitPerUpgradeString[12] = "-.04";
        roomBenefitPerUpgradeString[13] = "+.05";

        // Lower bounds for tiers 1 to 28, with index 0 unused because tier 0 gives no credits.
        valueMin[1] = 10000000;
		valueMin[2] = 100000000;
		valueMin[3] = 1000000000;
		valueMin[4] = 10000000000;
		valueMin[5] = 100000000000;
		valueMin[6] = 1000000000000;
		valueMin[7] = 10000000000000;
		valueMin[8] = 100000000000000;
		valueMin[9] = 1000000000000000;
		valueMin[10] = 10000000000000000;
		valueMin[11] = 100000000000000000;
		valueMin[12] = 1000000000000000000;
		valueMin[13] = 10000000000000000000f;
		valueMin[14] = 100000000000000000000f;
		valueMin[15] = 1000000000000000000000f;
		valueMin[16] = 10000000000000000000000f;
		valueMin[17] = 100000000000000000000000f;
		valueMin[18] = 1000000000000000000000000f;
		valueMin[19] = 10000000000000000000000000f;
		valueMin[20] = 100000000000000000000000000f;
		valueMin[21] = 1000000000000000000000000000f;
		valueMin[22] = 10000000000000000000000000000f;
		valueMin[23] = 100000000000000000000000000000f;
		valueMin[24] = 1000000000000000000000000000000f;
		valueMin[25] = 10000000000000000000000000000000f;
		valueMin[26] = 100000000000000000000000000000000f;
		valueMin[27] = 1000000000000000000000000000000000f;
		valueMin[28] = 10000000000000000000000000000000000f;

		valueMax[1] = 100000000;
		valueMax[2] = 1000000000;
		valueMax[3] = 10000000000;
		valueMax[4] = 100000000000;
		valueMax[5] = 1000000000000;
		valueMax[6] = 10000000000000;
		valueMax[7] = 100000000000000;
		valueMax[8] = 1000000000000000;
		valueMax[9] = 10000000000000000;
		valueMax[10] = 100000000000000000;
		valueMax[11] = 1000000000000000000;
		valueMax[12] = 10000000000000000000;
		valueMax[13] = 100000000000000000000f;
		valueMax[14] = 1000000000000000000000f;
		valueMax[15] = 10000000000000000000000f;
		valueMax[16] = 100000000000000000000000f;
		valueMax[17] = 1000000000000000000000000f;
		valueMax[18] = 10000000000000000000000000f;
		valueMax[19] = 100000000000000000000000000f;
		valueMax[20] = 1000000000000000000000000000f;
		valueMax[21] = 10000000000000000000000000000f;
		valueMax[22] = 100000000000000000000000000000f;
		valueMax[23] = 1000000000000000000000000000000f;
		valueMax[24] = 10000000000000000000000000000000f;
		valueMax[25] = 100000000000000000000000000000000f;
		valueMax[26] = 1000000000000000000000000000000000f;
		valueMax[27] = 10000000000000000000000000000000000f;
		valueMax[28] = 100000000000000000000000000000000000f;

		// Recurrence base[i] = base[i-1] + 9i gives 10, 28, 55, 91 for tiers 1 to 4, so each tier
		// is worth 9 more credits than the tier before it.
		prestigeTierValueBase[1] = 10;
		for (int i = 2; i < prestigeTierValueBase.Length; i++) {
			prestigeTierValueBase[i] = Mathf.FloorToInt(prestigeTierValueBase[i - 1] + (i * 9));
		}



		// Benefits come first so that the later counts and costs work from a consistent state;
		// RewardUpgradeCostCalcAll sets tempInt as it goes.
		CalculateRewardBenefits();
		RewardUpgradeCostCalcAll();
		PrestigeRewardUpgradesPurchasedCalc();
		RoomsBuiltCalc();

		
	}

	/// <summary>
	/// Recounts unlocked rooms from the flags; the count it gives is the same as RoomsBuiltCalc's.
	/// </summary>
	public void RewardsUnlockedCalc()
	{
		prestigeRewardsUnlocked = 0;
		for (int i = 0; i < prestigeRewardUnlockedBool.Length; i++) {
			if (prestigeRewardUnlockedBool[i]) {
				prestigeRewardsUnlocked++;
			}
		}
	}

	/// <summary>
	/// Each unlocked room starts at level 1, so the upgrades bought for it are its level minus one;
	/// locked rooms add nothing.
	/// </summary>
	public void PrestigeRewardUpgradesPurchasedCalc()
	{
		prestigeRewardUpgradesPurchased = 0;

		for (int i = 0; i < prestigeRewardUnlockedBool.Length; i++) {
			if (prestigeRewardUnlockedBool[i]) {
				prestigeRewardUpgradesPurchased += prestigeRewardLevel[i] - 1;
			}
		}
	}

	/// <summary>
	/// Refreshes the galaxy total value, picks its decade tier and interpolates linearly between
	/// that tier's credit base and the next tier's. For example, a value of 5e8 is tier 2: the
	/// ratio is (5e8 - 1e8) / 9e8 ≈ 0.444, the spread is 55 - 28 = 27, and the base becomes
	/// round(0.444 × 27 + 28) = 40.
	/// </summary>
	public void CalculateGalaxyValue()
	{

		homebase.CalculateGalaxyTotalValue();

		// The first threshold is 9.999e6 rather than 1e7; below it no credits are offered and tier
		// 0 is kept.
		if (homebase.galaxyTotalValue < 9.999e+06f) {
			prestigeTier = 0;
		}
		else if (homebase.galaxyTotalValue >= 9.999e+06f && homebase.galaxyTotalValue < 1e+08) {
			prestigeTier = 1;
		}
		else if (homebase.galaxyTotalValue >= 1e+08 && homebase.galaxyTotalValue < 1e+09) {
			prestigeTier = 2;
		}
		else if (homebase.galaxyTotalValue >= 1e+09 && homebase.galaxyTotalValue < 1e+10) {
			prestigeTier = 3;
		}
		else if (homebase.galaxyTotalValue >= 1e+10 && homebase.galaxyTotalValue < 1e+11) {
			prestigeTier = 4;
		}
		else if (homebase.galaxyTotalValue >= 1e+11 && homebase.galaxyTotalValue < 1e+12) {
			prestigeTier = 5;
		}
		else if (homebase.galaxyTotalValue >= 1e+12 && homebase.galaxyTotalValue < 1e+13) {
			prestigeTier = 6;
		}
		else if (homebase.galaxyTotalValue >= 1e+13 && homebase.galaxyTotalValue < 1e+14) {
			prestigeTier = 7;
		}
		else if (homebase.galaxyTotalValue >= 1e+14 && homebase.galaxyTotalValue < 1e+15) {
			prestigeTier = 8;
		}
		else if (homebase.galaxyTotalValue >= 1e+15 && homebase.galaxyTotalValue < 1e+16) {
			prestigeTier = 9;
		}
		else if (homebase.galaxyTotalValue >= 1e+16 && homebase.galaxyTotalValue < 1e+17) {
			prestigeTier = 10;
		}
		else if (homebase.galaxyTotalValue >= 1e+17 && homebase.galaxyTotalValue < 1e+18) {
			prestigeTier = 11;
		}
		else if (homebase.galaxyTotalValue >= 1e+18 && homebase.galaxyTotalValue < 1e+19) {
			prestigeTier = 12;
		}
		else if (homebase.galaxyTotalValue >= 1e+19 && homebase.galaxyTotalValue < 1e+20) {
			prestigeTier = 13;
		}
		else if (homebase.galaxyTotalValue >= 1e+20 && homebase.galaxyTotalValue < 1e+21) {
			prestigeTier = 14;
		}
		else if (homebase.galaxyTotalValue >= 1e+21 && homebase.galaxyTotalValue < 1e+22) {
			prestigeTier = 15;
		}
		else if (homebase.galaxyTotalValue >= 1e+22 && homebase.galaxyTotalValue < 1e+23) {
			prestigeTier = 16;
		}
		else if (homebase.galaxyTotalValue >= 1e+23 && homebase.galaxyTotalValue < 1e+24) {
			prestigeTier = 17;
		}
		else if (homebase.galaxyTotalValue >= 1e+24 && homebase.galaxyTotalValue < 1e+25) {
			prestigeTier = 18;
		}
		else if (homebase.galaxyTotalValue >= 1e+25 && homebase.galaxyTotalValue < 1e+26) {
			prestigeTier = 19;
		}
		else if (homebase.galaxyTotalValue >= 1e+26 && homebase.galaxyTotalValue < 1e+27) {
			prestigeTier = 20;
		}
		else if (homebase.galaxyTotalValue >= 1e+27 && homebase.galaxyTotalValue < 1e+28) {
			prestigeTier = 21;
		}
		else if (homebase.galaxyTotalValue >= 1e+28 && homebase.galaxyTotalValue < 1e+29) {
			prestigeTier = 22;
		}
		else if (homebase.galaxyTotalValue >= 1e+29 && homebase.galaxyTotalValue < 1e+30) {
			prestigeTier = 23;
		}
		else if (homebase.galaxyTotalValue >= 1e+30 && homebase.galaxyTotalValue < 1e+31) {
			prestigeTier = 24;
		}
		else if (homebase.galaxyTotalValue >= 1e+31 && homebase.galaxyTotalValue < 1e+32) {
			prestigeTier = 25;
		}
		else if (homebase.galaxyTotalValue >= 1e+32 && homebase.galaxyTotalValue < 1e+33) {
			prestigeTier = 26;
		}
		else if (homebase.galaxyTotalValue >= 1e+33 && homebase.galaxyTotalValue < 1e+34) {
			prestigeTier = 27;
		}
		else if (homebase.galaxyTotalValue >= 1e+34 && homebase.galaxyTotalValue < 1e+35) {
			prestigeTier = 28;
		}
		else {
			// Anything at or above 1e35 lands in tier 29, which reads the bound and base tables at
			// index 29 and 30.
			prestigeTier = 29;
		}

		// Tier 0 clears all four credit figures so a sale from here gives nothing.
		if (prestigeTier == 0) {
			prestigePointsGalaxyCurrent = 0;
			prestigePointsBase = 0;
			prestigePointsLounge = 0;
			prestigePointsExodus = 0;
		}
		else 
		{
			valueDifference = valueMax[prestigeTier] - valueMin[prestigeTier];
			prestigePointsDifference = prestigeTierValueBase[prestigeTier + 1] - prestigeTierValueBase[prestigeTier];
			partialRatio = (homebase.galaxyTotalValue - valueMin[prestigeTier]) / valueDifference;
			int multiplier;

			if (homebase.exodusBundleUnlockedBool) {
				multiplier = 2;
			}
			else {
				multiplier = 1;
			}

			prestigePointsBase = Mathf.RoundToInt((partialRatio * prestigePointsDifference) + prestigeTierValueBase[prestigeTier]);
			// At lounge level 1 (benefit 1.15) and a base of 40, this gives round(46 - 40) = 6;
			// when the lounge is locked the benefit is 1 and the bonus is 0.
			prestigePointsLounge = Mathf.RoundToInt(prestigeRewardBenefit[7] * prestigePointsBase - prestigePointsBase);
			// With the example above this is 46, or 92 when the exodus bundle doubles it.
			prestigePointsGalaxyCurrent = Mathf.RoundToInt((prestigePointsBase + prestigePointsLounge) * multiplier);
			prestigePointsExodus = Mathf.RoundToInt(prestigePointsBase + prestigePointsLounge);
		}
	}

	/// <summary>
	/// Rebuilds each room's live benefit and display string from its unlock flag and level.
	/// Unlocked rooms use their level formula; locked rooms get a neutral benefit and a string
	/// showing the level-1 value, which the construct panel uses as a preview.
	/// </summary>
	public void CalculateRewardBenefits()
	{

		float baseNumber = 0f;

		// Multiplier rooms add a fixed step per level above 1: room 0 at level 3 gives 1.25 + 0.15
		// × 2 = 1.55.
		if (prestigeRewardUnlockedBool[0]) {
			prestigeRewardBenefit[0] = prestigeRewardBenefitBase[0] + (0.15f * (prestigeRewardLevel[0] - 1));
			prestigeRewardBenefitString[0] = "Mine rate x" + prestigeRewardBenefit[0].ToString("f2");
		}
		else {
			prestigeRewardBenefit[0] = 1;
			prestigeRewardBenefitString[0] = "Mine rate x" + prestigeRewardBenefitBase[0].ToString("f2");
		}

		if (prestigeRewardUnlockedBool[1]) {
			prestigeRewardBenefit[1] = prestigeRewardBenefitBase[1] + (0.25f * (prestigeRewardLevel[1] - 1));
			prestigeRewardBenefitString[1] = "Ship speed x" + prestigeRewardBenefit[1].ToString("f2");
		}
		else {
			prestigeRewardBenefit[1] = 1;
			prestigeRewardBenefitString[1] = "Ship speed x" + prestigeRewardBenefitBase[1].ToString("f2");
		}

		if (prestigeRewardUnlockedBool[2]) {
			prestigeRewardBenefit[2] = prestigeRewardBenefitBase[2] + (0.25f * (prestigeRewardLevel[2] - 1));
			prestigeRewardBenefitString[2] = "Cargo x" + prestigeRewardBenefit[2].ToString("f2");
		}
		else {
			prestigeRewardBenefit[2] = 1;
			prestigeRewardBenefitString[2] = "Cargo x" + prestigeRewardBenefitBase[2].ToString("f2");
		}

		if (prestigeRewardUnlockedBool[3]) {
			prestigeRewardBenefit[3] = prestigeRewardBenefitBase[3] + (0.10f * (prestigeRewardLevel[3] - 1));
			prestigeRewardBenefitString[3] = "Smelt speed x" + prestigeRewardBenefit[3].ToString("f2");
			// The smelter and crafter timings are recalculated only on the unlocked branch; the
			// locked branch only resets the stored multiplier.
			smelting.SmelterSpeedBonusTotalCalc();
			smelting.CalculateAllRecipeTimes();
		}
		else {
			prestigeRewardBenefit[3] = 1;
			prestigeRewardBenefitString[3] = "Smelt speed x" + prestigeRewardBenefitBase[3].ToString("f2");
		}

		if (prestigeRewardUnlockedBool[4]) {
			prestigeRewardBenefit[4] = prestigeRewardBenefitBase[4] + (0.10f * (prestigeRewardLevel[4] - 1));
			prestigeRewardBenefitString[4] = "Craft speed x" + prestigeRewardBenefit[4].ToString("f2");
			crafting.SmelterSpeedBonusTotalCalc();
			crafting.CalculateAllRecipeTimes();
		}
		else {
			prestigeRewardBenefit[4] = 1;
			prestigeRewardBenefitString[4] = "Craft speed x" + prestigeRewardBenefitBase[4].ToString("f2");
		}

		// Price-cut rooms store a factor of 0.9 at level 1 falling by 0.04 per level, reaching 0.5
		// at level 11. The string rebuilds the same percentage from the base: 1.10 + 0.04 × 10 =
		// 1.50 shows as -50%.
		if (prestigeRewardUnlockedBool[5]) {
			baseNumber = prestigeRewardBenefitBase[5] + (0.04f * (prestigeRewardLevel[5] - 1));
			prestigeRewardBenefit[5] = 0.9f - (0.04f * (prestigeRewardLevel[5] - 1));
			prestigeRewardBenefitString[5] = "Planet Upgrade Prices -" + ((baseNumber - 1) * 100f).ToString("f0")+ "%";
		}
		else {
			prestigeRewardBenefit[5] = 1;
			prestigeRewardBenefitString[5] = "Planet Upgrade Prices -" + ((prestigeRewardBenefitBase[5] - 1) * 100f).ToString("f0") + "%";
		}

		if (prestigeRewardUnlockedBool[6]) {
			baseNumber = prestigeRewardBenefitBase[6] + (0.04f * (prestigeRewardLevel[6] - 1));
			prestigeRewardBenefit[6] = 0.9f - (0.04f * (prestigeRewardLevel[6] - 1));
			prestigeRewardBenefitString[6] = "Project Research Prices -" + ((baseNumber - 1) * 100f).ToString("f0") + "%";
		}
		else {
			prestigeRewardBenefit[6] = 1;
			prestigeRewardBenefitString[6] = "Project Research Prices -" + ((prestigeRewardBenefitBase[6] - 1) * 100f).ToString("f0") + "%";
		}

		if (prestigeRewardUnlockedBool[7]) {
			prestigeRewardBenefit[7] = prestigeRewardBenefitBase[7] + (0.05f * (prestigeRewardLevel[7] - 1));
			prestigeRewardBenefitString[7] = "Galaxy Credits Reward x" + prestigeRewardBenefit[7].ToString("f2");
		}
		else {
			prestigeRewardBenefit[7] = 1;
			prestigeRewardBenefitString[7] = "Galaxy Credits Reward x" + prestigeRewardBenefitBase[7].ToString("f2");
		}

		if (prestigeRewardUnlockedBool[8]) {
			baseNumber = prestigeRewardBenefitBase[8] + (0.04f * (prestigeRewardLevel[8] - 1));
			prestigeRewardBenefit[8] = 0.9f - (0.04f * (prestigeRewardLevel[8] - 1));
			prestigeRewardBenefitString[8] = "Rover Scan Time -" + ((baseNumber - 1) * 100f).ToString("f0") + "%";
		}
		else {
			prestigeRewardBenefit[8] = 1;
			prestigeRewardBenefitString[8] = "Rover Scan Time -" + ((prestigeRewardBenefitBase[8] - 1) * 100f).ToString("f0") + "%";
		}

		// Stores seconds: 1800 per level, so level 3 gives 5400 s, shown as +90 Min, before the
		// home base recalculates its idle cap.
		if (prestigeRewardUnlockedBool[9]) {
			prestigeRewardBenefit[9] = prestigeRewardBenefitBase[9] + (1800 * (prestigeRewardLevel[9] - 1));
			prestigeRewardBenefitString[9] = "Max Idle Time +" + Mathf.RoundToInt(prestigeRewardBenefit[9]/60).ToString("f0") + " Min";
			homebase.CalculateMaxIdleTime();
		}
		else {
			prestigeRewardBenefit[9] = 0;
			prestigeRewardBenefitString[9] = "Max Idle Time +" + Mathf.RoundToInt(prestigeRewardBenefitBase[9]/60).ToString("f0") + " Min";
			// When locked, the benefit is 0 and the idle cap is set straight to 7200 seconds
			// instead of being recalculated.
			homebase.maxIdleTime = 7200;
		}

		if (prestigeRewardUnlockedBool[10]) {
			baseNumber = prestigeRewardBenefitBase[10] + (0.04f * (prestigeRewardLevel[10] - 1));
			prestigeRewardBenefit[10] = 0.9f - (0.04f * (prestigeRewardLevel[10] - 1));
			prestigeRewardBenefitString[10] = "Colonization Prices -" + ((baseNumber - 1) * 100f).ToString("f0") + "%";
		}
		else {
			prestigeRewardBenefit[10] = 1;
			prestigeRewardBenefitString[10] = "Colonization Prices -" + ((prestigeRewardBenefitBase[10] - 1) * 100f).ToString("f0") + "%";
		}

		// The minus sign here comes from the negative number itself: a factor of 0.9 prints as
		// "-10%".
		if (prestigeRewardUnlockedBool[11]) {
			prestigeRewardBenefit[11] = 0.9f - (0.04f * (prestigeRewardLevel[11] - 1));
			prestigeRewardBenefitString[11] = "Smelting Prices " + ((prestigeRewardBenefit[11] - 1) * 100f).ToString("f0") + "%";
		}
		else {
			prestigeRewardBenefit[11] = 1;
			prestigeRewardBenefitString[11] = "Smelting Prices -" + ((prestigeRewardBenefitBase[11] - 1) * 100f).ToString("f0") + "%";
		}

		if (prestigeRewardUnlockedBool[12]) {
			prestigeRewardBenefit[12] = 0.9f - (0.04f * (prestigeRewardLevel[12] - 1));
			prestigeRewardBenefitString[12] = "Crafting Prices " + ((prestigeRewardBenefit[12] - 1) * 100f).ToString("f0") + "%";
		}
		else {
			prestigeRewardBenefit[12] = 1;
			prestigeRewardBenefitString[12] = "Crafting Prices -" + ((prestigeRewardBenefitBase[12] - 1) * 100f).ToString("f0") + "%";
		}

        if (prestigeRewardUnlockedBool[13]) {
            prestigeRewardBenefit[13] = prestigeRewardBenefitBase[13] + (0.05f * (prestigeRewardLevel[13] - 1));
            prestigeRewardBenefitString[13] = "Alloy/Item Values x" + prestigeRewardBenefit[13].ToString("f2");
        }
        else {
            prestigeRewardBenefit[13] = 1;
            prestigeRewardBenefitString[13] = "Alloy/Item Values x" + prestigeRewardBenefitBase[13].ToString("f2");
        }
    }

	/// <summary>
	/// Buys one level for the room chosen in IntSelect: the current cost is deducted, the level is
	/// raised, and then the benefits, the next cost and the counters are rebuilt before the
	/// dependent systems recalculate. The cost must be recalculated after the level increment,
	/// otherwise the next purchase would be charged the old price.
	/// </summary>
	public void RewardUpgrade()
	{
		sounds.Sound0();
		// Sets the shared index that RewardUpgradeCostCalc reads a few lines below.
		tempInt = IntSelect.prestigeRewardSelectInt;
		homebase.prestigeCurrency -= prestigeRewardUpgradeCost[tempInt];
		uiManager.PrestigeCurrencyUpdate();
		prestigeRewardLevel[tempInt] += 1;


		CalculateRewardBenefits();
		RewardUpgradeCostCalc();
		PrestigeRewardUpgradesPurchasedCalc();
		uiManager.PrestigeRewardPanelUpdate();
		planets.AllPlanetCalcs();

		// Only rooms 8 and 10 to 13 need a system-specific refresh beyond the planet recalculation
		// above.
		if (tempInt == 8)
			rovers.RoverMissionTimesRecalculateOnPrestigeUpgrade();
		else if (tempInt == 10)
			colonize.PrestigePriceDecreaseUpgradedCalc();
		else if (tempInt == 11)
			smelting.CalculateAllIngredientCountRequired();
		else if (tempInt == 12)
			crafting.CalculateAllIngredientCountRequired();
		else if (tempInt == 13)
			homebase.CalculateResourceActualValueAllActiveEver();



	}

	/// <summary>
	/// Cost formula: round((level + base) × 1.2^(level + factor)) for room tempInt. Room 0 at level
	/// 1 costs round(3 × 1.728) = 5 and at level 2 costs round(4 × 2.0736) = 8; room 5 at level 1
	/// costs round(2 × 1.2^14) ≈ round(25.68) = 26.
	/// </summary>
	public void RewardUpgradeCostCalc()
	{
		prestigeRewardUpgradeCost[tempInt] = Mathf.RoundToInt((prestigeRewardLevel[tempInt] + prestigeRewardBaseUpgradeCost[tempInt]) * Mathf.Pow(1.2f, (prestigeRewardLevel[tempInt] + prestigeRewardCostIncreaseFactor[tempInt])));
	}

	/// <summary>
	/// Leaves tempInt on the last unlocked room; locked rooms keep whatever cost they already hold.
	/// </summary>
	public void RewardUpgradeCostCalcAll()
	{
		for (int i = 0; i < prestigeRewardUnlockedBool.Length; i++) {
			if (prestigeRewardUnlockedBool[i]) {
				tempInt = i;
				RewardUpgradeCostCalc();
			}
		}
	}

	/// <summary>
	/// Builds the room shown on the selected construct tile: the tile number in IntSelect is mapped
	/// through prestigeConstructRoomInt to a room index, which is then unlocked at level 1.
	/// </summary>
	public void NewReward()
	{
		homebase.prestigeCurrency -= prestigeNewRewardCost;
		uiManager.PrestigeCurrencyUpdate();
		tempInt = prestigeConstructRoomInt[IntSelect.prestigeRewardSelectInt];
		prestigeRewardUnlockedBool[tempInt] = true;
		prestigeRewardLevel[tempInt] = 1;
		// Increments the count directly instead of recounting, so it must already agree with the
		// flags; RoomsBuiltCalc then recounts the second counter from the flags.
		prestigeRewardsUnlocked++;

		CalculateRewardBenefits();
		// tempInt now names the new room, so its first upgrade cost is computed here.
		RewardUpgradeCostCalc();
		// Closing the panel also reopens the reward panel through the UI manager.
		PrestigeConstructRoomPanelClose();
		RoomsBuiltCalc();
		planets.AllPlanetCalcs();

		// Rooms 8 and 10 call unlock-specific refreshes; rooms 11 to 13 reuse the same
		// recalculations as an upgrade.
		if (tempInt == 8)
			rovers.RoverMissionTimesRecalculateOnPrestigeUnlock();
		else if (tempInt == 10)
			colonize.PrestigePriceDecreaseUnlockedCalc();
		else if (tempInt == 11)
			smelting.CalculateAllIngredientCountRequired();
		else if (tempInt == 12)
			crafting.CalculateAllIngredientCountRequired();
		else if (tempInt == 13)
			homebase.CalculateResourceActualValueAllActiveEver();

		UnityAnalytic.Instance.PrestigeRewardUnlocked();

	}

	/// <summary>
	/// Cost of the next room with n rooms unlocked is round((n + 2) × 1.35^(n + 2) - 1): n = 0
	/// gives round(2.645) = 3, n = 1 gives 6, and n = 2 gives 12.
	/// </summary>
	public void CalculateNewRewardCost()
	{
		prestigeNewRewardCost = Mathf.RoundToInt((prestigeRewardsUnlocked + 2) * Mathf.Pow(1.35f, (prestigeRewardsUnlocked + 2)) - 1);
	}

	/// <summary>
	/// Doubles a sale by adding the credits once here and once more inside SellGalaxy, charging 100
	/// dark matter for the extra share.
	/// </summary>
	public void SellGalaxyDouble()
	{
		homebase.prestigeCurrency += prestigePointsGalaxyCurrent;
		prestigePointsEarned += prestigePointsGalaxyCurrent;
		homebase.darkMatter -= 100;
		SellGalaxy();

	}

	/// <summary>
	/// Banks the current credits, counts the sale, records its date and value, resets through the
	/// save system and replays the ship arrival. Later steps on first sales are keyed to
	/// galaxiesSold - 1, which is the number of sales made before this one.
	/// </summary>
	public void SellGalaxy()
	{
		sounds.Sound0();
		homebase.prestigeCurrency += prestigePointsGalaxyCurrent;
		prestigePointsEarned += prestigePointsGalaxyCurrent;
		// Incremented before the history is written, so this sale goes into slot galaxiesSold - 1
		// and the next galaxy's founding date goes into slot galaxiesSold.
		galaxiesSold++;
		homebase.CalculateGalaxyTotalValue();

		mostRecentGalaxySoldDate = DateTime.Now;
		mostRecentGalaxyValue = homebase.galaxyTotalValue;

		// The guard keeps slot galaxiesSold inside the 400-entry arrays; from the 400th sale on,
		// no history is recorded.
		if (galaxiesSold < 400) {
			homebase.galaxyFoundedDate[galaxiesSold] = DateTime.Now;
			previousGalaxySoldDate[galaxiesSold - 1] = DateTime.Now;
			previousGalaxyValue[galaxiesSold - 1] = homebase.galaxyTotalValue;
		}

		AllGalaxiesValueCalc();
		uiManager.PrestigeCurrencyUpdate();
		uiManager.PrestigePanelClose();
		uiManager.PrestigeRewardPanelUpdate();
		saveLoad.SellGalaxy();
		SellGalaxyFunctionStart();

		// Only the first sale starts dialogue 17 and points at the new-room button; the first five
		// sales each report their own analytics event.
		if (galaxiesSold - 1 == 0) {
			dialogue.currentTextInt = 17;
			dialogue.AnimateTextStart();
			uiManager.prestigeRewardNewRoomArrow.SetActive(true);
			UnityAnalytic.Instance.GalaxySold1();
		}
		else if (galaxiesSold - 1 == 1)
		{
			UnityAnalytic.Instance.GalaxySold2();
		}
		else if (galaxiesSold - 1 == 2)
		{
			UnityAnalytic.Instance.GalaxySold3();
		}
		else if (galaxiesSold - 1 == 3)
		{
			UnityAnalytic.Instance.GalaxySold4();
		}
		else if (galaxiesSold - 1 == 4)
		{
			UnityAnalytic.Instance.GalaxySold5();
		}


	}

	/// <summary>
	/// Chooses the sale type from the flag that PrestigePanelConfirmDblOpen sets, and clears the
	/// flag after a double sale so the next sale is a normal one.
	/// </summary>
	public void SellGalaxyButtonFunction()
	{
		if (prestigeConfirmDblBool == false) {
			SellGalaxy();
		}
		else
		{
			SellGalaxyDouble();
			prestigeConfirmDblBool = false;
		}

	}

	/// <summary>
	/// Sums the values of recorded sales up to 400 slots; before any sale it falls back to the
	/// current galaxy's value instead.
	/// </summary>
	public void AllGalaxiesValueCalc()
	{
		allGalaxiesValue = 0;
		if (galaxiesSold > 0) {
			for (int i = 0; i < galaxiesSold; i++) {
				if (i < 400) {
					allGalaxiesValue += previousGalaxyValue[i];
				}
			}
		}
		else
			allGalaxiesValue = homebase.galaxyTotalValue;
	}


	public void RoomsBuiltCalc()
	{
		roomsBuilt = 0;
		for (int i = 0; i < prestigeRewardUnlockedBool.Length; i++) {
			if (prestigeRewardUnlockedBool[i]) {
				roomsBuilt++;
			}
		}
	}

	/// <summary>
	/// Takes the maximum over the whole history array, including slots not yet written.
	/// </summary>
	public void MostValuableGalaxySoldCalc()
	{
		mostValuableGalaxySold = previousGalaxyValue.Max();
	}

	/// <summary>
	/// Integer levels are widened to float for storage.
	/// </summary>
	public void RoomHighestLevelCalc()
	{
		roomHighestLevel = prestigeRewardLevel.Max();
	}

	public void PrestigePanelConfirmOpen()
	{
		sounds.Sound0();
		prestigeConfirmPanelOpenBool = true;
		prestigePanelNormal.SetActive(false);
		prestigePanelConfirm.SetActive(true);
		prestigePanelConfirmNormalList.SetActive(true);
		prestigePanelConfirmDblList.SetActive(false);
		prestigePanelConfirmCreditsText.text = prestigePointsGalaxyCurrent.ToString("f0");
	}

	/// <summary>
	/// Sets the double flag and shows twice the credits, the same amount SellGalaxyDouble will add.
	/// </summary>
	public void PrestigePanelConfirmDblOpen()
	{
		sounds.Sound0();
		prestigeConfirmPanelOpenBool = true;
		prestigePanelNormal.SetActive(false);
		prestigePanelConfirm.SetActive(true);
		prestigePanelConfirmNormalList.SetActive(false);
		prestigePanelConfirmDblList.SetActive(true);
		prestigeConfirmDblBool = true;
		prestigePanelConfirmCreditsText.text = (prestigePointsGalaxyCurrent * 2).ToString("f0");
	}

	/// <summary>
	/// Clears the double flag too, so cancelling a double confirm cannot turn the next sale into a
	/// double one.
	/// </summary>
	public void PrestigePanelConfirmClose()
	{
		sounds.Sound1();
		prestigePanelConfirm.SetActive(false);
		prestigePanelNormal.SetActive(true);
		prestigeConfirmPanelOpenBool = false;
		prestigeConfirmDblBool = false;
	}

	/// <summary>
	/// Outlines tile 0 when it is selected and tile 1 for any other value, then enables the build
	/// button only when the credits cover the room cost; roomSelectedBool is already true at that
	/// point.
	/// </summary>
	public void PrestigeConstructRoomPanelSelectRoom()
	{
		sounds.Sound0();
		roomSelectedBool = true;
		if (IntSelect.prestigeRewardSelectInt == 0) {
			prestigeConstructRoomOutline[0].SetActive(true);
			prestigeConstructRoomOutline[1].SetActive(false);
		}
		else {
			prestigeConstructRoomOutline[0].SetActive(false);
			prestigeConstructRoomOutline[1].SetActive(true);
		}

		if (roomSelectedBool && homebase.prestigeCurrency >= prestigeNewRewardCost)
			prestigeConstructRoomButton.interactable = true;
		else
			prestigeConstructRoomButton.interactable = false;

	}

	/// <summary>
	/// Offers the two locked rooms with the lowest ranks in roomConstructionOrderInt. With nothing
	/// built, tile 0 gets room 0 (rank 0) and tile 1 gets room 3 (rank 1); after both are built,
	/// room 1 (rank 2) comes next.
	/// </summary>
	public void PrestigeConstructRoomPanelOpen()
	{
		sounds.Sound0();
		uiManager.PrestigeRewardPanelClose();
		prestigeConstructRoomPanel.SetActive(true);
		prestigeConstructRoomPanelOpenBool = true;
		prestigeConstructRoomButton.interactable = false;

		uiManager.prestigeRewardNewRoomArrow.SetActive(false);
		prestigeConstructRoomOutline[0].SetActive(false);
		prestigeConstructRoomOutline[1].SetActive(false);
		// Starting at the room count is above every rank (0 to 13), so the first locked room found
		// always replaces it.
		int firstRank = totalPrestigeRewards;
		int secondRank = totalPrestigeRewards;

		if (roomsBuilt < totalPrestigeRewards) {
			allRoomsUnlockedTextObject.SetActive(false);
			for (int i = 0; i < totalPrestigeRewards; i++) {
				if (roomConstructionOrderInt[i] < firstRank && !prestigeRewardUnlockedBool[i]) {
					firstRank = roomConstructionOrderInt[i];
					prestigeConstructRoomInt[0] = i;
				}
			}
			if (roomsBuilt < totalPrestigeRewards - 1) {
				for (int i = 0; i < totalPrestigeRewards; i++) {
					// Skips the room already picked for tile 0, so both tiles always show
					// different rooms.
					if (roomConstructionOrderInt[i] < secondRank && !prestigeRewardUnlockedBool[i] && i != prestigeConstructRoomInt[0]) {
						secondRank = roomConstructionOrderInt[i];
						prestigeConstructRoomInt[1] = i;
					}
				}
			}
			else {
				// With exactly one room left, only tile 0 is shown.
				prestigeConstructRoomTile[0].SetActive(true);
				prestigeConstructRoomTile[1].SetActive(false);
			}
		}
		else {
			prestigeConstructRoomTile[0].SetActive(false);
			prestigeConstructRoomTile[1].SetActive(false);
			allRoomsUnlockedTextObject.SetActive(true);
		}

		// Refreshes the preview strings for locked rooms; the cost call uses whatever room tempInt
		// last held.
		CalculateRewardBenefits();
		RewardUpgradeCostCalc();

		// Fills both tiles from prestigeConstructRoomInt even when a tile was hidden above, using
		// the indices it still holds.
		for (int i = 0; i < 2; i++) {

			prestigeConstructRoomImage[i].sprite = roomSprites[prestigeConstructRoomInt[i]];
			prestigeConstructRoomBenefitText[i].text = prestigeRewardBenefitString[prestigeConstructRoomInt[i]];
			prestigeConstructRoomNameText[i].text = prestigeRewardName[prestigeConstructRoomInt[i]];
		}

		prestigeConstructRoomCostText.text = prestigeNewRewardCost.ToString("f0");

		if (homebase.prestigeCurrency < prestigeNewRewardCost) {
			notEnoughCreditsTextObject.SetActive(true);
		}
		else {
			notEnoughCreditsTextObject.SetActive(false);
		}

	}

	public void PrestigeConstructRoomPanelClose()
	{
		sounds.Sound1();
		prestigeConstructRoomPanel.SetActive(false);
        prestigeConstructRoomPanelOpenBool = false;
        uiManager.PrestigeRewardPanelOpen();
    }

	public void SellGalaxyFunctionStart()
	{
		// Started by name, so the coroutine method must keep exactly this name for Unity to find
		// it.
		StartCoroutine("SellGalaxyFunction");
	}

	/// <summary>
	/// Hides every ship, waits two seconds, brings the mothership back, then brings in each
	/// unlocked bundle ship one second apart in a fixed order.
	/// </summary>
	public IEnumerator SellGalaxyFunction()
	{
		homebase.mothershipGlowObject.SetActive(false);
		homebase.motherShipObject.SetActive(false);
		homebase.daughtershipObject.SetActive(false);
		homebase.eldershipObject.SetActive(false);
		homebase.exodusObject.SetActive(false);

		yield return new WaitForSeconds(2);

		homebase.MothershipTeleportIn();

		if (homebase.starterBundleUnlockedBool) {
			yield return new WaitForSeconds(1);
			homebase.DaughtershipTeleportIn();
		}
		if (homebase.epicBundleUnlockedBool) {
			yield return new WaitForSeconds(1);
			homebase.EldershipTeleportIn();
		}
		if (homebase.exodusBundleUnlockedBool) {
			yield return new WaitForSeconds(1);
			homebase.ExodusTeleportIn();
		}
	}

	/// <summary>
	/// Rebuilds lifetime credits as the current balance plus what every purchase would have cost,
	/// using the same formulas as RewardUpgradeCostCalc and CalculateNewRewardCost. For example,
	/// room 0 at level 3 adds 5 + 8 = 13, and two rooms built add 3 + 6 = 9.
	/// </summary>
	public void CalculateTotalCreditsEarned()
	{
		int creditsEarned = homebase.prestigeCurrency;

		for (int i = 0; i < prestigeRewardUnlockedBool.Length; i++) {
			if (prestigeRewardUnlockedBool[i]) {
				// Levels 1 to level - 1 were each paid for once, with j standing in for the level
				// at the time of purchase.
				for (int j = 1; j < prestigeRewardLevel[i]; j++) {
					int upgradeCost = Mathf.RoundToInt((j + prestigeRewardBaseUpgradeCost[i]) * Mathf.Pow(1.2f, (j + prestigeRewardCostIncreaseFactor[i])));
					creditsEarned += upgradeCost;

				}
			}

		}

		// The i-th room was bought when i rooms were unlocked, so it cost what
		// CalculateNewRewardCost gives for n = i.
		for (int i = 0; i < roomsBuilt; i++) {
			int roomPurchaseCost = Mathf.RoundToInt((i + 2) * Mathf.Pow(1.35f, (i + 2)) - 1);
			creditsEarned += roomPurchaseCost;

		}

		prestigePointsEarned = creditsEarned;
	}


	/// <summary>
	/// Here IntSelect holds a room index directly, unlike NewReward where it holds a tile number
	/// mapped through prestigeConstructRoomInt.
	/// </summary>
	public void RoomDetailPanelOpen()
	{
		sounds.Sound0();
		roomDetailPanel.SetActive(true);
		roomDetailPanelOpenBool = true;
		roomDetailName.text = prestigeRewardName[IntSelect.prestigeRewardSelectInt];
		roomDetailImage.sprite = roomSprites[IntSelect.prestigeRewardSelectInt];
		roomDetailLevel.text = prestigeRewardLevel[IntSelect.prestigeRewardSelectInt].ToString("f0");
		roomDetailMaxLevel.text = prestigeRewardMaxLevel[IntSelect.prestigeRewardSelectInt].ToString("f0");

		roomDetailBenefitPerUpgrade.text = roomBenefitPerUpgradeString[IntSelect.prestigeRewardSelectInt];
		roomDetailBenefit.text = prestigeRewardBenefitString[IntSelect.prestigeRewardSelectInt];
	}

	public void RoomDetailPanelClose()
	{
		sounds.Sound1();
		roomDetailPanel.SetActive(false);
		roomDetailPanelOpenBool = false;
	}
}
