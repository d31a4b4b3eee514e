using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs up to ten crafters: Smelting's logic with items for products. Recipe r makes item 70 + r
/// from alloys (30 to 50). Crafters have no overdrive (overdriveBool stays false here). Speed uses
/// projects 17 and 54, prestige room 4 and the managers' craft speed; ingredient counts use project
/// 33 and room 12; project 61 crafts a second item now and then. SmeltingInitialization fills the
/// recipe table, and the load calls it on this component after the projects and prestige.
/// </summary>
public class Crafting : Smelting
{
    public override void SmeltingInitialization()
    {
        smeltMaxResourceInt = 22;

        // Recipe, seconds, unlock price, then (alloy, count) for each ingredient.
        Recipe(0, 60, 10000, 30, 5);                    // Copper Wire
        Recipe(1, 90, 40000, 31, 5);                    // Iron Nail
        Recipe(2, 120, 150000, 32, 6, 30, 6);           // Battery
        Recipe(3, 180, 400000, 31, 10, 34, 2);          // Hammer
        Recipe(4, 240, 800000, 33, 12);                 // Glass
        Recipe(5, 300, 2000000, 30, 10, 36, 3, 33, 2);  // Circuit
        Recipe(6, 420, 4000000, 33, 25, 35, 7);         // Lense
        Recipe(7, 600, 10000000, 36, 4, 39, 2);         // Laser
        Recipe(8, 720, 25000000, 38, 4, 40, 2);         // Basic Computer
        Recipe(9, 900, 50000000, 33, 40, 41, 2, 35, 20); // Solar Panel
        Recipe(10, 1080, 100000000, 42, 2, 37, 20);     // Laser Torch
        Recipe(11, 1200, 150000000, 43, 1, 41, 2, 32, 40); // Advanced Battery
        Recipe(12, 1500, 300000000, 44, 1, 43, 1, 42, 1); // Thermal Scanner
        Recipe(13, 1800, 700000000, 45, 1, 44, 1, 43, 2); // Advanced Computer
        Recipe(14, 2100, 2e9f, 47, 1, 46, 2);           // Navigation Module
        Recipe(15, 2400, 3e9f, 45, 4, 46, 3);           // Plasma Torch
        Recipe(16, 2700, 5e9f, 48, 1, 46, 1);           // Radio Tower
        Recipe(17, 3000, 8e9f, 48, 2, 40, 4);           // Telescope
        Recipe(18, 3300, 12e9f, 49, 1, 47, 1);          // Satellite Dish
        Recipe(19, 3600, 20e9f, 49, 2, 48, 1);          // Motor
        Recipe(20, 4200, 30e9f, 50, 1, 49, 1);          // Accumulator
        Recipe(21, 4800, 50e9f, 50, 3);                 // Nuclear Capsule
        Recipe(22, 5400, 100e9f, 50, 8, 49, 2);         // Wind Turbine

        // Crafter 0 comes with project 2, so index 0 is never bought; [10] is the sink after the
        // 10th build.
        smelterUnlockPriceBase = new float[] { 0, 500000, 5000000, 100000000, 50000000000, 1e12f, 5e14f, 1e16f, 5e18f, 1e20f, 0 };

        // Recipe 0 comes free once project 2 (Crafter) is done.
        if (projects.projectUnlockedBool[2])
        {
            recipeUnlocked[0] = true;
        }

        CalculateAllIngredientCountRequired();
    }

    void Recipe(int r, float seconds, float price, params int[] alloyAndCount)
    {
        ingredientsRequired[r] = alloyAndCount.Length / 2;
        for (int k = 0; k < ingredientsRequired[r]; k++)
        {
            ingredient[r, k] = alloyAndCount[2 * k];
            ingredientCountRequiredBase[r, k] = alloyAndCount[2 * k + 1];
        }
        product[r] = 70 + r;
        secondsRequired[r] = seconds;
        recipeUnlockPrice[r] = price;
    }

