using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CompleteProject;

/// <summary>
/// Starts the game: loads the save (or begins a new game with the GDPR panel), runs every
/// initialisation, credits the time away and opens the welcome-back panel. The save holds every
/// public number, flag, text and date of the saved components (their arrays too), except panel
/// states, as JSON in save.json under Application.persistentDataPath. It is written on pause and
/// quit and where the game calls Save(); on resume the time away is credited again.
/// </summary>
public class SaveLoad : MonoBehaviour
{
    public Homebase homebase;
    public Planets planets;
    public Smelting smelting;
    public Crafting crafting;
    public Projects projects;
    public Managers managers;
    public Colonize colonize;
    public Prestige prestige;
    public Tasks tasks;
    public Market market;
    public Achievements achievements;
    public Challenge challenge;
    public DailyGift dailyGift;
    public Asteroid asteroid;
    public Boosts boosts;
    public Rovers rovers;
    public Beacon beacon;
    public Shipments shipments;
    public Spaceships spaceships;
    public Dialogue dialogue;
    public Codes codes;
    public Ads ads;
    public Music music;
    public Sounds sounds;
    public Notifications notifications;
    public UIManager uimanager;

    public GameObject loadingScreen;
    public bool googlePlayLoggingInBool;
    public GameObject cloudSaveOnStartPanel;

    public DateTime oldDate;
    public float secondsSinceClose;
    public float idleReducerFraction;
    public float[] idleNumberOfPlanetShipments;
    public float[] idleProgressRemainder;

    public byte[] byteData;
    public byte[] byteDataToLoad;
    public bool cloudSaveInProgressBool;
    public bool cloudLoadInProgressBool;
    public bool cloudSaveOnStartPanelOpenBool;

    /// <summary>
    /// What a new galaxy starts again from; every other saved value lasts across galaxies.
    /// </summary>
    static readonly string[] galaxyFields = {
        "Homebase.cash", "Homebase.resourceCount", "Homebase.resourceDiscovered", "Homebase.resourceGatheredThisGalaxy",
        "Homebase.resourceSoldThisGalaxy", "Homebase.resourceSoldValueThisGalaxy", "Homebase.oresSoldValueTotalThisGalaxy",
        "Homebase.alloysSoldValueTotalThisGalaxy", "Homebase.itemsSoldValueTotalThisGalaxy",
        "Homebase.projectsUnlockedValueTotalThisGalaxy", "Homebase.colonizationValueTotalThisGalaxy",
        "Planets.planetUnlocked", "Planets.miningSpeedLevel", "Planets.speedLevel", "Planets.cargoLevel",
        "Planets.planetResourceCount", "Planets.resourceCountOnShip", "Planets.resourcesPickedUpBool", "Planets.tripStartDate",
        "Planets.tripEndDate", "Planets.cashSpentOnPlanetUpgrades", "Planets.planetSpeedPastMax", "Planets.managerAssignedBool",
        "Planets.managerAssignedInt",
        "Smelting.smeltersUnlocked", "Smelting.smelterOn", "Smelting.recipeSelectedBool", "Smelting.recipeNumber",
        "Smelting.recipeUnlocked", "Smelting.smelterStartDate", "Smelting.smelterEndDate", "Smelting.overdriveBool",
        "Crafting.smeltersUnlocked", "Crafting.smelterOn", "Crafting.recipeSelectedBool", "Crafting.recipeNumber",
        "Crafting.recipeUnlocked", "Crafting.smelterStartDate", "Crafting.smelterEndDate",
        "Projects.projectUnlockedBool", "Projects.projectAvailableBool", "Projects.highestProjectUnlocked",
        "Colonize.planetColonyLevel", "Colonize.planetColonyLevelAvailable", "Colonize.mineBonusCount", "Colonize.speedBonusCount",
        "Colonize.cargoBonusCount", "Colonize.requestReady", "Colonize.rewardReady", "Colonize.colonizeUpgradeThisGalaxyCount",
        "Colonize.colonizeAvailableRequests",
        "Managers.managerPlanetInt", "Managers.managerActiveBool", "Managers.managersCurrentlyAssigned",
        "Market.marketChangesInt", "Market.marketCurrentEventStartTime", "Market.marketResourceChangeBool", "Market.marketResourceInt",
        "Market.marketResourceBonusAmount", "Market.marketResourceDemandInt" };

