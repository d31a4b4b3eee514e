using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boosts: time warp (slot 0), cash windfall (slot 1), planet boost (slot 2), production boost
/// (slot 3) and ad boost (slot 4). Slots 0–3 are paid with a free use or their dark matter cost; the
/// ad boost is paid by watching an ad. The per-planet boost*Bonus arrays multiply into every planet
/// rate, so they hold 1 while no boost runs.
/// </summary>
public class Boosts : MonoBehaviour
{
    public Homebase homebase;
    public Planets planets;
    public Smelting smelting;
    public Crafting crafting;
    public Projects projects;
    public SaveLoad saveLoad;
    public UIManager uimanager;
    public Ads ads;
    public Sounds sounds;

    public int[] boostCost;
    public int[] freeBoostsRemaining;
    public int[] boostsUsed;
    public int boostsUsedTotal;
    public float cashWindfallAmount;
    public bool timeWarpActiveBool;

    public float[] boostMiningSpeedBonus;
    public float[] boostShipSpeedBonus;
    public float[] boostCargoBonus;

    public bool planetBoostActive;
    public bool planetBoostSelectActive;
    public int planetBoostedInt;
    public DateTime planetBoostStartDate;
    public TimeSpan planetBoostTimeLeft;
    public TimeSpan planetBoostSecUsed;
    public float planetBoostSecRemainingBeforeClosed;
    public bool planetBoostPartialCalcRequired;

    public bool productionBoostActive;
    public DateTime productionBoostStartDate;
    public TimeSpan productionBoostTimeLeft;

    public bool adBoostActive;
    public DateTime adBoostStartDate;
    public TimeSpan adBoostTimeLeft;
    public GameObject adBoostTopRightButtonObject;
    public GameObject adBoostAlwaysActiveTextObject;
    public GameObject tapjoyNoInternetPanel;

    // The planet and production boosts run 300 s and the ad boost 3600 s, as the boost panel's
    // timers count them down. A time warp credits one hour of idle time.
    public const float planetBoostSeconds = 300;
    public const float productionBoostSeconds = 300;
    public const float adBoostSeconds = 3600;
    const float timeWarpSeconds = 3600;

    public WaitForSeconds timer = new WaitForSeconds(1f);

    // The bonus arrays are set to 1 by BoostsInitialization, which the start runs before any rate.
    void Awake()
    {
        // Dark matter prices. The daily gift gives a free planet boost on day 2 (between 10 and
        // 20 dark matter) and a free time warp on day 6 (between 30 and 50).
        boostCost[0] = 40;
        boostCost[1] = 20;
        boostCost[2] = 15;
        boostCost[3] = 20;
    }

    /// <summary>
    /// After a load: the saved multipliers go back to 1 and only a planet boost still running gets
    /// its own back, so the idle credit counts a boost that ran out while closed only through
    /// Homebase's partial calc. Boosts still running resume their timers and ones that ran out end.
    /// Must run before the planets are calculated and the time away is credited.
    /// </summary>
    public void BoostsInitialization()
    {
        StopCoroutine("PlanetBoostFunction");
        StopCoroutine("ProductionBoostFunction");
        StopCoroutine("AdBoostFunction");
        for (int i = 0; i < boostMiningSpeedBonus.Length; i++)
        {
            boostMiningSpeedBonus[i] = 1;
            boostShipSpeedBonus[i] = 1;
            boostCargoBonus[i] = 1;
        }
        planetBoostSelectActive = false;
        if (planetBoostActive)
        {
            if (DateTime.Now < planetBoostStartDate.AddSeconds(planetBoostSeconds))
            {
                PlanetBoostBonuses(8, 4, 4);
                uimanager.planetBoostTimeTextObject.SetActive(true);
                StartPlanetBoostFunction();
            }
            else if (saveLoad.oldDate >= planetBoostStartDate.AddSeconds(planetBoostSeconds))
            {
                // It ran out before the save: nothing is left to credit.
                planetBoostActive = false;
            }
        }
        if (productionBoostActive)
        {
            if (DateTime.Now < productionBoostStartDate.AddSeconds(productionBoostSeconds))
            {
                StartCoroutine("ProductionBoostFunction");
            }
            else
            {
                productionBoostActive = false;
            }
        }
        // With ads disabled the ad boost stays on for good.
        if (adBoostActive && !homebase.disableAdsUnlockedBool)
        {
            if (DateTime.Now < adBoostStartDate.AddSeconds(adBoostSeconds))
            {
                StartCoroutine("AdBoostFunction");
            }
            else
            {
                adBoostActive = false;
            }
        }
        adBoostTopRightButtonObject.SetActive(adBoostActive);
    }

    /// <summary>
    /// A free use is taken first, otherwise the slot's dark matter cost. Returns false, taking
    /// nothing, when there is neither.
    /// </summary>
    bool BoostPay(int b)
    {
        if (freeBoostsRemaining[b] > 0)
        {
            freeBoostsRemaining[b]--;
        }
        else if (homebase.darkMatter >= boostCost[b])
        {
            homebase.darkMatter -= boostCost[b];
            uimanager.DarkMatterUpdate();
        }
        else
        {
            return false;
        }
        boostsUsed[b]++;
        return true;
    }

