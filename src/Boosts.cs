using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boosts: time warp, cash windfall, planet boost (slot 2), production boost (slot 3) and
/// ad boost (slot 4). The per-planet boost*Bonus arrays multiply into every planet rate, so they
/// hold 1 while no boost runs.
/// </summary>
public class Boosts : MonoBehaviour
{
    public int[] boostCost;
    public int[] freeBoostsRemaining;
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

    void Awake()
    {
        for (int i = 0; i < boostMiningSpeedBonus.Length; i++)
        {
            boostMiningSpeedBonus[i] = 1;
            boostShipSpeedBonus[i] = 1;
            boostCargoBonus[i] = 1;
        }
    }

    public void PlanetsBoostStart() { }
    public void StartPlanetBoostFunction() { }
    public void PlanetBoostPartialCalcCheck() { }
    public void AdBoostContinue() { }
    public void AdBoostFunctionStop() { }
    public void BoostsUsedTotalCalc() { }
}