    static readonly JsonSerializerOptions json = new JsonSerializerOptions { NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };
    byte[] newGalaxy;

    string SavePath => Path.Combine(Application.persistentDataPath, "save.json");

    MonoBehaviour[] Saved => new MonoBehaviour[] { homebase, planets, smelting, crafting, projects, managers, colonize, prestige, tasks, market,
        achievements, challenge, dailyGift, asteroid, boosts, rovers, beacon, shipments, dialogue, codes, ads, music, sounds, notifications };

    // Runs before every Start: Homebase.Start and Challenge.Start read the loaded values, and
    // Projects.Start reads what PrestigeInitialization sets.
    void Awake()
    {
        newGalaxy = JsonSerializer.SerializeToUtf8Bytes(Capture(), json);
        oldDate = DateTime.Now;
        bool saved = File.Exists(SavePath);
        if (saved)
        {
            Load();
        }
        else
        {
            homebase.galaxyFoundedDate[0] = oldDate;
        }
        Initialize();
        planets.StartPlanetMineFunction();
        planets.PlanetSpeedFunctionStart();
        CreditTimeAway();
        homebase.ResourceAutoSellFunctionStart();
        Application.targetFrameRate = homebase.batterySaverBool ? 30 : 60;
        music.GameStartCheckIfMuted();
        sounds.GameStartCheckIfMuted();
        notifications.GameStartCheckNotificationsEnabled();
        notifications.InitializeUTNotifications();
        loadingScreen.SetActive(true);
        googlePlayLoggingInBool = true;
        achievements.InitiateGooglePlayServices();
        if (!homebase.gdprAcceptedBool)
        {
            homebase.GDPRPanelOpen();
        }
        else
        {
            dialogue.DialogueInitialization();
        }
        if (!saved && Social.localUser.authenticated)
        {
            cloudSaveOnStartPanel.SetActive(true);
            cloudSaveOnStartPanelOpenBool = true;
        }
    }

    void Initialize()
    {
        homebase.HomebaseInitialization();
        prestige.PrestigeInitialization();
        managers.ManagersInitialization();
        colonize.ColonizeInitialization();
        boosts.BoostsInitialization();
        planets.PlanetsInitialization();
        // PlanetsInitialization sets the yields again, so the projects' first-priority bonuses go back on.
        if (projects.projectUnlockedBool[58])
        {
            projects.ActivateTargetOreBonuses();
        }
        if (projects.projectUnlockedBool[65])
        {
            projects.ActivateAdvancedTargetOreBonuses();
        }
        planets.AllPlanetCalcs();
        smelting.SmeltingInitialization();
        crafting.SmeltingInitialization();
        tasks.TasksInitialization();
        market.MarketInitialization();
        achievements.AchievementInitialization();
        uimanager.achievementStarsFill();
        uimanager.Initialization();
        homebase.PurchasesInitialization();
        if (projects.projectUnlockedBool[49])
        {
            beacon.BeaconInitialization();
        }
        rovers.RoversAvailableCheck();

        // The space map shows the planets as the telescopes and unlocks of this galaxy left them.
        int[] telescopeProjects = { 1, 4, 9, 10, 11, 26, 27, 28, 29, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46 };
        for (int k = 0; k < telescopeProjects.Length; k++)
        {
            if (projects.projectUnlockedBool[telescopeProjects[k]])
            {
                typeof(Projects).GetMethod("Telescope" + (k + 1) + "Unlock").Invoke(projects, null);
            }
        }
        for (int i = 0; i <= planets.bestPlanetUnlockedEver; i++)
        {
            uimanager.planetSpaceImage[i].color = planets.planetUnlocked[i] ? uimanager.noColor : uimanager.planetLockedColor;
            uimanager.planetUnlockPriceObject[i].SetActive(!planets.planetUnlocked[i]);
            spaceships.shipSliderObject[i].SetActive(planets.planetUnlocked[i]);
        }
    }

