/*
 * Refreshes one shared grid of smelter or crafter tiles, and opens and closes the settings, help,
 * credits, change-log, reset and stats panels. Two endless coroutines, one per mode, redraw each
 * unlocked tile's stock counts, progress slider and timer, plus the production-boost badge. Both
 * write into the same smelt-named widget arrays, so each switch method stops the other mode's
 * coroutine by name before starting its own by name. The flags smeltSpecificPanelOpenBool and
 * craftSpecificPanelOpenBool record which mode owns the grid, and SmeltCancel reads that flag with
 * IntSelect.smelterSelectInt to refund a running job's ingredients into homebase.resourceCount.
 * The other methods show or hide panels and keep each panel's open flag in step, add currency for
 * testing, and route the stats view among three sub-panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour {

    /// <summary>
    /// Endless refresh loop for smelter mode, started and stopped by its string name in
    /// craftSwitchToSmelt and SmeltSwitchToCraft. Unity's string-based StopCoroutine only reaches
    /// coroutines started with the same string, so the start and the stop must both use the name.
    /// This method only writes texts, colours and slider values. Which boxes and sprites are
    /// visible is set once by the switch methods.
    /// </summary>
    public IEnumerator SmeltPanelFunction() {
        
        while (true) {
            // Visits slots 0 to smeltersUnlocked - 1. With none unlocked the body never runs, and
            // only the boost badge is refreshed.
            for (int b = 0; b <= smelting.smeltersUnlocked - 1; b = b + 1) {

                float multiplier;
                // Overdrive scales the amounts for slot 0 alone, so with the flag on, the other
                // slots still show their base amounts.
                if (smelting.overdriveBool == true && b == 0) {
                    multiplier = 1.5f;
                } else {
                    multiplier = 1;
                }

                // The product text shows only the current stock of the recipe's product, with no
                // target.
                smeltProductCountText[b].text = Converter.Instance.GetNumberIntoString (homebase.resourceCount [smelting.product [smelting.recipeNumber [b]]]);

                // The required amount is multiplied before formatting, so in overdrive a recipe
                // needing 40 shows a target of 60.
                smeltIngredientCountText0[b].text = Converter.Instance.GetNumberIntoString (homebase.resourceCount [smelting.ingredient [smelting.recipeNumber [b], 0]]) + "/" + Converter.Instance.GetNumberIntoString (smelting.ingredientCountRequired[smelting.recipeNumber[b], 0]*multiplier);
                // Red marks an ingredient whose stock is below the amount shown.
                if (homebase.resourceCount [smelting.ingredient [smelting.recipeNumber [b], 0]] < smelting.ingredientCountRequired [smelting.recipeNumber [b], 0]*multiplier) {
                    smeltIngredientCountText0[b].color = redColor;
                } else {
                    smeltIngredientCountText0[b].color = whiteColor;
                }

                // The second ingredient is updated when the recipe needs 2 or 3 ingredients, and
                // the third only when it needs exactly 3. Texts for unused ingredient slots are
                // left as they were, because their boxes are hidden by the switch methods.
                if (smelting.ingredientsRequired [smelting.recipeNumber [b]] >= 2) {

                    smeltIngredientCountText1 [b].text = Converter.Instance.GetNumberIntoString (homebase.resourceCount [smelting.ingredient [smelting.recipeNumber [b], 1]]) + "/" + Converter.Instance.GetNumberIntoString (smelting.ingredientCountRequired [smelting.recipeNumber [b], 1]*multiplier);
                    if (homebase.resourceCount [smelting.ingredient [smelting.recipeNumber [b], 1]] < smelting.ingredientCountRequired [smelting.recipeNumber [b], 1]*multiplier) {
                        smeltIngredientCountText1[b].color = redColor;
                    } else {
                        smeltIngredientCountText1[b].color = whiteColor;
                    }

                    if (smelting.ingredientsRequired [smelting.recipeNumber [b]] == 3) {

                        smeltIngredientCountText2[b].text = Converter.Instance.GetNumberIntoString (homebase.resourceCount [smelting.ingredient [smelting.recipeNumber [b], 2]]) + "/" + Converter.Instance.GetNumberIntoString (smelting.ingredientCountRequired [smelting.recipeNumber [b], 2]*multiplier);
                        if (homebase.resourceCount [smelting.ingredient [smelting.recipeNumber [b], 2]] < smelting.ingredientCountRequired [smelting.recipeNumber [b], 2]*multiplier) {
                            smeltIngredientCountText2[b].color = redColor;
                        } else {
                            smeltIngredientCountText2[b].color = whiteColor;
                        }

                    }

                }

                // A slot that is running gets a progress fraction and a countdown. Any other slot
                // shows "OFF" with an empty slider.
                if (smelting.smelterOn [b] == true) {

                    // Progress is 1 minus remaining over total, where the total comes from the
                    // stored start and end dates. With a 100 s job and 25 s left, this is 1 -
                    // 25/100 = 0.75, which is also written back to smeltPercentComplete for other
                    // code to read.
                    smelting.smeltPercentComplete [b] = 1f - (float)smelting.timespanLeft [b].TotalSeconds / (float)(smelting.smelterEndDate [b] - smelting.smelterStartDate [b]).TotalSeconds;
                    smeltSlider [b].value = smelting.smeltPercentComplete [b];

                    // Up to a minute the total seconds show, rounded up. Beyond that the timers use
                    // the TimeSpan components: up to an hour minutes and seconds, and beyond that
                    // all three, so 3725 s shows "1h 2m 5s".
                    if (smelting.timespanLeft [b].TotalSeconds <= 60) {

                        smeltSliderTimeText [b].text = Mathf.CeilToInt ((float)(smelting.timespanLeft [b].TotalSeconds)) + "s";

                    } else if (smelting.timespanLeft [b].TotalSeconds > 60 && smelting.timespanLeft [b].TotalSeconds <= 3600) {

                        smeltSliderTimeText [b].text = smelting.timespanLeft [b].Minutes + "m " + smelting.timespanLeft [b].Seconds + "s";

                    } else {

                        smeltSliderTimeText [b].text = smelting.timespanLeft [b].Hours + "h " + smelting.timespanLeft [b].Minutes + "m " + smelting.timespanLeft [b].Seconds + "s";

                    }

                } else {

                    // An idle slot always resets its slider to 0, so a stopped job never leaves a
                    // partly filled bar behind.
                    smeltSliderTimeText[b].text = "OFF";
                    smeltSlider[b].value = 0;

                }

            }

            // The boost badge is redrawn on every pass in either mode, so it appears or disappears
            // within one refresh of the flag changing.
            if (boosts.productionBoostActive == true) {

                smelting.smeltProductionBoostActiveObject.SetActive (true);
                // The remaining time is the start date plus Boosts.productionBoostSeconds, minus
                // the current local time. It is stored back on boosts, not kept locally.
                boosts.productionBoostTimeLeft = boosts.productionBoostStartDate.AddSeconds (Boosts.productionBoostSeconds) - DateTime.Now;
                // Only the Minutes and Seconds components are printed, so 125 s left shows "2m
                // 5s".
                smelting.smeltProductionBoostTimeLeft.text = boosts.productionBoostTimeLeft.Minutes + "m " + boosts.productionBoostTimeLeft.Seconds + "s";

            } else {

                smelting.smeltProductionBoostActiveObject.SetActive (false);

            }

            // Each pass waits on refreshTimer3 before repeating. The loop has no exit of its own
            // and ends only when StopCoroutine is called.
            yield return refreshTimer3;

        }

    }

    /// <summary>
    /// Crafter counterpart of SmeltPanelFunction. It reads every value from crafting but writes
    /// into the same smelt-named widgets and boost badge, and it has no overdrive multiplier.
    /// </summary>
    public IEnumerator CraftPanelFunction() {

        while (true) {
            // The slot count comes from crafting.smeltersUnlocked, so only as many tiles as
            // crafters are refreshed, even where more smelters exist.
            for (int b = 0; b <= crafting.smeltersUnlocked - 1; b = b + 1) {

                smeltProductCountText[b].text = Converter.Instance.GetNumberIntoString (homebase.resourceCount [crafting.product [crafting.recipeNumber [b]]]);

                smeltIngredientCountText0[b].text = Converter.Instance.GetNumberIntoString (homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [b], 0]]) + "/" + Converter.Instance.GetNumberIntoString (crafting.ingredientCountRequired[crafting.recipeNumber[b], 0]);
                if (homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [b], 0]] < crafting.ingredientCountRequired [crafting.recipeNumber [b], 0]) {
                    smeltIngredientCountText0[b].color = redColor;
                } else {
                    smeltIngredientCountText0[b].color = whiteColor;
                }

                if (crafting.ingredientsRequired [crafting.recipeNumber [b]] >= 2) {

                    smeltIngredientCountText1 [b].text = Converter.Instance.GetNumberIntoString (homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [b], 1]]) + "/" + Converter.Instance.GetNumberIntoString (crafting.ingredientCountRequired [crafting.recipeNumber [b], 1]);
                    if (homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [b], 1]] < crafting.ingredientCountRequired [crafting.recipeNumber [b], 1]) {
                        smeltIngredientCountText1[b].color = redColor;
                    } else {
                        smeltIngredientCountText1[b].color = whiteColor;
                    }

                    if (crafting.ingredientsRequired [crafting.recipeNumber [b]] == 3) {

                        smeltIngredientCountText2[b].text = Converter.Instance.GetNumberIntoString (homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [b], 2]]) + "/" + Converter.Instance.GetNumberIntoString (crafting.ingredientCountRequired [crafting.recipeNumber [b], 2]);
                        if (homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [b], 2]] < crafting.ingredientCountRequired [crafting.recipeNumber [b], 2]) {
                            smeltIngredientCountText2[b].color = redColor;
                        } else {
                            smeltIngredientCountText2[b].color = whiteColor;
                        }

                    }

                }

                if (crafting.smelterOn [b] == true) {

                    // The same fraction as in smelter mode: a 60 s craft with 15 s left gives 1 -
                    // 15/60 = 0.75.
                    crafting.smeltPercentComplete [b] = 1f - (float)crafting.timespanLeft [b].TotalSeconds / (float)(crafting.smelterEndDate [b] - crafting.smelterStartDate [b]).TotalSeconds;
                    smeltSlider [b].value = crafting.smeltPercentComplete [b];

                    // The same thresholds as the smelter timer. A value of 45.2 s rounds up to
                    // "46s", and 125 s shows as "2m 5s".
                    if (crafting.timespanLeft [b].TotalSeconds <= 60) {

                        smeltSliderTimeText [b].text = Mathf.CeilToInt ((float)(crafting.timespanLeft [b].TotalSeconds)) + "s";

                    } else if (crafting.timespanLeft [b].TotalSeconds > 60 && crafting.timespanLeft [b].TotalSeconds <= 3600) {

                        smeltSliderTimeText [b].text = crafting.timespanLeft [b].Minutes + "m " + crafting.timespanLeft [b].Seconds + "s";

                    } else {

                        smeltSliderTimeText [b].text = crafting.timespanLeft [b].Hours + "h " + crafting.timespanLeft [b].Minutes + "m " + crafting.timespanLeft [b].Seconds + "s";

                    }

                } else {

                    smeltSliderTimeText[b].text = "OFF";
                    smeltSlider[b].value = 0;

                }

            }

            // The boost badge belongs to the smelting object, so the crafter view shows the same
            // badge and countdown.
            if (boosts.productionBoostActive == true) {

                smelting.smeltProductionBoostActiveObject.SetActive (true);
                boosts.productionBoostTimeLeft = boosts.productionBoostStartDate.AddSeconds (Boosts.productionBoostSeconds) - DateTime.Now;
                smelting.smeltProductionBoostTimeLeft.text = boosts.productionBoostTimeLeft.Minutes + "m " + boosts.productionBoostTimeLeft.Seconds + "s";

            } else {

                smelting.smeltProductionBoostActiveObject.SetActive (false);

            }

            yield return refreshTimer3;

        }

    }

    /// <summary>
    /// Cancels the job in the tile picked by IntSelect.smelterSelectInt, in whichever mode
    /// currently owns the grid. A running job has its ingredients added back to stock, then the
    /// slot loses its recipe and the tile shows its empty-recipe panel.
    /// </summary>
    public void SmeltCancel() {
        sounds.Sound1 ();


        // The refund and the flags come from the smelting model when the smelter view is open, and
        // otherwise from the crafting model.
        if (smeltSpecificPanelOpenBool == true) {
                    if (smelting.smelterOn [IntSelect.smelterSelectInt] == true) {
                // An overdriven slot 0 gets back 1.5 times each amount, rounded. A requirement of
                // 25 gives 37.5, which Mathf.Round turns into 38.
                if (smelting.overdriveBool == true && IntSelect.smelterSelectInt == 0) {



                    homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[IntSelect.smelterSelectInt], 0]] += Mathf.Round(smelting.ingredientCountRequired[smelting.recipeNumber[IntSelect.smelterSelectInt], 0]*1.5f);
                    homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[IntSelect.smelterSelectInt], 1]] += Mathf.Round(smelting.ingredientCountRequired[smelting.recipeNumber[IntSelect.smelterSelectInt], 1]*1.5f);
                    homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[IntSelect.smelterSelectInt], 2]] += Mathf.Round(smelting.ingredientCountRequired[smelting.recipeNumber[IntSelect.smelterSelectInt], 2]*1.5f);
                } else {


                    // Without overdrive the base amounts are passed through Mathf.Round, which
                    // leaves whole-number requirements unchanged.
                    homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[IntSelect.smelterSelectInt], 0]] += Mathf.Round(smelting.ingredientCountRequired[smelting.recipeNumber[IntSelect.smelterSelectInt], 0]);
                    homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[IntSelect.smelterSelectInt], 1]] += Mathf.Round(smelting.ingredientCountRequired[smelting.recipeNumber[IntSelect.smelterSelectInt], 1]);
                    homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[IntSelect.smelterSelectInt], 2]] += Mathf.Round(smelting.ingredientCountRequired[smelting.recipeNumber[IntSelect.smelterSelectInt], 2]);
                }

                    }

                    // These flags are cleared whether or not the slot was running. An idle slot
                    // that had a recipe only loses that recipe, and nothing is refunded.
                    smelting.smelterOn [IntSelect.smelterSelectInt] = false;
                    smelting.recipeSelectedBool [IntSelect.smelterSelectInt] = false;

        } else {

                // Crafting has no overdrive, so the refund is always the base amount of each of
                // the three ingredient entries.
                if (crafting.smelterOn [IntSelect.smelterSelectInt] == true) {

                    homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [IntSelect.smelterSelectInt], 0]] += Mathf.Round(crafting.ingredientCountRequired [crafting.recipeNumber [IntSelect.smelterSelectInt], 0]);
                    homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [IntSelect.smelterSelectInt], 1]] += Mathf.Round(crafting.ingredientCountRequired [crafting.recipeNumber [IntSelect.smelterSelectInt], 1]);
                    homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [IntSelect.smelterSelectInt], 2]] += Mathf.Round(crafting.ingredientCountRequired [crafting.recipeNumber [IntSelect.smelterSelectInt], 2]);

                }

                    crafting.smelterOn [IntSelect.smelterSelectInt] = false;
                    crafting.recipeSelectedBool [IntSelect.smelterSelectInt] = false;

        }

        // The panel swap happens in both modes, so the tile shows its empty-recipe panel at once,
        // without waiting for the refresh loop.
        smeltRecipeItemsPanel[IntSelect.smelterSelectInt].SetActive(false);
        smeltNoRecipePanel[IntSelect.smelterSelectInt].SetActive(true);

        // The overdrive notice goes back on slot 0 because that slot is now without a recipe in
        // smelter mode. This matches what craftSwitchToSmelt shows for an empty overdriven slot 0.
        if (smeltSpecificPanelOpenBool == true && smelting.overdriveBool == true && IntSelect.smelterSelectInt == 0) {

            smelting.overdriveActiveTextObject.SetActive (true);

        }

        // Once dialogue entry 22 has been shown, every cancel moves the dialogue to entry 25 and
        // starts its text animation.
        if (dialogue.dialogueShownSaveBool [22] == true) {

            dialogue.currentTextInt = 25;
            dialogue.AnimateTextStart();

        }

    }

    /// <summary>
    /// Rebuilds the grid for crafter mode. It stops the smelter loop, sets the mode flags, lays out
    /// the tiles from crafting data, then starts CraftPanelFunction, so the loop only ever sees a
    /// grid that is already built.
    /// </summary>
    public void SmeltSwitchToCraft() {
        sounds.Sound0 ();

        // Called before any count text is built, so the counts written below are based on the
        // values it leaves.
        homebase.RoundAllResourceCounts ();

        // Stopped by name to match the string-based StartCoroutine in craftSwitchToSmelt.
        // Otherwise both loops would write into the same widgets.
        StopCoroutine ("SmeltPanelFunction");

        smeltSpecificPanelOpenBool = false;
        craftSpecificPanelOpenBool = true;

        // The overdrive control and its notice belong to smelter mode only, so they are hidden
        // even if overdrive is on.
        smelting.overdriveObject.SetActive (false);
        smelting.overdriveActiveTextObject.SetActive (false);

        // The loop counter k is a field of the class, not a local, so it keeps its final value
        // after these loops. This step hides the tiles from the first locked index up to 9.
        for (k = crafting.smeltersUnlocked; k <= 9; k = k + 1) {
            smeltTileObject[k].SetActive(false);
        }

                // Shows one more tile than are unlocked, using the <= bound, so that the next tile
                // can hold the build button. With 3 crafters, tiles 3 to 9 are hidden first, then
                // tiles 0 to 3 are shown. At 10 all tiles show and none is left for building.
                if (crafting.smeltersUnlocked < 10) {

                    for (k = 0; k <= crafting.smeltersUnlocked; k = k + 1) {
                        smeltTileObject[k].SetActive(true);
                    }


                } else {

                    for (k = 0; k <= 9; k = k + 1) {
                        smeltTileObject[k].SetActive(true);
                    }

                }


        // Each unlocked tile gets its build button hidden and its recipe layout restored from
        // crafting.recipeSelectedBool and crafting.recipeNumber.
        for (k = 0; k <= crafting.smeltersUnlocked - 1; k = k + 1) {

                smeltUnlockObject[k].SetActive(false);

                if (crafting.recipeSelectedBool [k] == false) {
                    smeltNoRecipePanel[k].SetActive (true);
                    smeltRecipeItemsPanel [k].SetActive (false);
                } else {

                    smeltNoRecipePanel [k].SetActive (false);
                    smeltRecipeItemsPanel [k].SetActive (true);

                    // The ingredient count selects how many boxes are visible and which sprites
                    // fill them. A count outside 1 to 3 leaves the boxes as they were.
                    if (crafting.ingredientsRequired [crafting.recipeNumber [k]] == 1) {
                        smeltIngredientBoxObject1[k].SetActive(false);
                        smeltIngredientBoxObject2[k].SetActive(false);
                        smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 0]];
                    }

                    if (crafting.ingredientsRequired [crafting.recipeNumber [k]] == 2) {
                        smeltIngredientBoxObject1[k].SetActive(true);
                        smeltIngredientBoxObject2[k].SetActive(false);
                        smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 0]];
                        smeltIngredientImage1[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 1]];
                    }

                    if (crafting.ingredientsRequired [crafting.recipeNumber [k]] == 3) {
                        smeltIngredientBoxObject1[k].SetActive(true);
                        smeltIngredientBoxObject2[k].SetActive(true);
                        smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 0]];
                        smeltIngredientImage1[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 1]];
                        smeltIngredientImage2[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 2]];
                    }

                }

                // These counts are written without colours. Red or white is applied on the next
                // pass of CraftPanelFunction.
                smeltIngredientCountText0[k].text = Converter.Instance.GetNumberIntoString (homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [k], 0]]) + "/" + Converter.Instance.GetNumberIntoString (crafting.ingredientCountRequired[crafting.recipeNumber[k], 0]);

                if (crafting.ingredientsRequired [crafting.recipeNumber [k]] >= 2) {

                    smeltIngredientCountText1[k].text = Converter.Instance.GetNumberIntoString (homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [k], 1]]) + "/" + Converter.Instance.GetNumberIntoString (crafting.ingredientCountRequired [crafting.recipeNumber [k], 1]);

                    if (crafting.ingredientsRequired [crafting.recipeNumber [k]] == 3) {

                        smeltIngredientCountText2[k].text = Converter.Instance.GetNumberIntoString (homebase.resourceCount [crafting.ingredient [crafting.recipeNumber [k], 2]]) + "/" + Converter.Instance.GetNumberIntoString (crafting.ingredientCountRequired [crafting.recipeNumber [k], 2]);

                    }

                }

                // The product sprite is set even for a tile without a recipe, using whatever
                // crafting.recipeNumber holds for it.
                smeltProductImage[k].sprite = resourceSpriteArray[crafting.product[crafting.recipeNumber[k]]];

        }

                // Below 10 crafters, the tile at index smeltersUnlocked, the extra one shown
                // above, becomes the build offer with the price for that index.
                if(crafting.smeltersUnlocked < 10) {

                    smeltUnlockObject[crafting.smeltersUnlocked].SetActive(true);
                    smelterUnlockTypeText[crafting.smeltersUnlocked].text = "Build Crafter";
                    smelterUnlockPriceText[crafting.smeltersUnlocked].text = "$ " + Converter.Instance.GetNumberIntoString (crafting.smelterUnlockPrice [crafting.smeltersUnlocked]);

                }

        // Started last, so its first pass reads the flags and layout set above.
        StartCoroutine ("CraftPanelFunction");

        // The mode buttons at the top are recoloured to mark crafter mode as current.
        topCraftButtonText.color = brightBlueColor;
        topSmeltButtonText.color = whiteColor;
    }

    /// <summary>
    /// Mirror of SmeltSwitchToCraft for smelter mode. It adds the overdrive control, scales the
    /// counts of slot 0 when overdrive is on, and finally restarts SmeltPanelFunction by name.
    /// </summary>
    public void craftSwitchToSmelt() {

        sounds.Sound0 ();

        homebase.RoundAllResourceCounts ();

        StopCoroutine ("CraftPanelFunction");

        smeltSpecificPanelOpenBool = true;
        craftSpecificPanelOpenBool = false;

        // The overdrive control exists only after project 67 is unlocked, and its image is green
        // while overdrive is on.
        if (projects.projectUnlockedBool [67] == true) {

            smelting.overdriveObject.SetActive (true);

            if (smelting.overdriveBool == true) {

                smelting.overdriveImage.color = greenColor;

            } else {

                smelting.overdriveImage.color = whiteColor;

            }

        } else {
            
            smelting.overdriveObject.SetActive (false);

        }

        // The same tile layout as in crafter mode, driven by smelting.smeltersUnlocked: locked
        // tiles are hidden, then one extra tile is shown for building.
        for (int i = smelting.smeltersUnlocked; i <= 9; i = i + 1) {
            smeltTileObject[i].SetActive(false);
        }

                if (smelting.smeltersUnlocked < 10) {

                    for (k = 0; k <= smelting.smeltersUnlocked; k = k + 1) {
                        smeltTileObject[k].SetActive(true);
                    }

                } else {

                    for (k = 0; k <= 9; k = k + 1) {
                        smeltTileObject[k].SetActive(true);
                    }


                }

        // In the restored slots, the overdrive notice shows for slot 0 only when it has no recipe
        // and overdrive is on. Choosing a recipe for slot 0 hides it again.
        for (int i = 0; i <= smelting.smeltersUnlocked-1; i = i + 1) {

                smeltUnlockObject[i].SetActive(false);

                if (smelting.recipeSelectedBool [i] == false) {
                    smeltNoRecipePanel[i].SetActive (true);

            if (smelting.overdriveBool == true && i == 0) {

                smelting.overdriveActiveTextObject.SetActive (true);

                    }



                    smeltRecipeItemsPanel [i].SetActive (false);
                } else {

                    if (smelting.ingredientsRequired [smelting.recipeNumber [i]] == 1) {
                        smeltIngredientBoxObject1[i].SetActive(false);
                        smeltIngredientBoxObject2[i].SetActive(false);
                        smeltIngredientImage0[i].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[i], 0]];
                    }

                    if (smelting.ingredientsRequired [smelting.recipeNumber [i]] == 2) {
                        smeltIngredientBoxObject1[i].SetActive(true);
                        smeltIngredientBoxObject2[i].SetActive(false);
                        smeltIngredientImage0[i].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[i], 0]];
                        smeltIngredientImage1[i].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[i], 1]];
                    }

                    if (smelting.ingredientsRequired [smelting.recipeNumber [i]] == 3) {
                        smeltIngredientBoxObject1[i].SetActive(true);
                        smeltIngredientBoxObject2[i].SetActive(true);
                        smeltIngredientImage0[i].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[i], 0]];
                        smeltIngredientImage1[i].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[i], 1]];
                        smeltIngredientImage2[i].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[i], 2]];
                    }
                    smeltNoRecipePanel[i].SetActive(false);
                    smeltRecipeItemsPanel[i].SetActive(true);

            // Slot 0 with a recipe always hides the notice, even with overdrive on, because the
            // scaled counts below already show its effect.
            if (i == 0) {
                smelting.overdriveActiveTextObject.SetActive(false);
            }

                }


            // Slot 0 under overdrive shows each target times 1.5, matching the multiplier used by
            // SmeltPanelFunction and the refund in SmeltCancel.
            if (smelting.overdriveBool == true && i == 0) {
                smeltIngredientCountText0[i].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[i], 0]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[i], 0]*1.5f);

                if (smelting.ingredientsRequired[smelting.recipeNumber[i]] >= 2) {
                    smeltIngredientCountText1[i].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[i], 1]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[i], 1]*1.5f);

                    if (smelting.ingredientsRequired[smelting.recipeNumber[i]] == 3) {

                        smeltIngredientCountText2[i].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[i], 2]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[i], 2]*1.5f);

                    }
                        }
            } else {
                smeltIngredientCountText0[i].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[i], 0]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[i], 0]);

                if (smelting.ingredientsRequired[smelting.recipeNumber[i]] >= 2) {
                    smeltIngredientCountText1[i].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[i], 1]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[i], 1]);

                    if (smelting.ingredientsRequired[smelting.recipeNumber[i]] == 3) {

                        smeltIngredientCountText2[i].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[i], 2]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[i], 2]);

                    }
                }
            }
            smeltProductImage[i].sprite = resourceSpriteArray[smelting.product[smelting.recipeNumber[i]]];

        }

                // The build offer on the first locked tile uses the smelter price table and label.
                if(smelting.smeltersUnlocked < 10) {

                    smeltUnlockObject[smelting.smeltersUnlocked].SetActive(true);
                    smelterUnlockTypeText[smelting.smeltersUnlocked].text = "Build Smelter";
                    smelterUnlockPriceText[smelting.smeltersUnlocked].text = "$ " + Converter.Instance.GetNumberIntoString(smelting.smelterUnlockPrice[smelting.smeltersUnlocked]);

                }

        // Restarted by name so that craftSwitchToSmelt and SmeltSwitchToCraft can stop it by the
        // same string.
        StartCoroutine ("SmeltPanelFunction");

        // The crafter button is only drawn as available once project 2 is unlocked. It is greyed
        // out otherwise.
        if (projects.projectUnlockedBool [2] == true) {
            topCraftButtonText.color = whiteColor;
        } else {
            topCraftButtonText.color = greyInactiveTextColor;
        }
        topSmeltButtonText.color = brightBlueColor;
    }

    ////////// SETTINGS //////////

    public void OpenSettingsPanel() {

        // Opens the settings panel after closing the others through CloseAll, shows the app
        // version, and sets the battery-saver tick from homebase.batterySaverBool.
        sounds.Sound0 ();

        // CloseAll runs first, so the settings panel is the only one left open.
        CloseAll ();

        achievements.googlePlayButtonObject.SetActive (true);
        // Application.version is the build's version string from the player settings, shown after
        // a "v".
        settingsVersionNumberText.text = "v" + Application.version;
        settingsPanel.SetActive (true);
        settingsPanelOpenBool = true;

        // The tick only mirrors the stored flag. Changing the setting is handled elsewhere.
        if (homebase.batterySaverBool == false) {
            homebase.batterySaverCheckObject.SetActive(false);
        } else {
            homebase.batterySaverCheckObject.SetActive(true);
        }

    }

    /// <summary>
    /// Hides the panel and clears its flag, so any code that reads settingsPanelOpenBool sees it as
    /// closed.
    /// </summary>
    public void CloseSettingsPanel() {

        sounds.Sound1 ();
        settingsPanel.SetActive(false);
        settingsPanelOpenBool = false;

    }

    /// <summary>
    /// Opening and closing the dev panel changes its visibility only, and no open flag is kept for
    /// it.
    /// </summary>
    public void DevPanelOpen() {

        sounds.Sound0 ();
        devPanel.SetActive (true);

    }

    public void DevPanelClose() {

        sounds.Sound0 ();
        devPanel.SetActive(false);

    }

    /// <summary>
    /// The help panel keeps helpPanelOpenBool in step with its visibility, like the other panel
    /// pairs here.
    /// </summary>
    public void HelpPanelOpen() {

        sounds.Sound0 ();
        helpPanel.SetActive (true);
        helpPanelOpenBool = true;

    }

    public void HelpPanelClose() {

        sounds.Sound0 ();
        helpPanel.SetActive (false);
        helpPanelOpenBool = false;

    }

    /// <summary>
    /// Testing helpers: each adds a fixed amount of cash, then calls CashUpdate so the shown value
    /// follows.
    /// </summary>
    public void CheatCash1000() {
        homebase.cash += 1000;
        CashUpdate();
    }

    public void CheatCashMil() {
        homebase.cash += 1000000;
        CashUpdate();
    }

    public void CheatCashBil() {
        homebase.cash += 1000000000;
        CashUpdate();
    }

    /// <summary>
    /// The amounts step up by a factor of 1000 each: 1e12 here, then 1e15 and 1e18 below.
    /// </summary>
    public void CheatCashTri() {
        homebase.cash += 1000000000000;
        CashUpdate();
    }

    public void CheatCashq() {
        homebase.cash += 1000000000000000;
        CashUpdate();
    }

    public void CheatCashQ() {
        homebase.cash += 1000000000000000000;
        CashUpdate();
    }

    /// <summary>
    /// Tokens are added without any display refresh call in this method.
    /// </summary>
    public void CheatTokens10() {
        beacon.tokens += 10;
    }

    /// <summary>
    /// Both prestige helpers call PrestigeCurrencyUpdate after adding, to refresh the display.
    /// </summary>
    public void CheatPrestigePoints100() {
        homebase.prestigeCurrency += 100;
        PrestigeCurrencyUpdate();
    }

    public void CheatPrestigePoints10k() {
        homebase.prestigeCurrency += 10000;
        PrestigeCurrencyUpdate();
    }

    /// <summary>
    /// Adds 100000 to every entry of homebase.resourceCount, whatever its length. No display
    /// refresh is called here, and the refresh coroutines pick up the new counts on their next
    /// pass.
    /// </summary>
    public void CheatAddAllResources() {

        for (int i = 0; i < homebase.resourceCount.Length; i++) {

            homebase.resourceCount[i] += 100000;

        }

    }

    /// <summary>
    /// The dark matter helpers add 100 or 1000 and then call DarkMatterUpdate.
    /// </summary>
    public void CheatDarkMatter100() {

        homebase.darkMatter += 100;
        DarkMatterUpdate();

    }

    public void CheatDarkMatter1000() {

        homebase.darkMatter += 1000;
        DarkMatterUpdate();

    }

    /// <summary>
    /// The credits, change-log and reset panels each play Sound0 on opening and Sound1 on closing,
    /// and keep their open flag equal to their visibility.
    /// </summary>
    public void CreditsPanelOpen() {

        sounds.Sound0 ();
        creditsPanel.SetActive (true);
        creditsPanelOpenBool = true;

    }

    public void CreditsPanelClose() {

        sounds.Sound1 ();
        creditsPanel.SetActive (false);
        creditsPanelOpenBool = false;

    }

    public void ChangeLogOpen() {
        sounds.Sound0();
        changeLog.SetActive(true);
        changeLogOpenBool = true;
    }

    public void ChangeLogClose() {
        sounds.Sound1();
        changeLog.SetActive(false);
        changeLogOpenBool = false;
    }

    public void ResetPanelOpen() {

        sounds.Sound0 ();
        resetPanel.SetActive (true);
        resetPanelOpenBool = true;

    }

    public void ResetPanelClose() {

        sounds.Sound1 ();
        resetPanel.SetActive (false);
        resetPanelOpenBool = false;

    }

    /// <summary>
    /// Opens one store link when running as an iPhone player and another on every other platform,
    /// including the editor.
    /// </summary>
    public void ClickieZooLink () {
        if(Application.platform == RuntimePlatform.IPhonePlayer) {
            Application.OpenURL("https://itunes.apple.com/us/app/idle-tap-zoo/idAPP_STORE_ID?ls=1&mt=8");
        } else {
            Application.OpenURL("https://play.google.com/store/apps/details?id=PLAY_STORE_APP_ID&hl=en_US");
        }
    }

    /// <summary>
    /// Passes a fixed web address to Application.OpenURL.
    /// </summary>
    public void TimWebsiteLink() {
        Application.OpenURL("www.developer.example");
    }

    /// <summary>
    /// Shows the stats panel after CloseAll. The first true flag among statsCurrentGalaxyPanelOpen
    /// and statsLegacyPanelOpen selects the sub-panel, and if both are false the past-galaxies view
    /// is shown.
    /// </summary>
    public void StatsPanelOpen() {

        sounds.Sound0 ();

        CloseAll ();

        statsPanel.SetActive (true);

        statsPanelOpenBool = true;

        // The current-galaxy view refreshes through a coroutine started by name, so the switch
        // methods can stop it by the same string.
        if (statsCurrentGalaxyPanelOpen == true) {

            StartCoroutine ("StatsPanelCurrentGalaxyUpdate");

            statsCurrentGalaxyButtonText.color = brightBlueColor;
            statsLegacyButtonText.color = whiteWithLittleGray;
            statsPastGalaxiesButtonText.color = whiteWithLittleGray;

            statsCurrentGalaxyPanel.SetActive (true);
            statsLegacyPanel.SetActive (false);
            statsPastGalaxiesPanel.SetActive (false);

            // The past-galaxies tab can only be pressed after at least one galaxy has been sold,
            // checked through prestige.galaxiesSold.
            if (prestige.galaxiesSold > 0) {

                statsPastGalaxiesButtonText.color = whiteWithLittleGray;
                statsPastGalaxiesButton.interactable = true;

            } else {

                statsPastGalaxiesButtonText.color = greyInactiveTextColor;
                statsPastGalaxiesButton.interactable = false;

            }

        } else if (statsLegacyPanelOpen == true) {

            // The legacy view uses its own named coroutine, and the current-galaxy loop is stopped
            // by StatsSwitchToLegacy.
            StartCoroutine ("StatsPanelLegacyUpdate");

            statsCurrentGalaxyButtonText.color = whiteWithLittleGray;
            statsLegacyButtonText.color = brightBlueColor;

            if (prestige.galaxiesSold > 0) {

                statsPastGalaxiesButtonText.color = whiteWithLittleGray;
                statsPastGalaxiesButton.interactable = true;

            } else {

                statsPastGalaxiesButtonText.color = greyInactiveTextColor;
                statsPastGalaxiesButton.interactable = false;

            }

            statsCurrentGalaxyPanel.SetActive (false);
            statsLegacyPanel.SetActive (true);
            statsPastGalaxiesPanel.SetActive (false);

        } else {

            // The past-galaxies view is filled once by a direct call, not by a coroutine.
            StatsPanelPastGalaxiesUpdate();

            statsCurrentGalaxyButtonText.color = whiteWithLittleGray;
            statsLegacyButtonText.color = whiteWithLittleGray;
            statsPastGalaxiesButtonText.color = brightBlueColor;

            statsCurrentGalaxyPanel.SetActive (false);
            statsLegacyPanel.SetActive (false);
            statsPastGalaxiesPanel.SetActive (true);

        }

    }

    /// <summary>
    /// Sets exactly one of the three view flags, reopens the stats panel to draw that view, and
    /// then stops the legacy refresh loop.
    /// </summary>
    public void StatsSwitchToCurrentGalaxy() {

        statsCurrentGalaxyPanelOpen = true;
        statsLegacyPanelOpen = false;
        statsPastGalaxiesPanelOpen = false;
        StatsPanelOpen ();

        // Stopped after StatsPanelOpen has started the current-galaxy loop, so only the loop for
        // the visible view keeps running.
        StopCoroutine ("StatsPanelLegacyUpdate");

    }

    public void StatsSwitchToLegacy() {

        statsCurrentGalaxyPanelOpen = false;
        statsLegacyPanelOpen = true;
        statsPastGalaxiesPanelOpen = false;
        StatsPanelOpen ();

        StopCoroutine ("StatsPanelCurrentGalaxyUpdate");

    }

    /// <summary>
    /// Only the flags change before the panel is redrawn, and no coroutine is stopped here.
    /// </summary>
    public void StatsSwitchToPastGalaxies() {

        statsCurrentGalaxyPanelOpen = false;
        statsLegacyPanelOpen = false;
        statsPastGalaxiesPanelOpen = true;
        StatsPanelOpen ();

    }

}
