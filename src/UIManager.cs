/*
 * Keeps the on-screen economy readouts in step with the game's state and handles the player
 * selling resources for cash. Initialization runs once at startup: it turns bottom-bar and
 * resource-panel buttons on or off from project and task progress, sets the default sub-panels,
 * hooks the sell slider and starts the cash-counter watcher. SellResources moves value from
 * homebase.resourceCount into homebase.cash, either from the slider's figures or as a one-shot
 * auto-sale of a whole stack, then books statistics and task progress. CashUpdate, Update and
 * CashUpdateShutOffChecker share displayedCash, savedDisplayedCash, cashAnimTimer and the
 * cashCounter object to animate the HUD cash figure toward the real total and then stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour
{
    /// <summary>
    /// References to the other game systems this manager reads from and writes to; homebase holds
    /// the cash, dark matter, prestige currency and per-resource counts and totals that the methods
    /// here change.
    /// </summary>
    public Homebase homebase;
    public Planets planets;
    public Smelting smelting;
    public Crafting crafting;
    public Spaceships spaceships;
    public Projects projects;
    public Sounds sounds;
    public Boosts boosts;
    public Shipments shipments;
    public Asteroid asteroid;
    public Achievements achievements;
    public SaveLoad saveLoad;
    public Rovers rovers;
    public Managers managers;
    public Colonize colonize;
    public DailyGift dailyGift;
    public Prestige prestige;
    public Market market;
    public Dialogue dialogue;
    public Tasks tasks;
    public Challenge challenge;
    public ResourceDetail resourceDetail;
    public Ads ads;
    public Beacon beacon;
    public Tooltips tooltips;
    

    /// <summary>
    /// HUD currency readouts; cashText is rewritten each frame by Update only while cashCounter is
    /// active, and the other two only by DarkMatterUpdate and PrestigeCurrencyUpdate.
    /// </summary>
    public Text cashText;
    public Text darkMatterText;
    public GameObject darkMatterImageObject;
    public GameObject darkMatterTextObject;
    public GameObject prestigeCurrencyTextObject;
    public Text prestigeCurrencyText;

    public GameObject planetPanel;
    public Image planetImage;
    public Text planetNameText;
    public GameObject[] planetResourcePanel;
    public Text[] planetResourceYieldText;
    public Text[] planetResourcePerSecText;
    public Text[] planetResourceCountText;
    public Text[] planetResourceNameText;
    public Image[] planetResourceImage;
    public Text miningSpeedText;
    public Text travelSpeedText;
    public Text cargoText;
    public Text miningSpeedUpgradeCostText;
    public Text travelSpeedUpgradeCostText;
    public Text cargoUpgradeCostText;
    public Text miningSpeedLevelText;
    public Text travelSpeedLevelText;
    public Text cargoLevelText;
    public Button[] planetUpgradeButton;
    public Image[] planetUpgradeButtonImage;
    public Color planetUpgradeButtonEnabledColor;
    public Color planetUpgradeButtonDisabledColor;
    public Color greenColor;
    public GameObject[] planetObject;
    public Text[] planetPriceText;
    public GameObject[] priorityCheckbox;
    public GameObject[] priorityCheckboxStar;
    public GameObject planetPanelLeftArrowObject;
    public GameObject planetPanelRightArrowObject;
    /// <summary>
    /// Open-state flags for the panels; of these, only planetPanelOpenBool is read here, by
    /// SellResources, to decide whether the planet upgrade buttons need refreshing after a sale.
    /// </summary>
    public bool planetUnlockedSeekBool;
    public bool planetPanelOpenBool;
    public bool resourcePanelOpenBool;
    public bool smeltPanelOpenBool;
    public bool projectPanelOpenBool;
    public bool boostPanelOpenBool;
    public bool arkPanelOpenBool;
    public bool orePanelOpenBool;
    public bool alloyPanelOpenBool;
    public bool itemPanelOpenBool;
    public bool smeltRecipePanelOpenBool;
    public bool smeltSpecificPanelOpenBool;
    public bool craftSpecificPanelOpenBool;
    public bool statsPanelOpenBool;
    public bool settingsPanelOpenBool;
    public bool creditsPanelOpenBool;
    public bool achievementsPanelOpenBool;
    public bool helpPanelOpenBool;
    public bool changeLogOpenBool;
    public bool resetPanelOpenBool;
    public bool projectDetailPanelOpenBool;

    public Sprite[] planetSpriteArray;
    public Sprite[] resourceSpriteArray;
    public Image[] planetSpaceImage;
    public GameObject[] planetUnlockPriceObject;

    public GameObject resourcePanel;
    public GameObject oreSpecificPanel;
    public GameObject alloySpecificPanel;
    public GameObject itemSpecificPanel;
    public Text resourcePanelOreButtonText;
    public Text resourcePanelAlloyButtonText;
    public Text resourcePanelItemButtonText;
    public Button resourcePanelAlloyButton;
    public Button resourcePanelItemButton;
    public GameObject[] resourceTile;
    public Image[] resourceTileImage;
    public Text[] resourceCountText;
    public Slider resourceSlider;
    /// <summary>
    /// Quantity and cash value of the current manual sale, filled in by ResourceSliderValueChange;
    /// SellResources takes resourceSliderAmount as the units sold and resourceSliderAmountValue as
    /// the cash earned.
    /// </summary>
    public float resourceSliderAmount;
    public float resourceSliderAmountValue;
    public Text resourceSliderAmountText;
    public Text resourceSliderAmountValueText;
    public GameObject resourceSellPanelCoverObject;
    public Color resourceTileUnselectedColor;
    public Text[] resourceValueText;
    public Image[] resourcePanelArrowImage;
    public GameObject[] resourcePanelArrowObject;
    public GameObject resourcePanelAlloyButtonArrow;
    /// <summary>
    /// Set to true by Initialization along with the other default panel choices.
    /// </summary>
    public bool resourceSellSelectedBool;

    public GameObject smeltPanel;
    public GameObject smeltRecipePanel;
    public GameObject[] smeltIngredientBoxObject0;
    public GameObject[] smeltIngredientBoxObject1;
    public GameObject[] smeltIngredientBoxObject2;
    public Image[] smeltIngredientImage0;
    public Image[] smeltIngredientImage1;
    public Image[] smeltIngredientImage2;
    public Text[] smeltIngredientCountText0;
    public Text[] smeltIngredientCountText1;
    public Text[] smeltIngredientCountText2;
    public Image[] smeltProductImage;
    public Slider[] smeltSlider;
    public Text[] smeltSliderTimeText;
    public GameObject[] smeltRecipeItemsPanel;
    public GameObject[] smeltNoRecipePanel;
    public GameObject[] smeltCancelButtonObject;
    public GameObject[] smeltUnlockObject;
    public GameObject[] smeltTileObject;

    public GameObject[] recipeUnlockObject;
    public Button[] recipeTileButton;
    public GameObject[] recipeTileObject;
    public Text[] recipeUnlockText;

    public GameObject[] recipeCraftingUnlockObject;
    public Button[] recipeCraftingTileButton;
    public GameObject[] recipeCraftingTileObject;
    public Text[] recipeCraftingUnlockText;

    public GameObject recipeSmeltScrollRectObject;
    public GameObject recipeCraftScrollRectObject;
    


    public Text[] recipeSmeltResourceCountRequiredText0;
    public Text[] recipeSmeltResourceCountRequiredText1;
    public Text[] recipeSmeltResourceCountRequiredText2;

    public Text[] recipeCraftResourceCountRequiredText0;
    public Text[] recipeCraftResourceCountRequiredText1;
    public Text[] recipeCraftResourceCountRequiredText2;

    public Text[] smelterUnlockPriceText;
    public Text[] smelterUnlockTypeText;
    public Text[] smeltRecipeTimeRequiredText;
    /// <summary>
    /// A System.TimeSpan, so Unity does not serialize it and it never shows in the Inspector.
    /// </summary>
    public System.TimeSpan smeltRecipeTimeRequiredTimeSpan;
    public Text[] craftRecipeTimeRequiredText;
    public Text recipePanelTitleText;
    public Text[] smeltProductCountText;
    public Text topSmeltButtonText;
    public Text topCraftButtonText;
    public Button topCraftButton;

    public GameObject projectsPanel;
    public Sprite[] projectSprite;

    public GameObject BottomBarObject;
    /// <summary>
    /// Initialization indexes these bottom-bar arrays from 0 to 4, so each must hold at least five
    /// entries.
    /// </summary>
    public Button[] bottomBarButton;
    public GameObject[] bottomBarActiveIcon;
    public GameObject[] bottomBarInactiveIcon;
    public Sprite bottomBarActiveButtonSprite;
    public Sprite bottomBarInactiveButtonSprite;
    public Image[] bottomBarButtonImage;
    public GameObject[] bottomBarButtonArrowObject;

    public GameObject statsIconObject;
    public GameObject achievementsIconObject;

    public Color noColor;
    public Color planetLockedColor;
    public Color blueColor;
    public Color brightBlueColor;
    public Color whiteColor;
    public Color[] resourceColor;
    public Color greyInactiveTextColor;
    public Color blackColor;
    public Color whiteWithLittleGray;
    public Color topRightIconsColor;
    public Color darkGreyBackground;
    public Color redColor;
    public Color tealTileColor;


    public GameObject settingsPanel;
    public GameObject devPanel;
    public GameObject creditsPanel;
    public GameObject changeLog;
    public GameObject resetPanel;
    public GameObject helpPanel;
    public Toggle musicMuteToggle;
    public Toggle soundMuteToggle;
    public Toggle notificationsToggle;
    public GameObject settingsRestorePurchaseButtonObject;
    public Text settingsVersionNumberText;

    public GameObject boostPanel;
    public Button[] boostButton;
    public Text[] boostButtonText;
    public GameObject[] boostCostObject;
    public GameObject[] boostFreeBoostTextObject;
    public Text[] boostFreeBoostText;
    public Text boostCashWindfallText;
    public Text planetBoostTimerText;
    public Text productionBoostTimerText;
    public Text adBoostTimerText;
    public GameObject planetBoostTimeTextObject;
    public GameObject productionBoostTimeTextObject;
    public GameObject adBoostTimeTextObject;

   
    public GameObject statsPanel;
    public bool statsPanelOpen;
    public GameObject statsCurrentGalaxyPanel;
    public bool statsCurrentGalaxyPanelOpen;
    public Text statsCurrentGalaxyButtonText;
    public Text galaxyFoundedDateText;
    public Text galaxyTotalValueText;
    public Text allOresValueText;
    public Text allAlloysValueText;
    public Text allItemsValueText;
    public Text allResourcesValueText;
    public Text allPlanetsValuePerSec;
    public Text statsGalaxyAgeText;

    public GameObject statsLegacyPanel;
    public bool statsLegacyPanelOpen;
    public Text statsLegacyButtonText;
    public Text statsGameStartedText;
    public Text statsAllGalaxiesValue;
    public Text statsGalaxiesSold;
    public Text statsPlanetsColonized;
    public Text statsCreditsEarned;
    public Text asteroidsMinedText;
    public Text statsMaxIdleTimeText;
    public Text statsNextChallengeTimeText;
    public Text statsChallengeBadgesText;
    public Text statsChallengeBestTierText;
    public Text statsTimeUntilDailyGiftText;


    public GameObject statsPastGalaxiesPanel;
    public bool statsPastGalaxiesPanelOpen;
    public Text statsPastGalaxiesButtonText;
    public Button statsPastGalaxiesButton;
    public Text[] statsPastGalaxyValueText;
    public Text[] statsPastGalaxyDateText;
    public GameObject[] statsPastGalaxyTile;


    public GameObject exitScreen;

    /// <summary>
    /// Length of one cash count-up animation in seconds; a value of zero or less makes Update jump
    /// straight to the final cash on the first frame.
    /// </summary>
    public float cashAnimDurationSec = 0.3f;
    /// <summary>
    /// Value the counter animates from; CashUpdate copies the current displayedCash here so a new
    /// sale starts from whatever figure is on screen.
    /// </summary>
    public float savedDisplayedCash;
    public float displayedCash;
    public float currentCash;
    /// <summary>
    /// Seconds since the last CashUpdate; Update adds Time.deltaTime while the counter is active.
    /// </summary>
    public float cashAnimTimer;
    /// <summary>
    /// Its active state is the switch for the animation: CashUpdate turns it on, and
    /// CashUpdateShutOffChecker turns it off once the shown figure equals homebase.cash.
    /// </summary>
    public GameObject cashCounter;

    public Button homePlanetButton;

    public GameObject welcomeBackPanel;
    public Text welcomeBackTimeAwayText;
    public Text welcomeBackMaxIdleTimeText;
    public Slider welcomeBackBatterySlider;
    public bool welcomeBackPanelOpenBool;

    public GameObject projectDetailPanel;
    public Text projectDetailName;
    public Text projectDetailDesciption;
    public Image projectDetailImage;
    public GameObject[] projectDetailTileObject;
    public Image[] projectDetailResourceImage;
    public Text[] projectDetailResourceAmountText;
    public Button projectDetailUnlockButton;
    public Image projectDetailUnlockButtonImage;
    public GameObject[] projectDetailResourceTile;
    public Text projectDetailUnlockButtonText;
    public GameObject projectDetailProjectResearchedObject;
    public GameObject projectDetailUnlockButtonObject;

    public Button[] projectButton;
    public Image[] projectImage;
    public Image[] projectBGImage;
    public GameObject[] projectButtonCover;

    public GameObject managerPanel;
    public bool managerPanelOpenBool;
    public GameObject[] managerTile;
    public Text[] managerNameText;
    public GameObject[] managerImageObject;
    public Text[] managerStatText0;
    public Text[] managerStatText1;
    public GameObject[] managerStar0;
    public GameObject[] managerStar1;
    public GameObject[] managerStar2;
    public GameObject[] managerStar3;
    public GameObject[] managerStar4;
    public GameObject[] managerStar5;
    public Text managerSlotsText;
    

    public Text managerAssignedNameText;
    public Text managerAssignedStat0;
    public Text managerAssignedStat1;
    public GameObject[] managerAssignedStar;
    public GameObject managerAssignedTile;
    public Button managerAssignedButton;
    public GameObject noManagerAvailableObject;
    public bool noManagerAvailableBool;

    public GameObject managerPlanetGroupObject;
    public GameObject managerNoFreeManagerSlotsTextObject;
    public GameObject managerPanelSlotsObject;
    public GameObject managerPanelRecruitButtonObject;
    public Text managerPanelTopCardsTitleText;
    public Text managerPanelBottomCardsTitleText;
    public Text managerMenuTitleText;

    public GameObject managerRecruitPanel;
    public bool managerRecruitPanelOpenBool;
    public Text managerRecruitSlotIncreaseText;
    public Button[] managerRecruitHireButton;
    public GameObject managerRecruitManagerLimitReached;
    public GameObject[] managerRecruitFreeTextObject;
    public Text[] managerRecruitFreeText;
    public GameObject[] managerRecruitCostTile;

    public GameObject managerDetailPanel;
    public bool managerDetailPanelOpenBool;
    public Text managerDetailNameText;
    public GameObject[] managerDetailStar;
    public Text managerDetailStatus;
    public Text[] managerDetailBaseStatText;
    public Button managerDetailAssignButton;
    public Text managerDetailAssignButtonText;
    public Button managerDetailPromoteButton;
    public Button managerDiscardButton;
    public GameObject managerDetailAssignButtonObject;
    public GameObject managerDetailPromoteButtonObject;
    public GameObject managerDetailDiscardButtonObject;
    public GameObject managerPromotedTextObject;

    public GameObject managerPlanetObject;
    public Image managerPlanetImage;
    public Text managerPlanetBenefit;
    public Text managerPlanetName;
    public Text managerPlanetClass;
    public GameObject[] managerPlanetStar;

    public int managerInt;

    public GameObject managerSlotsPanel;
    public Text managerSlotsPrice;
    public bool managerSlotPanelOpenBool;
    public GameObject maxSlotsReachedObject;
    public Button managerSlotsIncreaseButton;

    public bool managerPromotePanelOpenBool;
    public Button managerPromotePanelPromoteButton;
    public Text managerPromoteDiscardCountText;
    public Image[] managerCardImage;
    public GameObject managerPromoteStuffTile;
    public Text managerPromoteDiscardRulesText;

    public GameObject managerDiscardPanel;
    public bool managerDiscardPanelOpenBool;

    public GameObject[] managerAssignedSpaceIconObject;

    public GameObject dailyGiftPanel;
    public bool dailyGiftPanelOpenBool;
    public GameObject dailyGiftButtonObject;
    public GameObject[] dailyGiftCover;
    public Button dailyGiftClaimButton;
    public Text dailyGiftClaimButtonText;

    public GameObject prestigeRewardPanel;
    public bool prestigeRewardPanelOpenBool;
    public GameObject[] prestigeRewardTile;
    public Button[] prestigeRewardUpgradeButton;
    public Text[] prestigeRewardUpgradeCostText;
    public Text[] prestigeRewardNameText;
    public Text[] prestigeRewardLevelText;
    public Text[] prestigeRewardBenefitText;
    public Button prestigeRewardSellGalaxyButton;
    public Button prestigeRewardNewRewardButton;
    public Text prestigeRewardNewRewardButtonText;
    public GameObject prestigeRewardNewRoomArrow;

    public GameObject prestigePanel;
    public bool prestigePanelOpenBool;
    public Text prestigePanelGalaxyValueText;
    public Text prestigePanelRewardAmountText;
    public Text prestigePanelPrestigeBonusText;
    public Text prestigePanelBaseRewardText;
    public Button prestigePanelSellGalaxyButton;
    public Button prestigePanelDoubleSellGalaxyButton;
    public GameObject prestigePanelRequireTextObject;
    public GameObject prestigeChallengeCurrentlyActiveTextObject;
    public GameObject prestigeExodusBonusTextObject;
    public GameObject prestigeExodusBonusAmountObject;
    public Text prestigeExodusBonusText;

    public GameObject marketPanel;
    public bool marketPanelOpenBool;
    public GameObject[] marketCurrentResourceTile;
    public Image[] marketCurrentResourceImage;
    public Image[] marketCurrentResourceArrowImage;
    public Text[] marketCurrentResourceBenefitText;
    public Text marketNextChangeTimeText;
    public GameObject marketNextChangeUnknownTextObject;
    public GameObject upperMarketButtonObject;
    public GameObject marketNoChangesTextObject;
    public Sprite simpleArrowSprite;
    public Sprite simpleArrowDoubleSprite;

    public GameObject marketUpcomingMarketGroupObject;
    public GameObject[] marketUpcomingResourceTile;
    public Image[] marketUpcomingResourceImage;
    public Image[] marketUpcomingResourceArrowImage;
    public Text[] marketUpcomingResourceBenefitText;
    public GameObject marketUpcomingNoChangesTextObject;

    public GameObject storePanel;
    public bool storePanelOpenBool;
    public Button starterBundleButton;
    public Button epicBundleButton;
    public Button disableAdsButton;
    public Button managerPackButton;
    public GameObject starterBundlePriceObject;
    public GameObject epicBundlePriceObject;
    public GameObject disableAdsPriceObject;
    public GameObject managerPackPriceObject;
    public GameObject starterBundlePurchasedObject;
    public GameObject epicBundlePurchasedObject;
    public GameObject disableAdsPurchasedObject;
    public GameObject managerPackPurchasedObject;

    public GameObject exodusPackObject;
    public Button exodusBundleButton;
    public GameObject exodusBundlePurchasedObject;
    public GameObject exodusBundlePriceObject;
    

    public bool rateGameOnNextCloseBool;
    public bool starterPackAdActivateOnNextCloseBool;

    public GameObject zoomPanel;

    /// <summary>
    /// WaitForSeconds objects are created once and reused, so the looping coroutine allocates
    /// nothing per wait; only refreshTimer4 is used here.
    /// </summary>
    WaitForSeconds refreshTimer1 = new WaitForSeconds(0.1f);
    WaitForSeconds refreshTimer3 = new WaitForSeconds(0.017f);
    WaitForSeconds refreshTimer4 = new WaitForSeconds(1f);
    /// <summary>
    /// Set to true just before CloseAll when Escape is pressed (which Unity also reports for the
    /// Android back button).
    /// </summary>
    public bool backButtonBool;
    /// <summary>
    /// Public fields; the loop in Initialization declares its own local i, which hides this field
    /// inside that loop.
    /// </summary>
    public int i;
    public int j;
    public int k;






    void Update()
    {
        // Escape raises backButtonBool first, so CloseAll runs with the flag already set.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backButtonBool = true;
            CloseAll();
        }
        // The HUD cash counts from savedDisplayedCash up to homebase.cash over cashAnimDurationSec.
        if (cashCounter.activeSelf)
        {
            cashAnimTimer += Time.deltaTime;
            // Linear count-up from savedDisplayedCash to homebase.cash. Example: saved 100, cash
            // 400, duration 0.3 s, timer 0.15 s gives 100 + 300 × 0.15 / 0.3 = 250. Once the timer
            // reaches the duration it uses homebase.cash directly, so displayedCash ends exactly
            // equal to it, which the equality check in CashUpdateShutOffChecker needs to hide the
            // counter.
            displayedCash = (cashAnimTimer >= cashAnimDurationSec) ? homebase.cash : savedDisplayedCash + (homebase.cash - savedDisplayedCash) * cashAnimTimer / cashAnimDurationSec;
            // While cashCounter is inactive this line does not run, so a change to homebase.cash
            // made without calling CashUpdate will not show on the HUD.
            cashText.text = "$ " + Converter.Instance.GetNumberIntoString(displayedCash, false, false);
        }
    }





    /// <summary>
    /// Sets the startup UI state from saved progress. Each unlock check below sets both the
    /// interactable state and the colour in both branches, so the result depends only on current
    /// progress and not on what the buttons were before.
    /// </summary>
    public void Initialization()
    {

        // ==== Unlock stuff ====       



        if (projects.projectUnlockedBool[0] == true)
        {
            resourcePanelAlloyButton.interactable = true;
            resourcePanelAlloyButtonText.color = whiteColor;
            bottomBarButton[1].interactable = true;
        }
        else
        {
            resourcePanelAlloyButton.interactable = false;
            resourcePanelAlloyButtonText.color = greyInactiveTextColor;
            bottomBarButton[1].interactable = false;
        }

        // Project 2 unlocks both the item tab and the craft button at the top of the recipe panel.
        if (projects.projectUnlockedBool[2] == true)
        {
            resourcePanelItemButton.interactable = true;
            resourcePanelItemButtonText.color = whiteColor;
            topCraftButtonText.color = whiteColor;
            topCraftButton.interactable = true;
        }
        else
        {
            resourcePanelItemButton.interactable = false;
            resourcePanelItemButtonText.color = greyInactiveTextColor;
            topCraftButtonText.color = greyInactiveTextColor;
            topCraftButton.interactable = false;
        }

        // Bottom-bar buttons 2 and 3 each open once their matching task (1 and 3) is complete.
        if (tasks.taskComplete[1] == true)
        {
            bottomBarButton[2].interactable = true;
        }
        else
        {
            bottomBarButton[2].interactable = false;
        }

        if (tasks.taskComplete[3] == true)
        {
            bottomBarButton[3].interactable = true;
        }
        else
        {
            bottomBarButton[3].interactable = false;
        }

        // Bottom-bar button 4 opens if any one of three holds: galaxy value above 2,500,000, task
        // 60 ready, or at least one galaxy already sold, so it stays open after a prestige resets
        // the galaxy value.
        if (homebase.galaxyTotalValue > 2500000 || tasks.taskReady[60] == true || prestige.galaxiesSold > 0)
        {
            bottomBarButton[4].interactable = true;
        }
        else
        {
            bottomBarButton[4].interactable = false;
        }


        // ==== End unlock stuff ====
        orePanelOpenBool = true;
        smeltSpecificPanelOpenBool = true;
        statsCurrentGalaxyPanelOpen = true;
        resourceSellSelectedBool = true;
        // The resource panel starts with resource 0 selected, which SellResources also uses for a
        // manual sale.
        IntSelect.resourceSelectInt = 0;
        // AddListener adds to the existing listeners, so every run of Initialization adds one more
        // ResourceSliderValueChange call per slider move.
        resourceSlider.onValueChanged.AddListener(delegate { ResourceSliderValueChange(); });
        // Setting displayedCash straight to the saved cash shows the real total at once, with no
        // count-up from zero at launch.
        displayedCash = homebase.cash;
        cashText.text = "$ " + Converter.Instance.GetNumberIntoString(displayedCash, false, false);
        // Started by name; the loop has no exit, so each call leaves one more checker running for
        // the life of the object.
        StartCoroutine("CashUpdateShutOffChecker");
        DarkMatterUpdate();
        PrestigeCurrencyUpdate();

        // Setting bottom bar icons after potential changes
        for (int i = 0; i <= 4; i++)
        {
            bottomBarButtonImage[i].sprite = bottomBarInactiveButtonSprite;
            bottomBarActiveIcon[i].SetActive(false);
            bottomBarInactiveIcon[i].SetActive(true);
        }
    }

    public void ActivateBottomPanel()
    {
        BottomBarObject.SetActive(true);
    }

  



    /// <summary>
    /// Two paths: a manual sale uses the slider's amount and value for the selected resource, and
    /// an auto-sale, signalled by homebase.resourceAutoSellBoolTemp, sells the whole stack of
    /// homebase.resourceAutoSellInt at its current actual value.
    /// </summary>
    public void SellResources()
    {
        int selectedResource;
        float cashEarned;
        float amountSold;

        // The auto-sell flag lasts for one call: it is cleared at the end of this method, so a
        // caller must set it again before each auto-sale.
        if (homebase.resourceAutoSellBoolTemp == false)
        {
            selectedResource = IntSelect.resourceSelectInt;
            // The slider's figures are taken again from the stock now, which may have dropped
            // since the last ResourceSliderValueChange.
            ResourceSliderValueChange();
            cashEarned = resourceSliderAmountValue;
            amountSold = resourceSliderAmount;
            sounds.Sound2();
        }
        else
        {
            selectedResource = homebase.resourceAutoSellInt;
            // Whole-stock value. Example: 50 units at an actual value of 3 earn 150 cash and
            // remove all 50 units.
            cashEarned = homebase.resourceCount[selectedResource] * homebase.resourceActualValue[selectedResource];
            amountSold = homebase.resourceCount[selectedResource];
        }

       

        // Cash is credited before the stock is reduced; both come from figures taken in the same
        // call, so amount and payment match.
        homebase.cash += cashEarned;
        homebase.resourceCount[selectedResource] -= amountSold;

        // Clamps float rounding, or an amount larger than the stock, so the count never goes below
        // zero.
        if (homebase.resourceCount[selectedResource] < 0f)
        {
            homebase.resourceCount[selectedResource] = 0f;
        }

        // Starts a new count-up from the figure now on screen to the new homebase.cash.
        CashUpdate();

        // Lifetime totals and totals for the current galaxy are kept side by side, for both units
        // and cash.
        homebase.resourceSoldTotal[selectedResource] += amountSold;
        homebase.resourceSoldThisGalaxy[selectedResource] += amountSold;
        homebase.resourceSoldValueTotal[selectedResource] += cashEarned;
        homebase.resourceSoldValueThisGalaxy[selectedResource] += cashEarned;


        // Resource indices are grouped by range: 0–29 ores, 30–59 alloys, and any index of 60 or
        // more counts as an item. Example: index 35 adds the cash to the alloy totals and to tasks
        // 13 and 46 if they are ready.
        if (selectedResource >= 0 && selectedResource < 30)
        {
            homebase.oresSoldValueTotal += cashEarned;
            homebase.oresSoldValueTotalThisGalaxy += cashEarned;
        }
        else if (selectedResource >= 30 && selectedResource < 60)
        {
            homebase.alloysSoldValueTotal += cashEarned;
            homebase.alloysSoldValueTotalThisGalaxy += cashEarned;

            // Task progress grows only while a task is ready, so cash from sales made before it
            // becomes ready does not count toward it.
            if (tasks.taskReady[13] == true)
            {
                tasks.taskCurrentProgress2[13] += cashEarned;
            }
            if (tasks.taskReady[46] == true)
            {
                tasks.taskCurrentProgress2[46] += cashEarned;
            }
        }
        else
        {
            homebase.itemsSoldValueTotal += cashEarned;
            homebase.itemsSoldValueTotalThisGalaxy += cashEarned;

            if (tasks.taskReady[42] == true)
            {
                tasks.taskCurrentProgress2[42] += cashEarned;
            }
        }


        // Recomputes the slider figures after the stock changed, so the panel shows what is left
        // to sell.
        ResourceSliderValueChange();

        // Clears the one-shot auto-sell flag so the next call is a manual sale unless the flag is
        // set again.
        homebase.resourceAutoSellBoolTemp = false;

        // New cash may make more planet upgrades affordable, so their buttons are rechecked only
        // while that panel is visible.
        if (planetPanelOpenBool == true)
        {
            PlanetUpgradeButtonLockUnlock(); // So we can update the upgrade button activations to be more efficient with our money
        }        
    }


    /// <summary>
    /// Once a second, hides the cash counter when the shown figure has reached the real total,
    /// which stops Update from rewriting cashText every frame. The counter can stay visible for up
    /// to a second after the animation ends. Like any coroutine, it stops if this object is
    /// destroyed or its GameObject is deactivated.
    /// </summary>
    public IEnumerator CashUpdateShutOffChecker()
    {
        while (true)
        {
            // Exact float equality works here because Update assigns homebase.cash directly once
            // the animation time has passed.
            if (homebase.cash == displayedCash)
            {
                cashCounter.SetActive(false);
            }

            yield return refreshTimer4;

        }
    }



    /// <summary>
    /// Must be called after any change to homebase.cash for the HUD to show it. Calling it during a
    /// running count-up restarts from the figure on screen. Example: shown 250, new total 600 means
    /// saved becomes 250 and the counter runs 250 → 600 over a fresh cashAnimDurationSec.
    /// </summary>
    public void CashUpdate()
    {
        savedDisplayedCash = displayedCash;
        cashAnimTimer = 0f;
        cashCounter.SetActive(true);
    }


    /// <summary>
    /// Format "f0" rounds to a whole number, for example 12.6 shows as "13"; it must be called
    /// again after each dark matter change, since nothing here refreshes it on its own.
    /// </summary>
    public void DarkMatterUpdate()
    {
        darkMatterText.text = homebase.darkMatter.ToString("f0");
    }

    /// <summary>
    /// Same rounding as DarkMatterUpdate, applied to homebase.prestigeCurrency; it is set once in
    /// Initialization and after that only when called.
    /// </summary>
    public void PrestigeCurrencyUpdate()
    {
        prestigeCurrencyText.text = homebase.prestigeCurrency.ToString("f0");
    }
}