    // The idle credit for the time since oldDate, capped by the max idle time.
    void CreditTimeAway()
    {
        CreditIdleSeconds(Mathf.Min((float)(DateTime.Now - oldDate).TotalSeconds, homebase.maxIdleTime));
    }

    /// <summary>
    /// Credits what the planets, ships, smelters and crafters do in the given seconds, then opens
    /// the welcome-back panel (which stays shut during a time warp).
    /// </summary>
    public void CreditIdleSeconds(float seconds)
    {
        secondsSinceClose = seconds;
        idleReducerFraction = 1;
        for (int i = 0; i < idleNumberOfPlanetShipments.Length; i++)
        {
            // Time left once the trip in flight had landed; each full trip after it is one more shipment.
            float after = secondsSinceClose - (float)planets.timespanToCompleteTripCurrent[i].TotalSeconds;
            float trip = planets.secondsToCompleteTripTotal[i];
            idleNumberOfPlanetShipments[i] = (after >= 0 && trip > 0) ? 1 + Mathf.Floor(after / trip) : 0;
            idleProgressRemainder[i] = (after >= 0 && trip > 0) ? 1 - (after % trip) / trip : 0;
        }
        // ResourceBalanceCalc starts the timers of the unlocked smelters and crafters again.
        if (projects.projectUnlockedBool[0])
        {
            smelting.StopSmeltFunctionTimer();
        }
        if (projects.projectUnlockedBool[2])
        {
            crafting.StopSmeltFunctionTimer();
        }
        planets.StartTrips();
        homebase.ResourceBalanceCalc();
        uimanager.WelcomeBackFunction();
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            Save();
            notifications.NewPushNotificationScheduled();
        }
        else
        {
            notifications.CancelNotifications();
            CreditTimeAway();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

    public void Save()
    {
        oldDate = DateTime.Now;
        Dictionary<string, object> state = Capture();
        state["SaveLoad.oldDate"] = oldDate;
        byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(state, json);
        File.WriteAllBytes(SavePath, bytes);
        if (cloudSaveInProgressBool)
        {
            byteData = bytes;
        }
    }

    public void Load()
    {
        byte[] bytes = cloudLoadInProgressBool ? byteDataToLoad : File.ReadAllBytes(SavePath);
        // An empty cloud slot leaves nothing to load.
        if (bytes == null || bytes.Length == 0)
        {
            return;
        }
        Apply(bytes, null);
    }

    /// <summary>
    /// Prestige.SellGalaxy has paid the credits: this galaxy starts again and everything else is kept.
    /// </summary>
    public void SellGalaxy()
    {
        // The market ends with the galaxy (MarketInitialization starts it again from six planets):
        // its arrows and button go, and its prices go back to base once its fields are reset.
        market.MarketChangeCheckerStop();
        market.ResourceValuesBackToNormal();
        uimanager.upperMarketButtonObject.SetActive(false);
        Apply(newGalaxy, galaxyFields);
        homebase.CalculateResourceActualValueAllActiveEver();
        // The initialisations start these checkers again.
        planets.StopCoroutine("ResourceRealShippingPlanetCalc");
        tasks.StopCoroutine("CheckTasksProgressFunction");
        achievements.StopCoroutine("AchievementChecker");
        uimanager.StopCoroutine("CashUpdateShutOffChecker");
        Initialize();
        planets.StartTrips();
        uimanager.CashUpdate();
    }

    /// <summary>
    /// The reset panel's confirm: the save is deleted and the game starts again as a new game.
    /// </summary>
    public void ResetGame()
    {
        File.Delete(SavePath);
        SceneManager.LoadScene(0);
    }

    public void CloudLoadInfo()
    {
        // Nothing is read while the cloud slot is still empty.
        if (byteDataToLoad == null || byteDataToLoad.Length == 0)
        {
            return;
        }
        using (JsonDocument save = JsonDocument.Parse(byteDataToLoad))
        {
            JsonElement state = save.RootElement;
            achievements.cloudCash = state.GetProperty("Homebase.cash").GetSingle();
            achievements.cloudCredits = state.GetProperty("Prestige.prestigePointsEarned").GetInt32();
            achievements.cloudGalaxiesSold = state.GetProperty("Prestige.galaxiesSold").GetInt32();
            achievements.cloudOresSoldValueTotal = state.GetProperty("Homebase.oresSoldValueTotal").GetSingle();
            achievements.cloudAlloysSoldValueTotal = state.GetProperty("Homebase.alloysSoldValueTotal").GetSingle();
            achievements.cloudItemsSoldValueTotal = state.GetProperty("Homebase.itemsSoldValueTotal").GetSingle();
            achievements.cloudSaveTimestamp = state.GetProperty("SaveLoad.oldDate").GetDateTime();
        }
    }

    public void CloudSaveOnStartPanelClose()
    {
        cloudSaveOnStartPanel.SetActive(false);
        cloudSaveOnStartPanelOpenBool = false;
    }

    // The saved fields: public numbers, flags, texts and dates and their arrays, but no panel state
    // and none of the flags that the game works out again while it runs (the daily gift's check
    // shows its button only when it finds the gift newly ready).
    static IEnumerable<FieldInfo> SavedFields(MonoBehaviour part)
    {
        return part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f =>
        {
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            return (type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(TimeSpan))
                && !f.Name.Contains("Open") && !f.Name.Contains("Animating") && !f.Name.Contains("Initiated")
                && f.Name != "dailyGiftReadyBool";
        });
    }

