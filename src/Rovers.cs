using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rovers (project 12) scan planets for rewards. Rover 0 comes with project 12, rover 1 with
/// project 13 and rover 2 with project 14, as the rover panel's tile locks show. A rover's tile
/// opens the mission list (2 missions, 3 with project 22); choosing one copies it to the rover and
/// starts its scan, and the list is renewed. The timer on timer0 counts the scans down; a finished
/// scan rolls each reward against its chance once, and the claim gives the won ones. UIManager
/// draws the rover, mission and reward panels from these fields. The load calls
/// RoversAvailableCheck, which starts the timer again.
/// </summary>
public class Rovers : MonoBehaviour
{
    public UIManager uiManager;
    public Projects projects;
    public Prestige prestige;
    public Homebase homebase;
    public Planets planets;
    public Boosts boosts;
    public Managers managers;

    // Scan end dates, so a scan goes on while the game is closed.
    public DateTime[] roverScanEndDate = new DateTime[3];

    public GameObject missionsPanel;
    public int passedtInt;
    public GameObject planetSummaryPanel;
    public int[,] roverBonusInt;
    public int[] roverDifficulty;
    public string[] roverName;
    public GameObject roverNotUnlockedPanel;
    public GameObject roverPanel;
    public bool roverPanelOpenBool;
    public GameObject roverPanelRewardButtonObject;
    public int roversAvailable;
    public bool[] roverScanningBool;
    public Button[] roverScanStartButton;
    public TimeSpan[] roverScanTimeLeft;
    public Text[] roverStatusText;
    public int roversUnlocked;
    public GameObject roverTileLock1;
    public GameObject roverTileLock2;
    public Slider[] roverTimeRemainingSlider;
    public Text[] roverTimeRemainingText;
    public float[] roverTimeRequired;
    public GameObject roverTopRightArrow;
    public GameObject roverTopRightObject;
    public Text roverTopRightText;
    public Text[] startScanButtonText;
    public TimeSpan tempTimeSpan;
    public WaitForSeconds timer0 = new WaitForSeconds(1.0f);

    public int[,] roverMissionBonusInt;
    public GameObject roverMissionCoverTile;
    public int[] roverMissionDifficulty;
    public Text[] roverMissionDifficultyText;
    public string[] roverMissionName;
    public int[,] roverMissionRewardAmount;
    public int[,] roverMissionRewardChance;
    public Sprite[] roverMissionRewardSpriteArray;
    public string[,] roverMissionRewardString;
    public GameObject[] roverMissionRewardTile2;
    public int roverMissionsAvailable;
    public int roverMissionsCompleted;
    public GameObject roverMissionSelectPanel;
    public bool roverMissionSelectPanelOpenBool;
    public float[] roverMissionTimeRequired;
    public Text[] roverMissionTimeText;
    public Text[] roverMissionTitleText;

    public int[,] roverRewardAmount;
    public float[,] roverRewardChance;
    public Text[] roverRewardChanceText0;
    public Text[] roverRewardChanceText1;
    public Text[] roverRewardChanceText2;
    public Button roverRewardClaimButton;
    public Image[] roverRewardImage0;
    public Image[] roverRewardImage1;
    public Image[] roverRewardImage2;
    public GameObject roverRewardPanel;
    public Slider[] roverRewardPanelChanceSlider;
    public Image[] roverRewardPanelFillImage;
    public bool roverRewardPanelOpenBool;
    public bool roverRewardPanelOpenFromRewardButtonBool;
    public Text[] roverRewardPanelRewardAmountText;
    public Text[] roverRewardPanelRewardChanceText;
    public Image[] roverRewardPanelRewardImage;
    public Slider[] roverRewardPanelSlider;
    public GameObject[] roverRewardPanelTile;
    public bool[] roverRewardReady;
    public Text[] roverRewardText0;
    public Text[] roverRewardText1;
    public Text[] roverRewardText2;
    public bool[,] roverRewardWinBool;
    public float[,] roverRewardWinPercent;

    // Reward kinds, in the order of roverMissionRewardSpriteArray: 0 dark matter, 1 time warp,
    // 2 cash windfall, 3 planet boost, 4 production boost (free boosts 0 to 3), 5 a free manager.
    // Each kind has its chance to be found, in percent.
    static readonly int[] rewardChance = { 75, 40, 40, 50, 50, 20 };
    // Scan seconds by difficulty 1, 2 and 3 before prestige room 8.
    static readonly float[] missionSeconds = { 7200, 28800, 86400 };

