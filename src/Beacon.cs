using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The beacon (project 49) spends tokens on bonuses for clusters of planets. The per-planet
/// planet*Bonus arrays multiply into every planet rate, so they hold 1 until a bonus is bought.
/// The clusters are the planet groups the telescopes reveal: cluster 0 is the four starting
/// planets 0-3, and cluster k (1-19) is planets 3k+1 to 3k+3 that Telescope k reveals (Telescope
/// 19 reveals only 58 and 59). The bought levels per cluster are the saved state; the bonuses
/// are rebuilt from them.
/// </summary>
public class Beacon : MonoBehaviour
{
    public UIManager uiManager;
    public Planets planets;
    public Tasks tasks;
    public Sounds sounds;

    public int tokens;
    public bool beaconUnlockedOnceBool;
    public bool beaconPanelOpenBool;
    public GameObject helpArrow;

    public float[] planetMineBonus;
    public float[] planetSpeedBonus;
    public float[] planetCargoBonus;

    // Levels bought per cluster. Each level adds bonusPerLevel to the multiplier, and the next
    // level costs its number in tokens (1, 2, 3 ...).
    public int[] clusterMineLevel = new int[20];
    public int[] clusterSpeedLevel = new int[20];
    public int[] clusterCargoLevel = new int[20];
    const float bonusPerLevel = 0.1f;

    // The beacon by the mothership: tapping it opens the panel.
    public GameObject beaconObject;
    public GameObject beaconPanel;
    public int clusterSelectInt;
    public Text tokensText;
    public Text clusterText;
    public Text mineBonusText;
    public Text speedBonusText;
    public Text cargoBonusText;
    public Text mineCostText;
    public Text speedCostText;
    public Text cargoCostText;
    public GameObject tokenEarnedObject;

    void Awake()
    {
        for (int i = 0; i < planetMineBonus.Length; i++)
        {
            planetMineBonus[i] = 1;
            planetSpeedBonus[i] = 1;
            planetCargoBonus[i] = 1;
        }
    }

    /// <summary>
    /// Runs when project 49 is unlocked and at start-up when it is: shows the beacon and sets
    /// every planet's bonuses from the levels bought for its cluster.
    /// </summary>
    public void BeaconInitialization()
    {
        beaconObject.SetActive(true);
        BonusCalc();
    }

    void BonusCalc()
    {
        for (int i = 0; i < planetMineBonus.Length; i++)
        {
            planetMineBonus[i] = 1 + clusterMineLevel[PlanetCluster(i)] * bonusPerLevel;
            planetSpeedBonus[i] = 1 + clusterSpeedLevel[PlanetCluster(i)] * bonusPerLevel;
            planetCargoBonus[i] = 1 + clusterCargoLevel[PlanetCluster(i)] * bonusPerLevel;
        }
    }

    int PlanetCluster(int p)
    {
        return p <= 3 ? 0 : (p - 1) / 3;
    }

    int ClusterFirstPlanet(int k)
    {
        return k == 0 ? 0 : 3 * k + 1;
    }

    int ClusterLastPlanet(int k)
    {
        return 3 * k + 3 < planetMineBonus.Length ? 3 * k + 3 : planetMineBonus.Length - 1;
    }

    public void BeaconPanelOpen()
    {
        sounds.Sound0();
        uiManager.CloseAll();
        beaconPanel.SetActive(true);
        beaconPanelOpenBool = true;
        helpArrow.SetActive(false);
        // The panel opens on cluster 0, the starting planets.
        clusterSelectInt = 0;
        BeaconPanelUpdate();
    }

    public void BeaconPanelClose()
    {
        sounds.Sound1();
        beaconPanel.SetActive(false);
        beaconPanelOpenBool = false;
    }

    void BeaconPanelUpdate()
    {
        int k = clusterSelectInt;
        tokensText.text = "" + tokens;
        clusterText.text = "";
        for (int i = ClusterFirstPlanet(k); i <= ClusterLastPlanet(k); i++)
        {
            clusterText.text += (i == ClusterFirstPlanet(k) ? "" : ", ") + planets.planetName[i];
        }
        mineBonusText.text = "x " + planetMineBonus[ClusterFirstPlanet(k)].ToString("f2");
        speedBonusText.text = "x " + planetSpeedBonus[ClusterFirstPlanet(k)].ToString("f2");
        cargoBonusText.text = "x " + planetCargoBonus[ClusterFirstPlanet(k)].ToString("f2");
        mineCostText.text = "" + (clusterMineLevel[k] + 1);
        speedCostText.text = "" + (clusterSpeedLevel[k] + 1);
        cargoCostText.text = "" + (clusterCargoLevel[k] + 1);
    }

    /// <summary>
    /// The panel's arrows page through the clusters that hold an unlocked planet.
    /// </summary>
    public void BeaconClusterNext()
    {
        sounds.Sound0();
        if (clusterSelectInt < PlanetCluster(planets.bestPlanetUnlocked))
        {
            clusterSelectInt++;
            BeaconPanelUpdate();
        }
    }

    public void BeaconClusterPrevious()
    {
        sounds.Sound0();
        if (clusterSelectInt > 0)
        {
            clusterSelectInt--;
            BeaconPanelUpdate();
        }
    }

    public void BeaconMineUpgrade()
    {
        BeaconUpgrade(clusterMineLevel);
    }

    public void BeaconSpeedUpgrade()
    {
        BeaconUpgrade(clusterSpeedLevel);
    }

    public void BeaconCargoUpgrade()
    {
        BeaconUpgrade(clusterCargoLevel);
    }

    // Buys the next level of the selected cluster's bonus when the tokens cover its cost, then
    // recalculates the planet rates and trip times as a manager change does. The tokens spent
    // count toward tasks 18 and 22 ("Spend 15/25 tokens on the beacon").
    void BeaconUpgrade(int[] level)
    {
        sounds.Sound0();
        int cost = level[clusterSelectInt] + 1;
        if (tokens >= cost)
        {
            tokens -= cost;
            level[clusterSelectInt]++;
            BonusCalc();
            planets.AllPlanetCalcs();
            planets.CalculateAllSecondsToCompleteTrips();
            planets.PlanetMaxSpeedCheckAll();
            BeaconPanelUpdate();

            if (tasks.taskReady[18])
            {
                tasks.taskCurrentProgress2[18] += cost;
            }
            if (tasks.taskReady[22])
            {
                tasks.taskCurrentProgress2[22] += cost;
            }
        }
    }

    /// <summary>
    /// Called after tokens are earned (an ad watched, ads disabled): shows the token and the new
    /// count for a moment.
    /// </summary>
    public void TokenEarnedAnimationStart()
    {
        StopCoroutine("TokenEarnedAnimation");
        StartCoroutine("TokenEarnedAnimation");
    }

    public IEnumerator TokenEarnedAnimation()
    {
        tokensText.text = "" + tokens;
        tokenEarnedObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        tokenEarnedObject.SetActive(false);
    }
}
