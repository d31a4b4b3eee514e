using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shipment slots that projects unlock. A slot can be claimed once its next available date has
/// passed.
/// </summary>
public class Shipments : MonoBehaviour
{
    public bool[] shipmentUnlocked;
    public DateTime[] nextShipmentAvailableDate;
    public int shipmentsCompleted;
}
