/*
 * Runs up to ten smelters that each turn stored resources into alloys over real time. A recipe is
 * picked per smelter, SmeltRestart deducts its ingredients and stamps start and end times, and the
 * once-per-second SmeltFunction loop pays out one product when the end time passes, then tries at
 * once to start the next batch. Timing uses wall-clock DateTime, so a batch keeps counting while
 * the loop is stopped and completes on the next tick. Speed factors from projects, boosts,
 * prestige, managers and the game-speed setting are multiplied into smeltSpeedBonusTotal, which
 * divides every recipe time. The shared field j carries the smelter index into SmeltRestart, so
 * callers set it first, and overdrive makes smelter 0 use 1.5 times the ingredients for half the
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Smelting : MonoBehaviour
{
    public UIManager uimanager;
    public Homebase homebase;
    public Crafting crafting;
    public Sounds sounds;
    public Planets planets;
    public Projects projects;
    public Prestige prestige;
    public Boosts boosts;
    public Managers managers;
    public Tasks tasks;
    public Dialogue dialogue;

    /// <summary>
    /// Per-recipe tables indexed by recipe number: how many ingredient slots are used, the resource
    /// id produced, the base duration and its bonus-adjusted copy, unlock state and unlock price.
    /// </summary>
    public int[] ingredientsRequired;
    public int[] product;
    public float[] secondsRequired;
    public float[] secondsRequiredAfterBonus;
    public bool[] recipeUnlocked;
    public float[] recipeUnlockPrice;
    /// <summary>
    /// Count of built smelters; SmeltFunction and SmeltersChangeSpeed only visit smelter indexes
    /// below it.
    /// </summary>
    public int smeltersUnlocked;
    /// <summary>
    /// Per-smelter state indexed by smelter: whether a batch is running, whether a recipe is
    /// assigned (an assigned but idle smelter keeps retrying each tick), and which recipe it runs.
    /// </summary>
    public bool[] smelterOn;
    public bool[] recipeSelectedBool;
    public int[] recipeNumber;
    /// <summary>
    /// Fraction of the batch done, from 0 to 1, written by SmeltersChangeSpeed when the speed
    /// changes mid-batch.
    /// </summary>
    public float[] smeltPercentComplete;
    /// <summary>
    /// Working unlock prices, rebuilt from the base values by CalculateSmelterUnlockCosts.
    /// </summary>
    public float[] smelterUnlockPrice;
    public float[] smelterUnlockPriceBase;
    /// <summary>
    /// Result flag of SmeltRestart: true only when every ingredient was in stock and a batch began.
    /// </summary>
    public bool smeltRestartBool;
    public float smeltSpeedProjectsBonus;
    /// <summary>
    /// Product of every speed factor; recipe durations are divided by it, so a value of 2 halves
    /// every time.
    /// </summary>
    public float smeltSpeedBonusTotal;
    public float smeltSpeedReduction;
    public float smeltProductionBoostBonus;
    public float smeltEpicBundleBonus;
    public int smeltMaxResourceInt;
    public GameObject smeltProductionBoostActiveObject;
    public Text smeltProductionBoostTimeLeft;
    public GameObject smeltingSpecialistObject;
    public Image smeltingSpecialistResourceImage;
    public Text smeltingSpecialistTopText;
    /// <summary>
    /// Resource ids shown by the two specialist pop-ups; each is set before the matching PopUpStart
    /// call.
    /// </summary>
    public int smeltingSpecialistResourceInt;
    public int craftingSpecialistResourceInt;

    /// <summary>
    /// When true, only smelter 0 runs in overdrive.
    /// </summary>
    public bool overdriveBool;
    public GameObject overdriveObject;
    public Image overdriveImage;
    public GameObject overdriveActiveTextObject;
    public GameObject overdriveActiveRecipeTextObject;
    public int i;
    public int j;

    /// <summary>
    /// Recipe ingredients as [recipe, slot], room for 30 recipes with 3 slots each. ingredient
    /// holds resource ids into homebase.resourceCount, the Base table holds the listed amounts, and
    /// ingredientCountRequired holds the amounts after discounts.
    /// </summary>
    public int[,] ingredient = new int[30, 3];
    public float[,] ingredientCountRequired = new float[30, 3];
    public float[,] ingredientCountRequiredBase = new float[30, 3];

    /// <summary>
    /// Per-smelter wall-clock start and end of the current batch and the time left at the last
    /// tick, sized for ten smelters.
    /// </summary>
    public DateTime[] smelterStartDate = new System.DateTime[10];
    public DateTime[] smelterEndDate = new System.DateTime[10];
    public TimeSpan[] timespanLeft = new TimeSpan[10];
    /// <summary>
    /// One-second wait reused by every pass of SmeltFunctionTimer instead of being created each
    /// tick.
    /// </summary>
    public WaitForSeconds timer0 = new WaitForSeconds(1);

    /// <summary>
    /// Fills the recipe and smelter price tables; SmeltRestart and the cost calculations read them,
    /// so this runs before any smelting. Recipes 0 to 6 turn 1000 of resource r into product 30 +
    /// r. From recipe 9 on, recipe r takes 1000 of resource r - 1 plus 2 of the product of recipe r
    /// - 3, e.g. recipe 9 uses resource 8 and product 36 from recipe 6.
    /// </summary>
    public virtual void SmeltingInitialization()
    {
        smeltMaxResourceInt = 20;

        //gems

        ingredientsRequired[0] = 1;
        ingredient[0, 0] = 0;
        ingredientCountRequiredBase[0, 0] = 1000;
        product[0] = 30;
        secondsRequired[0] = 20;
        recipeUnlockPrice[0] = 1000;

        ingredientsRequired[1] = 1;
        ingredient[1, 0] = 1;
        ingredientCountRequiredBase[1, 0] = 1000;
        product[1] = 31;
        secondsRequired[1] = 30;
        recipeUnlockPrice[1] = 3000;

        ingredientsRequired[2] = 1;
        ingredient[2, 0] = 2;
        ingredientCountRequiredBase[2, 0] = 1000;
        product[2] = 32;
        secondsRequired[2] = 40;
        recipeUnlockPrice[2] = 9000;

        ingredientsRequired[3] = 1;
        ingredient[3, 0] = 3;
        ingredientCountRequiredBase[3, 0] = 1000;
        product[3] = 33;
        secondsRequired[3] = 60;
        recipeUnlockPrice[3] = 25000;

        ingredientsRequired[4] = 1;
        ingredient[4, 0] = 4;
        ingredientCountRequiredBase[4, 0] = 1000;
        product[4] = 34;
        secondsRequired[4] = 80;
        recipeUnlockPrice[4] = 75000;

        ingredientsRequired[5] = 1;
        ingredient[5, 0] = 5;
        ingredientCountRequiredBase[5, 0] = 1000;
        product[5] = 35;
        secondsRequired[5] = 120;
        recipeUnlockPrice[5] = 225000;

        ingredientsRequired[6] = 1;
        ingredient[6, 0] = 6;
        ingredientCountRequiredBase[6, 0] = 1000;
        product[6] = 36;
        secondsRequired[6] = 180;
        recipeUnlockPrice[6] = 500000;

        // Recipe 7 is the first mixed recipe: 10 of product 30 and 2 of product 35, both outputs
        // of earlier recipes.
        ingredientsRequired[7] = 2;
        ingredient[7, 0] = 30;
        ingredient[7, 1] = 35;
        ingredientCountRequiredBase[7, 0] = 10;
        ingredientCountRequiredBase[7, 1] = 2;
        product[7] = 37;
        secondsRequired[7] = 240;
        recipeUnlockPrice[7] = 1000000;

        ingredientsRequired[8] = 2;
        ingredient[8, 0] = 31;
        ingredient[8, 1] = 32;
        ingredientCountRequiredBase[8, 0] = 30;
        ingredientCountRequiredBase[8, 1] = 15;
        product[8] = 38;
        secondsRequired[8] = 480;
        recipeUnlockPrice[8] = 2000000;

        ingredientsRequired[9] = 2;
        ingredient[9, 0] = 8;
        ingredient[9, 1] = 36;
        ingredientCountRequiredBase[9, 0] = 1000;
        ingredientCountRequiredBase[9, 1] = 2;
        product[9] = 39;
        secondsRequired[9] = 600;
        recipeUnlockPrice[9] = 4000000;

        ingredientsRequired[10] = 2;
        ingredient[10, 0] = 9;
        ingredient[10, 1] = 37;
        ingredientCountRequiredBase[10, 0] = 1000;
        ingredientCountRequiredBase[10, 1] = 2;
        product[10] = 40;
        secondsRequired[10] = 720;
        recipeUnlockPrice[10] = 8000000;

        ingredientsRequired[11] = 2;
        ingredient[11, 0] = 10;
        ingredient[11, 1] = 38;
        ingredientCountRequiredBase[11, 0] = 1000;
        ingredientCountRequiredBase[11, 1] = 2;
        product[11] = 41;
        secondsRequired[11] = 840;
        recipeUnlockPrice[11] = 15000000;

        ingredientsRequired[12] = 2;
        ingredient[12, 0] = 11;
        ingredient[12, 1] = 39;
        ingredientCountRequiredBase[12, 0] = 1000;
        ingredientCountRequiredBase[12, 1] = 2;
        product[12] = 42;
        secondsRequired[12] = 960;
        recipeUnlockPrice[12] = 30000000;

        ingredientsRequired[13] = 2;
        ingredient[13, 0] = 12;
        ingredient[13, 1] = 40;
        ingredientCountRequiredBase[13, 0] = 1000;
        ingredientCountRequiredBase[13, 1] = 2;
        product[13] = 43;
        secondsRequired[13] = 1080;
        recipeUnlockPrice[13] = 60000000;

        ingredientsRequired[14] = 2;
        ingredient[14, 0] = 13;
        ingredient[14, 1] = 41;
        ingredientCountRequiredBase[14, 0] = 1000;
        ingredientCountRequiredBase[14, 1] = 2;
        product[14] = 44;
        secondsRequired[14] = 1200;
        recipeUnlockPrice[14] = 120000000;

        ingredientsRequired[15] = 2;
        ingredient[15, 0] = 14;
        ingredient[15, 1] = 42;
        ingredientCountRequiredBase[15, 0] = 1000;
        ingredientCountRequiredBase[15, 1] = 2;
        product[15] = 45;
        secondsRequired[15] = 1440;
        recipeUnlockPrice[15] = 250000000;

        ingredientsRequired[16] = 2;
        ingredient[16, 0] = 15;
        ingredient[16, 1] = 43;
        ingredientCountRequiredBase[16, 0] = 1000;
        ingredientCountRequiredBase[16, 1] = 2;
        product[16] = 46;
        secondsRequired[16] = 1680;
        recipeUnlockPrice[16] = 500000000;

        ingredientsRequired[17] = 2;
        ingredient[17, 0] = 16;
        ingredient[17, 1] = 44;
        ingredientCountRequiredBase[17, 0] = 1000;
        ingredientCountRequiredBase[17, 1] = 2;
        product[17] = 47;
        secondsRequired[17] = 1920;
        recipeUnlockPrice[17] = 1000000000;

        ingredientsRequired[18] = 2;
        ingredient[18, 0] = 17;
        ingredient[18, 1] = 45;
        ingredientCountRequiredBase[18, 0] = 1000;
        ingredientCountRequiredBase[18, 1] = 2;
        product[18] = 48;
        secondsRequired[18] = 2160;
        recipeUnlockPrice[18] = 2000000000;

        ingredientsRequired[19] = 2;
        ingredient[19, 0] = 18;
        ingredient[19, 1] = 46;
        ingredientCountRequiredBase[19, 0] = 1000;
        ingredientCountRequiredBase[19, 1] = 2;
        product[19] = 49;
        secondsRequired[19] = 2400;
        recipeUnlockPrice[19] = 4000000000;

        ingredientsRequired[20] = 2;
        ingredient[20, 0] = 19;
        ingredient[20, 1] = 47;
        ingredientCountRequiredBase[20, 0] = 1000;
        ingredientCountRequiredBase[20, 1] = 2;
        product[20] = 50;
        secondsRequired[20] = 2640;
        recipeUnlockPrice[20] = 8000000000;

        // Smelter prices start at index 1; index 0 is not set here, and StartSmeltFunctionTimer
        // grants the first smelter without a purchase.
        smelterUnlockPriceBase[1] = 50000;
        smelterUnlockPriceBase[2] = 500000;
        smelterUnlockPriceBase[3] = 10000000;
        smelterUnlockPriceBase[4] = 5000000000;
        smelterUnlockPriceBase[5] = 100000000000;
        smelterUnlockPriceBase[6] = 50000000000000;
        smelterUnlockPriceBase[7] = 1000000000000000;
        smelterUnlockPriceBase[8] = 500000000000000000;
        smelterUnlockPriceBase[9] = 10000000000000000000.0f;

        // Recipe 0 comes unlocked with project 0; other recipes are bought through RecipeUnlock.
        if (projects.projectUnlockedBool[0])
        {
            recipeUnlocked[0] = true;
        }

        // Working ingredient counts are derived last, after every base amount above is in place.
        CalculateAllIngredientCountRequired();
    }

    /// <summary>
    /// Guarantees at least one smelter before starting the loop, so smelter 0 is available in a new
    /// game. The coroutine is started by name so StopSmeltFunctionTimer can stop it by the same
    /// name.
    /// </summary>
    public void StartSmeltFunctionTimer()
    {
        if (smeltersUnlocked < 1) { smeltersUnlocked = 1; }
        StartCoroutine("SmeltFunctionTimer");
    }

    public void StopSmeltFunctionTimer()
    {
        StopCoroutine("SmeltFunctionTimer");
    }

    /// <summary>
    /// Assigns the recipe chosen in IntSelect.recipeSelectInt to smelter
    /// IntSelect.smelterSelectInt. An idle smelter gets the recipe, and SmeltRestart tries to start
    /// a batch at once. A running smelter is cancelled and restarted only when the new recipe
    /// differs, so picking its current recipe again leaves the batch untouched.
    /// </summary>
    public void RecipeSelect()
    {
        sounds.Sound0();

        if (!smelterOn[IntSelect.smelterSelectInt])
        {
            uimanager.SmeltCancel();
            // j is set before SmeltRestart, which reads the smelter index from this field.
            j = IntSelect.smelterSelectInt;
            recipeSelectedBool[j] = true;
            recipeNumber[j] = IntSelect.recipeSelectInt;
            uimanager.SmeltRecipeSelectUIUpdate();
            uimanager.SmeltRecipePanelClose();
            SmeltRestart();
        }
        else if (smelterOn[IntSelect.smelterSelectInt])
        {
            if (IntSelect.recipeSelectInt != recipeNumber[IntSelect.smelterSelectInt])
            {
                uimanager.SmeltCancel();
                j = IntSelect.smelterSelectInt;
                recipeSelectedBool[j] = true;
                recipeNumber[j] = IntSelect.recipeSelectInt;
                SmeltRestart();
            }
            uimanager.SmeltRecipeSelectUIUpdate();
            uimanager.SmeltRecipePanelClose();
        }

        // The first recipe choice also plays dialogue entry 21, gated by its saved shown flag.
        if (!dialogue.dialogueShownSaveBool[21])
        {
            dialogue.currentTextInt = 21;
            dialogue.AnimateTextStart();
        }

    }

    /// <summary>
    /// Endless loop run as a coroutine: one SmeltFunction pass per second until
    /// StopSmeltFunctionTimer stops it.
    /// </summary>
    public IEnumerator SmeltFunctionTimer()
    {
        for (; ; )
        {
            SmeltFunction();
            yield return timer0;
        }
    }

    /// <summary>
    /// Each tick visits every built smelter. A running smelter whose end time has passed is
    /// switched off, pays one unit of its product into the current count and both tallies, and is
    /// restarted on the same recipe. An idle smelter that has a recipe retries SmeltRestart, which
    /// is how a batch resumes once ingredients arrive. Completion is judged by DateTime.Now, so a
    /// batch that ended during a pause pays out on the next tick, but each smelter completes at
    /// most one batch per tick.
    /// </summary>
    public virtual void SmeltFunction()
    {
        // The loop's own i shadows the i field.
        for (int i = 0; i <= (smeltersUnlocked - 1); i++)
        {
            if (smelterOn[i])
            {
                timespanLeft[i] = (smelterEndDate[i] - DateTime.Now);

                // TotalSeconds <= 0 means the end time is now or past; an end time 0.4 s ago gives
                // -0.4 and the batch completes.
                if (timespanLeft[i].TotalSeconds <= 0)
                {
                    smelterOn[i] = false;
                    homebase.resourceCount[product[recipeNumber[i]]]++;
                    homebase.resourceGatheredTotal[product[recipeNumber[i]]]++;
                    homebase.resourceGatheredThisGalaxy[product[recipeNumber[i]]]++;

                    if (projects.projectUnlockedBool[60])
                    {
                        // Random.Range with int bounds returns 0 to 99, so the test matches 11 of
                        // 100 values, an 11% chance of a second unit.
                        if (UnityEngine.Random.Range(0, 100) <= 10)
                        {
                            homebase.resourceCount[product[recipeNumber[i]]]++;
                            homebase.resourceGatheredTotal[product[recipeNumber[i]]]++;
                            homebase.resourceGatheredThisGalaxy[product[recipeNumber[i]]]++;

                            // The bonus product id is stored before the pop-up starts, because the
                            // pop-up reads it from this field.
                            smeltingSpecialistResourceInt = product[recipeNumber[i]];
                            SmeltingSpecialistPopUpStart();
                        }
                    }



                    // The count flash runs only while the smelting panel and its smelter view are
                    // open; there is one named coroutine per smelter index from 0 to 9.
                    if (uimanager.smeltPanelOpenBool && uimanager.smeltSpecificPanelOpenBool)
                    {
                        if (i == 0)
                        {
                            StartCoroutine("ProductCountTextColorChanger0");
                        }
                        else if (i == 1)
                        {
                            StartCoroutine("ProductCountTextColorChanger1");
                        }
                        else if (i == 2)
                        {
                            StartCoroutine("ProductCountTextColorChanger2");
                        }
                        else if (i == 3)
                        {
                            StartCoroutine("ProductCountTextColorChanger3");
                        }
                        else if (i == 4)
                        {
                            StartCoroutine("ProductCountTextColorChanger4");
                        }
                        else if (i == 5)
                        {
                            StartCoroutine("ProductCountTextColorChanger5");
                        }
                        else if (i == 6)
                        {
                            StartCoroutine("ProductCountTextColorChanger6");
                        }
                        else if (i == 7)
                        {
                            StartCoroutine("ProductCountTextColorChanger7");
                        }
                        else if (i == 8)
                        {
                            StartCoroutine("ProductCountTextColorChanger8");
                        }
                        else if (i == 9)
                        {
                            StartCoroutine("ProductCountTextColorChanger9");
                        }
                    }

                    // Finished batches count toward task 44 only while that task is ready.
                    if (tasks.taskReady[44])
                    {
                        tasks.taskCurrentProgress2[44]++;
                    }

                    // Sets j for SmeltRestart so the same recipe starts again straight away. If
                    // ingredients are short, the smelter stays off and the idle branch below
                    // retries next tick.
                    j = i;
                    SmeltRestart();
                }
            }

            else if (recipeSelectedBool[i] && !smelterOn[i])
            {
                // Idle with a recipe: retry each tick until the ingredients are in stock.
                j = i;
                SmeltRestart();
            }
        }
    }

    /// <summary>
    /// Flashes smelter 0's product count bright blue for half a second; the nine methods below do
    /// the same for smelters 1 to 9.
    /// </summary>
    public IEnumerator ProductCountTextColorChanger0()
    {
        uimanager.smeltProductCountText[0].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[0].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger1()
    {
        uimanager.smeltProductCountText[1].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[1].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger2()
    {
        uimanager.smeltProductCountText[2].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[2].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger3()
    {
        uimanager.smeltProductCountText[3].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[3].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger4()
    {
        uimanager.smeltProductCountText[4].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[4].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger5()
    {
        uimanager.smeltProductCountText[5].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[5].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger6()
    {
        uimanager.smeltProductCountText[6].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[6].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger7()
    {
        uimanager.smeltProductCountText[7].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[7].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger8()
    {
        uimanager.smeltProductCountText[8].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[8].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger9()
    {
        uimanager.smeltProductCountText[9].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[9].color = uimanager.whiteColor;
    }

    /// <summary>
    /// Tries to start a batch on smelter j with recipeNumber[j]. It first refreshes the speed
    /// total. It then checks every ingredient slot the recipe uses against homebase.resourceCount
    /// and deducts only if all are in stock, so a missing resource never causes a partial
    /// deduction. Recipes with 1 or 2 slots have their own branches, and any other count is treated
    /// as 3. On success the end time is now plus the recipe seconds divided by
    /// smeltSpeedBonusTotal; on failure nothing changes and the smelter stays off.
    /// </summary>
    public void SmeltRestart()
    {
        // Cleared first so a failed check leaves false for the caller and for the start block
        // below.
        smeltRestartBool = false;

        // Refreshed first so the end time below uses the current bonuses.
        SmelterSpeedBonusTotalCalc();

        float overdriveMultiplier;
        // Overdrive on smelter 0 costs 1.5 times each ingredient; e.g. an 800 requirement becomes
        // 1200.
        if (overdriveBool && j == 0) { overdriveMultiplier = 1.5f; } else { overdriveMultiplier = 1; }

        if (ingredientsRequired[recipeNumber[j]] == 1)
        {
            if (homebase.resourceCount[ingredient[recipeNumber[j], 0]] >= (ingredientCountRequired[recipeNumber[j], 0] * overdriveMultiplier))
            {
                homebase.resourceCount[ingredient[recipeNumber[j], 0]] -= (ingredientCountRequired[recipeNumber[j], 0] * overdriveMultiplier);
                smeltRestartBool = true;
            }
        }
        else if (ingredientsRequired[recipeNumber[j]] == 2)
        {
            if (homebase.resourceCount[ingredient[recipeNumber[j], 0]] >= (ingredientCountRequired[recipeNumber[j], 0] * overdriveMultiplier) && homebase.resourceCount[ingredient[recipeNumber[j], 1]] >= (ingredientCountRequired[recipeNumber[j], 1] * overdriveMultiplier))
            {
                homebase.resourceCount[ingredient[recipeNumber[j], 0]] -= (ingredientCountRequired[recipeNumber[j], 0] * overdriveMultiplier);
                homebase.resourceCount[ingredient[recipeNumber[j], 1]] -= (ingredientCountRequired[recipeNumber[j], 1] * overdriveMultiplier);
                smeltRestartBool = true;
            }
        }
        else
        {
            if (homebase.resourceCount[ingredient[recipeNumber[j], 0]] >= (ingredientCountRequired[recipeNumber[j], 0] * overdriveMultiplier) &&
                homebase.resourceCount[ingredient[recipeNumber[j], 1]] >= (ingredientCountRequired[recipeNumber[j], 1] * overdriveMultiplier) &&
                homebase.resourceCount[ingredient[recipeNumber[j], 2]] >= (ingredientCountRequired[recipeNumber[j], 2] * overdriveMultiplier))
            {
                homebase.resourceCount[ingredient[recipeNumber[j], 0]] -= (ingredientCountRequired[recipeNumber[j], 0] * overdriveMultiplier);
                homebase.resourceCount[ingredient[recipeNumber[j], 1]] -= (ingredientCountRequired[recipeNumber[j], 1] * overdriveMultiplier);
                homebase.resourceCount[ingredient[recipeNumber[j], 2]] -= (ingredientCountRequired[recipeNumber[j], 2] * overdriveMultiplier);
                smeltRestartBool = true;
            }
        }

        if (smeltRestartBool)
        {
            smelterStartDate[j] = DateTime.Now;

            // Overdrive halves the duration: recipe 0's 20 s at a total bonus of 2 takes 10 s, or
            // 5 s in overdrive.
            if (overdriveBool && j == 0)
            {
                smelterEndDate[j] = (DateTime.Now.AddSeconds(secondsRequired[recipeNumber[j]] / smeltSpeedBonusTotal * 0.5f));
            }
            else
            {
                smelterEndDate[j] = (DateTime.Now.AddSeconds(secondsRequired[recipeNumber[j]] / smeltSpeedBonusTotal));
            }

            smelterOn[j] = true;
        }
    }

    /// <summary>
    /// Buys the next smelter or crafter slot, chosen by which panel is open, for the price at
    /// IntSelect.smelterSelectInt. After paying, it raises the count, hides the bought slot's
    /// unlock button and shows the next tile with its own unlock button. That button's price comes
    /// from the array index equal to the new count. For example, with one smelter built, buying
    /// slot 1 makes the count 2 and shows the price of slot 2. Nothing happens when cash is short.
    /// </summary>
    public void SmelterUnlock()
    {
        sounds.Sound0();

        if (uimanager.smeltSpecificPanelOpenBool)
        {

            if (homebase.cash >= smelterUnlockPrice[IntSelect.smelterSelectInt])
            {
                homebase.cash -= smelterUnlockPrice[IntSelect.smelterSelectInt];
                smeltersUnlocked++;
                uimanager.CashUpdate();
                uimanager.smeltUnlockObject[IntSelect.smelterSelectInt].SetActive(false);
                uimanager.smeltTileObject[IntSelect.smelterSelectInt + 1].SetActive(true);
                uimanager.smeltUnlockObject[IntSelect.smelterSelectInt + 1].SetActive(true);
                uimanager.smeltNoRecipePanel[IntSelect.smelterSelectInt].SetActive(true);
                uimanager.smeltRecipeItemsPanel[IntSelect.smelterSelectInt].SetActive(false);
                uimanager.smelterUnlockPriceText[IntSelect.smelterSelectInt + 1].text = "$ " + Converter.Instance.GetNumberIntoString(smelterUnlockPrice[smeltersUnlocked]);
                uimanager.smelterUnlockTypeText[IntSelect.smelterSelectInt + 1].text = "Build Smelter";
            }
        }
        else
        { // crafter

            // The crafter view reuses the same UI arrays but charges and counts against the
            // Crafting component.
            if (homebase.cash >= crafting.smelterUnlockPrice[IntSelect.smelterSelectInt])
            {
                homebase.cash -= crafting.smelterUnlockPrice[IntSelect.smelterSelectInt];
                crafting.smeltersUnlocked++;
                uimanager.CashUpdate();
                uimanager.smeltUnlockObject[IntSelect.smelterSelectInt].SetActive(false);
                uimanager.smeltTileObject[IntSelect.smelterSelectInt + 1].SetActive(true);
                uimanager.smeltUnlockObject[IntSelect.smelterSelectInt + 1].SetActive(true);
                uimanager.smeltNoRecipePanel[IntSelect.smelterSelectInt].SetActive(true);
                uimanager.smeltRecipeItemsPanel[IntSelect.smelterSelectInt].SetActive(false);
                uimanager.smelterUnlockPriceText[IntSelect.smelterSelectInt + 1].text = "$ " + Converter.Instance.GetNumberIntoString(crafting.smelterUnlockPrice[crafting.smeltersUnlocked]);
                uimanager.smelterUnlockTypeText[IntSelect.smelterSelectInt + 1].text = "Build Crafter";
            }
        } // crafter
    }

    /// <summary>
    /// Buys the recipe at IntSelect.recipeSelectInt if cash covers its price. It enables that
    /// recipe's tile and reveals the next recipe tile with its price. It marks the product as
    /// discovered and records it as homebase.maxAlloyUnlocked, then has homebase recompute resource
    /// limits and values. The next tile is indexed as selected + 1, so the UI moves forward one
    /// recipe per purchase.
    /// </summary>
    public virtual void RecipeUnlock()
    {
        if (homebase.cash >= recipeUnlockPrice[IntSelect.recipeSelectInt])
        {
            homebase.cash -= recipeUnlockPrice[IntSelect.recipeSelectInt];
            uimanager.CashUpdate();
            uimanager.recipeUnlockObject[IntSelect.recipeSelectInt].SetActive(false);
            uimanager.recipeTileButton[IntSelect.recipeSelectInt].interactable = true;
            uimanager.recipeTileObject[IntSelect.recipeSelectInt + 1].SetActive(true);
            uimanager.recipeUnlockText[IntSelect.recipeSelectInt + 1].text = "$ " + Converter.Instance.GetNumberIntoString(recipeUnlockPrice[IntSelect.recipeSelectInt + 1]);

            recipeUnlocked[IntSelect.recipeSelectInt] = true;
            homebase.resourceDiscovered[product[IntSelect.recipeSelectInt]] = true;
            homebase.maxAlloyUnlocked = product[IntSelect.recipeSelectInt];

            homebase.CalculateMaxResources();
            uimanager.SmeltRecipeTimesUpdate();
            homebase.tempInt = product[IntSelect.recipeSelectInt];
            homebase.CalculateResourceActualValue();

            uimanager.SmeltRecipePanelOpen();
        }
    }

    /// <summary>
    /// Rebuilds smeltSpeedBonusTotal as the product of six factors: game speed (used only when
    /// planets.gameSpeedCheatActiveBool is set, else 1), the project bonus, prestige benefit 3, the
    /// production boost, the epic bundle, and 1 plus the managers' global smelt speed. It then
    /// refreshes the cached recipe times. Example: projects 16 and 53 (1.44), an active boost (10),
    /// the bundle (1.5), prestige benefit 1 and managers 0.5 give 1.44 x 10 x 1.5 x 1 x 1.5 = 32.4,
    /// so recipe 0's 20 s takes about 0.62 s.
    /// </summary>
    public virtual void SmelterSpeedBonusTotalCalc()
    {
        // Project 53 only counts on top of project 16: 1.2 alone, 1.2 x 1.2 = 1.44 together, and 1
        // whenever 16 is missing.
        if (projects.projectUnlockedBool[16] && !projects.projectUnlockedBool[53])
        {
            smeltSpeedProjectsBonus = 1.2f;
        }
        else if (projects.projectUnlockedBool[16] && projects.projectUnlockedBool[53])
        {
            smeltSpeedProjectsBonus = 1.44f;
        }
        else
        {
            smeltSpeedProjectsBonus = 1;
        }

        if (boosts.productionBoostActive)
        {
            smeltProductionBoostBonus = 10;
        }
        else
        {
            smeltProductionBoostBonus = 1;
        }

        if (homebase.epicBundleUnlockedBool)
        {
            smeltEpicBundleBonus = 1.5f;
        }
        else
        {
            smeltEpicBundleBonus = 1;
        }

        float reducedGameSpeed;
        if(!planets.gameSpeedCheatActiveBool)
        {
            reducedGameSpeed = 1;
        }
        else
        {
            reducedGameSpeed = planets.gameSpeed;
        }


        smeltSpeedBonusTotal = reducedGameSpeed * smeltSpeedProjectsBonus * prestige.prestigeRewardBenefit[3] * smeltProductionBoostBonus * smeltEpicBundleBonus * (1 + managers.managerGlobalSmeltSpeedTotal);
        CalculateAllRecipeTimes();
    }

    /// <summary>
    /// Rescales running batches after a speed change while keeping their progress. The fraction
    /// done is timespanLeft, set by the last SmeltFunction tick, measured against the batch's full
    /// length. The new end time is now plus the new duration times the fraction left. Example: a 60
    /// s batch with 15 s left is 0.75 done; if the new duration is 30 s, it now ends 7.5 s from
    /// now.
    /// </summary>
    public void SmeltersChangeSpeed()
    {
        SmelterSpeedBonusTotalCalc();

        for (int i = 0; i < smeltersUnlocked; i++)
        {
            if (smelterOn[i])
            {
                smeltPercentComplete[i] = (1 - (float)timespanLeft[i].TotalSeconds / (float)(smelterEndDate[i] - smelterStartDate[i]).TotalSeconds);

                if (overdriveBool && i == 0)
                {
                    smelterEndDate[i] = DateTime.Now.AddSeconds((secondsRequired[recipeNumber[i]] / smeltSpeedBonusTotal * 0.5f) - (secondsRequired[recipeNumber[i]] / smeltSpeedBonusTotal * 0.5f) * smeltPercentComplete[i]);
                }
                else
                {
                    smelterEndDate[i] = DateTime.Now.AddSeconds((secondsRequired[recipeNumber[i]] / smeltSpeedBonusTotal) - (secondsRequired[recipeNumber[i]] / smeltSpeedBonusTotal) * smeltPercentComplete[i]);
                }
            }
        }
        CalculateAllRecipeTimes();
    }

    /// <summary>
    /// Caches each recipe's bonus-adjusted duration over recipeUnlocked.Length entries; the
    /// overdrive halving is not included here.
    /// </summary>
    public void CalculateAllRecipeTimes()
    {
        for (int i = 0; i < recipeUnlocked.Length; i++)
        {
            secondsRequiredAfterBonus[i] = secondsRequired[i] / smeltSpeedBonusTotal;
        }
    }

    /// <summary>
    /// The order is the project 32 discount, then the prestige multiplier, then a floor of 1. For
    /// example, 1000 becomes 800, then 720 at a prestige benefit of 0.9. Overdrive's 1.5 is applied
    /// where smelter 0 runs. The floor keeps discounts from ever making a recipe free.
    /// </summary>
    public virtual void CalculateAllIngredientCountRequired()
    {
        // All 30 recipe rows are visited, but each row touches only the ingredient slots its
        // recipe uses. The inner j is a local and does not change the j field that SmeltRestart
        // reads.
        for (int i = 0; i < 30; i++)
        {
            for (int j = 0; j < ingredientsRequired[i]; j++)
            {
                if (projects.projectUnlockedBool[32])
                {
                    ingredientCountRequired[i, j] = Mathf.Round(ingredientCountRequiredBase[i, j] * 0.8f);
                }
                else
                {
                    ingredientCountRequired[i, j] = ingredientCountRequiredBase[i, j];
                }

                if (prestige.prestigeRewardUnlockedBool[11])
                {
                    ingredientCountRequired[i, j] = Mathf.Round(ingredientCountRequired[i, j] * prestige.prestigeRewardBenefit[11]);
                }

                if(ingredientCountRequired[i, j] < 1)
                {
                    ingredientCountRequired[i, j] = 1;
                }
            }
        }
    }

    /// <summary>
    /// Stopping any running pop-up before starting again gives each new bonus a full 2.5 s, so an
    /// earlier run does not hide it early.
    /// </summary>
    public void SmeltingSpecialistPopUpStart()
    {
        StopCoroutine("SmeltingSpecialistPopUp");
        StartCoroutine("SmeltingSpecialistPopUp");
    }

    public IEnumerator SmeltingSpecialistPopUp()
    {
        smeltingSpecialistObject.SetActive(true);
        smeltingSpecialistResourceImage.sprite = uimanager.resourceSpriteArray[smeltingSpecialistResourceInt];
        smeltingSpecialistTopText.text = "Smelt Specialist";
        yield return new WaitForSeconds(2.5f);
        smeltingSpecialistObject.SetActive(false);
    }

    /// <summary>
    /// Same restart pattern for crafting bonuses; both pop-ups share one on-screen object and
    /// differ only in the sprite source and the top text.
    /// </summary>
    public void CraftingSpecialistPopUpStart()
    {
        StopCoroutine("CraftingSpecialistPopUp");
        StartCoroutine("CraftingSpecialistPopUp");
    }

    public IEnumerator CraftingSpecialistPopUp()
    {
        smeltingSpecialistObject.SetActive(true);
        smeltingSpecialistResourceImage.sprite = uimanager.resourceSpriteArray[craftingSpecialistResourceInt];
        smeltingSpecialistTopText.text = "Craft Specialist";
        yield return new WaitForSeconds(2.5f);
        smeltingSpecialistObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds working smelter prices from the base table; project 62 halves every price, e.g.
    /// slot 1 drops from 50000 to 25000.
    /// </summary>
    public void CalculateSmelterUnlockCosts()
    {
        for(int i = 0; i < smelterUnlockPrice.Length; i++)
        {
            if(projects.projectUnlockedBool[62])
            {
                smelterUnlockPrice[i] = smelterUnlockPriceBase[i] / 2;
            }
            else
            {
                smelterUnlockPrice[i] = smelterUnlockPriceBase[i];
            }
        }
    }

    /// <summary>
    /// Switches overdrive for smelter 0 and recolours its button. Smelter 0, the smelter whose cost
    /// and duration overdrive changes, is selected before SmeltCancel runs.
    /// </summary>
    public void OverdriveToggle()
    {
        IntSelect.smelterSelectInt = 0;
        uimanager.SmeltCancel();
        if(overdriveBool == false)
        {
            overdriveBool = true;
            overdriveImage.color = uimanager.greenColor;
            overdriveActiveTextObject.SetActive(true);
        }
        else
        {
            overdriveBool = false;
            overdriveImage.color = uimanager.whiteColor;
            overdriveActiveTextObject.SetActive(false);
        }
    }
}
