using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ship sprites and trip bars, one per planet. A planet past max speed shows its bar
/// background instead of its ship.
/// </summary>
public class Spaceships : MonoBehaviour
{
    public GameObject[] shipObject;
    public GameObject[] shipSliderObject;
    public GameObject[] sliderBackgroundObject;
}