    bool BoostAffordable(int b)
    {
        return freeBoostsRemaining[b] > 0 || homebase.darkMatter >= boostCost[b];
    }

    /// <summary>
    /// Boost button 0: credits timeWarpSeconds of idle time at once, through the same idle
    /// calculation as the time away (planets ship home, smelters and crafters run).
    /// </summary>
    public void TimeWarpBoost()
    {
        sounds.Sound0();
        if (!BoostPay(0))
        {
            return;
        }
        float secondsAway = saveLoad.secondsSinceClose;
        timeWarpActiveBool = true;
        saveLoad.CreditIdleSeconds(timeWarpSeconds);
        timeWarpActiveBool = false;
        saveLoad.secondsSinceClose = secondsAway;
        BoostPanelRefresh();
    }

    /// <summary>
    /// Boost button 1: pays the cashWindfallAmount that the boost panel shows.
    /// </summary>
    public void CashWindfallBoost()
    {
        sounds.Sound0();
        if (!BoostPay(1))
        {
            return;
        }
        homebase.cash += cashWindfallAmount;
        uimanager.CashUpdate();
        BoostPanelRefresh();
    }

    /// <summary>
    /// Boost button 2: closes the panel so that the next planet tap boosts that planet
    /// (PlanetsBoostStart). A second tap while choosing gives the choice up.
    /// </summary>
    public void PlanetBoostSelect()
    {
        sounds.Sound0();
        if (planetBoostActive)
        {
            return;
        }
        if (planetBoostSelectActive)
        {
            planetBoostSelectActive = false;
            return;
        }
        if (!BoostAffordable(2))
        {
            return;
        }
        planetBoostSelectActive = true;
        uimanager.BoostPanelClose();
    }

    /// <summary>
    /// The planet tap in choosing mode: the selected planet mines 8 times, flies 4 times and
    /// carries 4 times as much for planetBoostSeconds. A locked planet is not boosted and the
    /// choice stays open.
    /// </summary>
    public void PlanetsBoostStart()
    {
        if (!planets.planetUnlocked[IntSelect.planetSelectInt])
        {
            return;
        }
        planetBoostSelectActive = false;
        if (planetBoostActive || !BoostPay(2))
        {
            return;
        }
        sounds.Sound2();
        planetBoostActive = true;
        planetBoostedInt = IntSelect.planetSelectInt;
        planetBoostStartDate = DateTime.Now;
        PlanetBoostBonuses(8, 4, 4);
        planets.AllPlanetCalcs();
        // The trip in flight keeps what it has flown and finishes at the new speed.
        planets.RecalculateSpecificRouteTimer();
        uimanager.planetBoostTimeTextObject.SetActive(true);
        StartPlanetBoostFunction();
    }

    // The boosted planet's multipliers: 8, 4 and 4 while the boost runs, 1 once it ends.
    void PlanetBoostBonuses(float mine, float ship, float cargo)
    {
        boostMiningSpeedBonus[planetBoostedInt] = mine;
        boostShipSpeedBonus[planetBoostedInt] = ship;
        boostCargoBonus[planetBoostedInt] = cargo;
    }

    public void StartPlanetBoostFunction()
    {
        StopCoroutine("PlanetBoostFunction");
        StartCoroutine("PlanetBoostFunction");
    }

    /// <summary>
    /// Counts the planet boost down and ends it when its time is over: the planet's multipliers go
    /// back to 1 and its trip finishes at the normal speed.
    /// </summary>
    public IEnumerator PlanetBoostFunction()
    {
        while (true)
        {
            planetBoostTimeLeft = planetBoostStartDate.AddSeconds(planetBoostSeconds) - DateTime.Now;
            if (planetBoostTimeLeft.TotalSeconds <= 0)
            {
                break;
            }
            yield return timer;
        }
        planetBoostActive = false;
        PlanetBoostBonuses(1, 1, 1);
        int selected = IntSelect.planetSelectInt;
        IntSelect.planetSelectInt = planetBoostedInt;
        planets.AllPlanetCalcs();
        // A planet locked again by a galaxy sale has no trip to slow down.
        if (planets.planetUnlocked[planetBoostedInt])
        {
            planets.RecalculateSpecificRouteTimer();
        }
        IntSelect.planetSelectInt = selected;
        uimanager.planetBoostTimeTextObject.SetActive(false);
        BoostPanelRefresh();
    }

    /// <summary>
    /// Called by Homebase.ResourceBalanceCalc after the idle credit: the planet boost needs its
    /// extra share credited when it was running at the last save and ran out while closed. A time
    /// warp is not time closed, so it never asks for it.
    /// </summary>
    public void PlanetBoostPartialCalcCheck()
    {
        DateTime end = planetBoostStartDate.AddSeconds(planetBoostSeconds);
        planetBoostPartialCalcRequired = planetBoostActive && !timeWarpActiveBool && saveLoad.oldDate < end && DateTime.Now >= end;
    }

