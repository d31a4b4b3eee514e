using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The beacon (project 49) spends tokens on bonuses for clusters of planets. The per-planet
/// planet*Bonus arrays multiply into every planet rate, so they hold 1 until a bonus is bought.
/// </summary>
public class Beacon : MonoBehaviour
{
    public int tokens;
    public bool beaconUnlockedOnceBool;
    public bool beaconPanelOpenBool;
    public GameObject helpArrow;

    public float[] planetMineBonus;
    public float[] planetSpeedBonus;
    public float[] planetCargoBonus;

    void Awake()
    {
        for (int i = 0; i < planetMineBonus.Length; i++)
        {
            planetMineBonus[i] = 1;
            planetSpeedBonus[i] = 1;
            planetCargoBonus[i] = 1;
        }
    }

    public void BeaconInitialization() { }
    public void BeaconPanelClose() { }
    public void TokenEarnedAnimationStart() { }
}