    Dictionary<string, object> Capture()
    {
        var state = new Dictionary<string, object>();
        foreach (MonoBehaviour part in Saved)
        {
            foreach (FieldInfo field in SavedFields(part))
            {
                object value = field.GetValue(part);
                // JSON has no 2-D arrays, so they are kept as arrays of rows.
                if (value is Array grid && grid.Rank == 2)
                {
                    Array rows = Array.CreateInstance(grid.GetType().GetElementType().MakeArrayType(), grid.GetLength(0));
                    for (int i = 0; i < grid.GetLength(0); i++)
                    {
                        Array row = Array.CreateInstance(grid.GetType().GetElementType(), grid.GetLength(1));
                        for (int j = 0; j < grid.GetLength(1); j++)
                        {
                            row.SetValue(grid.GetValue(i, j), j);
                        }
                        rows.SetValue(row, i);
                    }
                    value = rows;
                }
                state[part.GetType().Name + "." + field.Name] = value;
            }
        }
        return state;
    }

    // Puts the saved values (only those named in fields, when given) into the components. Arrays
    // keep the scene's lengths.
    void Apply(byte[] bytes, string[] fields)
    {
        using (JsonDocument save = JsonDocument.Parse(bytes))
        {
            foreach (MonoBehaviour part in Saved)
            {
                foreach (FieldInfo field in SavedFields(part))
                {
                    string key = part.GetType().Name + "." + field.Name;
                    if ((fields != null && !fields.Contains(key)) || !save.RootElement.TryGetProperty(key, out JsonElement value))
                    {
                        continue;
                    }
                    Array current = field.GetValue(part) as Array;
                    if (current == null)
                    {
                        field.SetValue(part, value.Deserialize(field.FieldType, json));
                    }
                    else if (current.Rank == 1)
                    {
                        Array saved = (Array)value.Deserialize(field.FieldType, json);
                        Array.Copy(saved, current, Math.Min(saved.Length, current.Length));
                    }
                    else
                    {
                        Array rows = (Array)value.Deserialize(field.FieldType.GetElementType().MakeArrayType().MakeArrayType(), json);
                        for (int i = 0; i < Math.Min(rows.Length, current.GetLength(0)); i++)
                        {
                            Array row = (Array)rows.GetValue(i);
                            for (int j = 0; j < Math.Min(row.Length, current.GetLength(1)); j++)
                            {
                                current.SetValue(row.GetValue(j), i, j);
                            }
                        }
                    }
                }
            }
            if (save.RootElement.TryGetProperty("SaveLoad.oldDate", out JsonElement date))
            {
                oldDate = date.GetDateTime();
            }
        }
    }
}