    /// <summary>
    /// Boost button 3 (needs project 0): smelters and crafters work 10 times as fast for
    /// productionBoostSeconds; smelts in progress finish at the new speed.
    /// </summary>
    public void ProductionBoostStart()
    {
        sounds.Sound0();
        if (productionBoostActive || !projects.projectUnlockedBool[0] || !BoostPay(3))
        {
            return;
        }
        productionBoostActive = true;
        productionBoostStartDate = DateTime.Now;
        smelting.SmeltersChangeSpeed();
        crafting.SmeltersChangeSpeed();
        StopCoroutine("ProductionBoostFunction");
        StartCoroutine("ProductionBoostFunction");
        BoostPanelRefresh();
    }

    public IEnumerator ProductionBoostFunction()
    {
        while (true)
        {
            productionBoostTimeLeft = productionBoostStartDate.AddSeconds(productionBoostSeconds) - DateTime.Now;
            if (productionBoostTimeLeft.TotalSeconds <= 0)
            {
                break;
            }
            yield return timer;
        }
        productionBoostActive = false;
        smelting.SmeltersChangeSpeed();
        crafting.SmeltersChangeSpeed();
        uimanager.productionBoostTimeTextObject.SetActive(false);
        BoostPanelRefresh();
    }

    /// <summary>
    /// Boost button 4: shows an ad; Ads calls AdBoostContinue once it has been watched. Not while
    /// the ad boost runs, nor with ads disabled (then it is always on).
    /// </summary>
    public void AdBoostStart()
    {
        sounds.Sound0();
        if (adBoostActive || homebase.disableAdsUnlockedBool)
        {
            return;
        }
        ads.adStartedFromBoost = true;
        ads.ShowRewardedAd();
    }

    /// <summary>
    /// After the ad: every planet mines 1.2 times as fast (Planets.MineTotalBonusCalc) for
    /// adBoostSeconds.
    /// </summary>
    public void AdBoostContinue()
    {
        adBoostActive = true;
        adBoostStartDate = DateTime.Now;
        boostsUsed[4]++;
        planets.AllPlanetCalcs();
        adBoostTopRightButtonObject.SetActive(true);
        StopCoroutine("AdBoostFunction");
        StartCoroutine("AdBoostFunction");
        BoostPanelRefresh();
    }

    public IEnumerator AdBoostFunction()
    {
        while (true)
        {
            adBoostTimeLeft = adBoostStartDate.AddSeconds(adBoostSeconds) - DateTime.Now;
            if (adBoostTimeLeft.TotalSeconds <= 0)
            {
                break;
            }
            yield return timer;
        }
        adBoostActive = false;
        planets.AllPlanetCalcs();
        adBoostTopRightButtonObject.SetActive(false);
        uimanager.adBoostTimeTextObject.SetActive(false);
        BoostPanelRefresh();
    }

    /// <summary>
    /// Ads were disabled while the ad boost ran: it stops counting down and stays on.
    /// </summary>
    public void AdBoostFunctionStop()
    {
        StopCoroutine("AdBoostFunction");
        uimanager.adBoostTimeTextObject.SetActive(false);
    }

    public void BoostsUsedTotalCalc()
    {
        boostsUsedTotal = 0;
        for (int i = 0; i < boostsUsed.Length; i++)
        {
            boostsUsedTotal += boostsUsed[i];
        }
    }

    public void TapjoyNoInternetPanelClose()
    {
        sounds.Sound1();
        tapjoyNoInternetPanel.SetActive(false);
    }

    /// <summary>
    /// Redraws an open boost panel after a boost was used or ended, as BoostPanelOpen draws it.
    /// </summary>
    void BoostPanelRefresh()
    {
        uimanager.StopCoroutine("BoostPanelPlanetBoostUpdate");
        uimanager.StopCoroutine("BoostPanelProductionBoostUpdate");
        uimanager.StopCoroutine("BoostPanelAdBoostUpdate");
        if (!uimanager.boostPanelOpenBool)
        {
            return;
        }
        uimanager.BoostPanelUpdate();
        if (planetBoostActive)
        {
            uimanager.StartCoroutine("BoostPanelPlanetBoostUpdate");
        }
        if (!projects.projectUnlockedBool[0])
        {
            uimanager.boostButton[3].interactable = false;
        }
        else if (productionBoostActive)
        {
            uimanager.StartCoroutine("BoostPanelProductionBoostUpdate");
        }
        if (adBoostActive && !homebase.disableAdsUnlockedBool)
        {
            uimanager.StartCoroutine("BoostPanelAdBoostUpdate");
        }
        else
        {
            uimanager.boostButton[4].interactable = !homebase.disableAdsUnlockedBool;
        }
    }
}
