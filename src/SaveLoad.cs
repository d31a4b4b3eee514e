using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Saves and loads the game, locally and through the cloud, and measures the time away
/// (secondsSinceClose since oldDate) that the idle credit is paid for.
/// </summary>
public class SaveLoad : MonoBehaviour
{
    public GameObject loadingScreen;
    public bool googlePlayLoggingInBool;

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

    public void Save() { }
    public void Load() { }
    public void SellGalaxy() { }
    public void CloudLoadInfo() { }
    public void CloudSaveOnStartPanelClose() { }
}