    /// <summary>
    /// Smelting's tick for crafters: no smelt task, and project 61's double item shows the Craft
    /// Specialist popup, which lives on the Smelting component.
    /// </summary>
    public override void SmeltFunction()
    {
        for (int i = 0; i < smeltersUnlocked; i++)
        {
            if (smelterOn[i])
            {
                timespanLeft[i] = (smelterEndDate[i] - DateTime.Now);

                if (timespanLeft[i].TotalSeconds <= 0)
                {
                    smelterOn[i] = false;
                    int item = product[recipeNumber[i]];
                    // As with smelting, Range(0, 100) <= 10 is an 11% chance.
                    int made = (projects.projectUnlockedBool[61] && UnityEngine.Random.Range(0, 100) <= 10) ? 2 : 1;
                    homebase.resourceCount[item] += made;
                    homebase.resourceGatheredTotal[item] += made;
                    homebase.resourceGatheredThisGalaxy[item] += made;

                    if (made == 2)
                    {
                        uimanager.smelting.craftingSpecialistResourceInt = item;
                        uimanager.smelting.CraftingSpecialistPopUpStart();
                    }

                    if (uimanager.smeltPanelOpenBool && uimanager.craftSpecificPanelOpenBool)
                    {
                        StartCoroutine("ProductCountTextColorChanger" + i);
                    }

                    j = i;
                    SmeltRestart();
                }
            }
            else if (recipeSelectedBool[i])
            {
                j = i;
                SmeltRestart();
            }
        }
    }

    /// <summary>
    /// Unlocks the crafting recipe tile IntSelect.recipeSelectInt and discovers its item.
    /// SmeltRecipePanelOpen then shows the next tile.
    /// </summary>
    public override void RecipeUnlock()
    {
        int r = IntSelect.recipeSelectInt;
        if (homebase.cash >= recipeUnlockPrice[r])
        {
            homebase.cash -= recipeUnlockPrice[r];
            uimanager.CashUpdate();
            uimanager.recipeCraftingUnlockObject[r].SetActive(false);
            uimanager.recipeCraftingTileButton[r].interactable = true;

            recipeUnlocked[r] = true;
            homebase.resourceDiscovered[product[r]] = true;
            // This raises homebase.maxItemUnlocked from the discovered items.
            homebase.CalculateMaxResources();
            uimanager.SmeltRecipeTimesUpdate();
            homebase.tempInt = product[r];
            homebase.CalculateResourceActualValue();

            uimanager.SmeltRecipePanelOpen();
        }
    }

    /// <summary>
    /// As for smelters, with projects 17 and 54 (x1.2 each), prestige room 4 and the managers'
    /// craft speed.
    /// </summary>
    public override void SmelterSpeedBonusTotalCalc()
    {
        smeltSpeedProjectsBonus = (projects.projectUnlockedBool[17] ? 1.2f : 1) * (projects.projectUnlockedBool[54] ? 1.2f : 1);
        smeltProductionBoostBonus = boosts.productionBoostActive ? 10 : 1;
        smeltEpicBundleBonus = homebase.epicBundleUnlockedBool ? 1.5f : 1;
        float reducedGameSpeed = planets.gameSpeedCheatActiveBool ? planets.gameSpeed : 1;

        smeltSpeedBonusTotal = reducedGameSpeed * smeltSpeedProjectsBonus * prestige.prestigeRewardBenefit[4] * smeltProductionBoostBonus * smeltEpicBundleBonus * (1 + managers.managerGlobalCraftSpeedTotal);
        CalculateAllRecipeTimes();
    }

    /// <summary>
    /// Project 33 takes 20% off, then prestige room 12 scales the count; at least 1 stays.
    /// </summary>
    public override void CalculateAllIngredientCountRequired()
    {
        for (int i = 0; i < ingredientsRequired.Length; i++)
        {
            for (int k = 0; k < ingredientsRequired[i]; k++)
            {
                float count = ingredientCountRequiredBase[i, k];
                if (projects.projectUnlockedBool[33])
                {
                    count = Mathf.Round(count * 0.8f);
                }
                if (prestige.prestigeRewardUnlockedBool[12])
                {
                    count = Mathf.Round(count * prestige.prestigeRewardBenefit[12]);
                }
                ingredientCountRequired[i, k] = (count < 1) ? 1 : count;
            }
        }
    }
}