    /// <summary>
    /// Counts the rovers the projects give and those neither scanning nor holding a reward, shows
    /// them on the top-right counter and, once a rover is unlocked, fills the first missions and
    /// starts the scan timer.
    /// </summary>
    public void RoversAvailableCheck()
    {
        RoversCount();
        if (roversUnlocked > 0)
        {
            roverTopRightObject.SetActive(true);
            // Difficulty is 1 to 3 once missions have been made.
            if (roverMissionDifficulty[0] == 0)
            {
                MissionsRenew();
            }
            // Stopping first keeps a second call from running two timers.
            StopCoroutine("RoverTimerFunction");
            StartCoroutine("RoverTimerFunction");
        }
    }

    void RoversCount()
    {
        roversUnlocked = 0;
        if (projects.projectUnlockedBool[12])
        {
            roversUnlocked = 1 + (projects.projectUnlockedBool[13] ? 1 : 0) + (projects.projectUnlockedBool[14] ? 1 : 0);
        }

        roversAvailable = 0;
        for (int i = 0; i < roversUnlocked; i++)
        {
            if (!roverScanningBool[i] && !roverRewardReady[i])
            {
                roversAvailable++;
            }
        }
        uiManager.RoverTopRightTextUpdate();
    }

    /// <summary>
    /// Ticks every timer0: 1 s, or 0.5 s while the rover panel is open.
    /// </summary>
    public IEnumerator RoverTimerFunction()
    {
        while (true)
        {
            RoverTimer();
            yield return timer0;
        }
    }

    /// <summary>
    /// Counts each scan down to its end date. A finished scan holds its reward, rolled now.
    /// </summary>
    public void RoverTimer()
    {
        for (int i = 0; i < roverScanningBool.Length; i++)
        {
            if (roverScanningBool[i])
            {
                roverScanTimeLeft[i] = roverScanEndDate[i] - DateTime.Now;
                if (roverScanTimeLeft[i].TotalSeconds <= 0)
                {
                    roverScanTimeLeft[i] = TimeSpan.Zero;
                    roverScanningBool[i] = false;
                    roverRewardReady[i] = true;
                    // Range(1, 101) is 1 to 100, and a roll at or under the chance wins: the reward
                    // panel's bar then stops inside the chance zone.
                    for (int j = 0; j < 3; j++)
                    {
                        roverRewardWinPercent[i, j] = UnityEngine.Random.Range(1, 101);
                        roverRewardWinBool[i, j] = j < RewardCount(i) && roverRewardWinPercent[i, j] <= roverRewardChance[i, j];
                    }
                }
            }
        }
        // Project 13 gives a rover without a call here, so the count is kept up on every tick.
        RoversCount();
    }

    /// <summary>
    /// Makes three missions, on planets the player has: difficulty 1 to 3, its scan time, and
    /// three different reward kinds with amounts and chances. Difficulty 1 pays the first two
    /// rewards only.
    /// </summary>
    public void MissionsRenew()
    {
        for (int i = 0; i < 3; i++)
        {
            int difficulty = UnityEngine.Random.Range(1, 4);
            // Unlocked planets need not be contiguous: a locked pick steps down to one that is.
            int planet = UnityEngine.Random.Range(0, planets.bestPlanetUnlocked + 1);
            while (planet > 0 && !planets.planetUnlocked[planet])
            {
                planet--;
            }
            roverMissionName[i] = planets.planetName[planet];
            roverMissionDifficulty[i] = difficulty;
            roverMissionTimeRequired[i] = MissionTime(difficulty);

            for (int j = 0; j < 3; j++)
            {
                int kind;
                do
                {
                    kind = UnityEngine.Random.Range(0, rewardChance.Length);
                }
                while ((j > 0 && kind == roverMissionBonusInt[i, 0]) || (j > 1 && kind == roverMissionBonusInt[i, 1]));

                roverMissionBonusInt[i, j] = kind;
                roverMissionRewardChance[i, j] = RewardChance(kind);
                // Dark matter 5 to 10 per difficulty level, boosts 1 up to the difficulty, one manager.
                if (kind == 0)
                {
                    roverMissionRewardAmount[i, j] = UnityEngine.Random.Range(5, 11) * difficulty;
                }
                else if (kind <= 4)
                {
                    roverMissionRewardAmount[i, j] = UnityEngine.Random.Range(1, difficulty + 1);
                }
                else
                {
                    roverMissionRewardAmount[i, j] = 1;
                }
            }
        }
    }

    /// <summary>
    /// The chances of rover IntSelect.roverSelectInt from its reward kinds and project 23 (+5).
    /// For a rover holding its reward, the fixed rolls are judged again against them.
    /// </summary>
    public void RewardChanceCalc()
    {
        int r = IntSelect.roverSelectInt;
        for (int j = 0; j < 3; j++)
        {
            roverRewardChance[r, j] = RewardChance(roverBonusInt[r, j]);
            if (roverRewardReady[r])
            {
                roverRewardWinBool[r, j] = j < RewardCount(r) && roverRewardWinPercent[r, j] <= roverRewardChance[r, j];
            }
        }
    }

