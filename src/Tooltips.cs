using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the tooltip that is open. The back button closes it first (UIManager.CloseAll).
/// </summary>
public class Tooltips : MonoBehaviour
{
    public GameObject tooltipObject;

    public void CloseToolTip()
    {
        tooltipObject.SetActive(false);
    }
}
