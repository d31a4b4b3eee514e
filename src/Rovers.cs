using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rovers (project 12) scan for rewards, and missions renew the rewards on offer. UIManager draws
/// the rover, mission and reward panels from these fields.
/// </summary>
public class Rovers : MonoBehaviour
{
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
    public WaitForSeconds timer0;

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

    public void MissionsRenew() { }
    public void RewardChanceCalc() { }
    public void RoverMissionTimesRecalculateOnPrestigeUnlock() { }
    public void RoverMissionTimesRecalculateOnPrestigeUpgrade() { }
    public void RoversAvailableCheck() { }
}