    int RewardChance(int kind)
    {
        int chance = rewardChance[kind] + (projects.projectUnlockedBool[23] ? 5 : 0);
        return chance > 100 ? 100 : chance;
    }

    // The reward panel shows a third reward above difficulty 1.
    int RewardCount(int r)
    {
        return roverDifficulty[r] > 1 ? 3 : 2;
    }

    float MissionTime(int difficulty)
    {
        return missionSeconds[difficulty - 1] * (prestige.prestigeRewardUnlockedBool[8] ? prestige.prestigeRewardBenefit[8] : 1);
    }

    /// <summary>
    /// Room 8 has just been built: CalculateRewardBenefits has set its benefit, so the missions on
    /// offer take their time again from their difficulty. Scans already running keep theirs.
    /// </summary>
    public void RoverMissionTimesRecalculateOnPrestigeUnlock()
    {
        for (int i = 0; i < 3; i++)
        {
            if (roverMissionDifficulty[i] > 0)
            {
                roverMissionTimeRequired[i] = MissionTime(roverMissionDifficulty[i]);
            }
        }
    }

    /// <summary>
    /// Room 8 has gone up a level: the times come from the new benefit, as on the unlock.
    /// </summary>
    public void RoverMissionTimesRecalculateOnPrestigeUpgrade()
    {
        RoverMissionTimesRecalculateOnPrestigeUnlock();
    }

    /// <summary>
    /// A rover tile's button (IntSelect.roverSelectInt): "Start Scan" opens the mission list,
    /// "Claim Bonus" the reward panel. A scanning rover's button does nothing.
    /// </summary>
    public void RoverScanButtonPress()
    {
        int r = IntSelect.roverSelectInt;
        if (r >= roversUnlocked || roverScanningBool[r])
        {
            return;
        }
        if (roverRewardReady[r])
        {
            uiManager.RoverRewardPanelOpen();
        }
        else
        {
            uiManager.RoverMissionPanelOpen();
        }
    }

    // The mission tiles of the mission list.
    public void RoverMissionSelect0() { MissionStart(0); }
    public void RoverMissionSelect1() { MissionStart(1); }
    public void RoverMissionSelect2() { MissionStart(2); }

    /// <summary>
    /// Sends rover IntSelect.roverSelectInt on mission m: refused while the rover scans or holds a
    /// reward, and for the third mission without project 22.
    /// </summary>
    void MissionStart(int m)
    {
        int r = IntSelect.roverSelectInt;
        if (r >= roversUnlocked || roverScanningBool[r] || roverRewardReady[r] || m >= roverMissionsAvailable)
        {
            return;
        }

        roverName[r] = roverMissionName[m];
        roverDifficulty[r] = roverMissionDifficulty[m];
        roverTimeRequired[r] = roverMissionTimeRequired[m];
        for (int j = 0; j < 3; j++)
        {
            roverBonusInt[r, j] = roverMissionBonusInt[m, j];
            roverRewardAmount[r, j] = roverMissionRewardAmount[m, j];
        }
        RewardChanceCalc();

        roverScanEndDate[r] = DateTime.Now.AddSeconds(roverTimeRequired[r]);
        roverScanTimeLeft[r] = roverScanEndDate[r] - DateTime.Now;
        roverScanningBool[r] = true;

        MissionsRenew();
        uiManager.RoverMissionPanelClose();
        RoversAvailableCheck();
        uiManager.RoverUpdate();
    }

    /// <summary>
    /// The reward panel's claim button: gives rover IntSelect.roverSelectInt's won rewards, counts
    /// the mission and frees the rover. Nothing happens without a reward ready.
    /// </summary>
    public void RoverRewardClaim()
    {
        int r = IntSelect.roverSelectInt;
        if (!roverRewardReady[r])
        {
            return;
        }

        for (int j = 0; j < RewardCount(r); j++)
        {
            if (roverRewardWinBool[r, j])
            {
                RewardGive(roverBonusInt[r, j], roverRewardAmount[r, j]);
            }
        }
        roverRewardReady[r] = false;
        roverMissionsCompleted++;

        uiManager.RoverRewardPanelClose();
        RoversAvailableCheck();
        uiManager.RoverUpdate();
    }

    void RewardGive(int kind, int amount)
    {
        if (kind == 0)
        {
            homebase.darkMatter += amount;
            uiManager.DarkMatterUpdate();
        }
        else if (kind <= 4)
        {
            boosts.freeBoostsRemaining[kind - 1] += amount;
        }
        else
        {
            managers.freeManagers[0] += amount;
        }
    }
}
