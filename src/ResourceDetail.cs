using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel showing the statistics of the resource selected in IntSelect.resourceSelectInt, refreshed
/// once per second while the panel is open.
/// </summary>
public class ResourceDetail : MonoBehaviour
{
    public Homebase homebase;
    public Planets planets;
    public UIManager uiManager;
    public Sounds sounds;

    public GameObject resourceDetailOpenButtonObject;
    public GameObject resourceDetailPanel;
    public bool resourceDetailPanelOpenBool;
    public Text[] statText;
    public Text gatheredTitleText;
    public Text resourceName;
    public Image resourceImage;
    public Text perHourText;
    public GameObject productionTile;

    public int k;

    /// <summary>
    /// Toggles the panel. Sound0 plays on open and Sound1 on close.
    /// </summary>
    public void ResourceDetailButtonTap()
    {
        if (!resourceDetailPanelOpenBool)
        {
            ResourceDetailPanelOpen();
            sounds.Sound0();
        }

        else
        {
            ResourceDetailPanelClose();
            sounds.Sound1();
        }
    }

    public void ResourceDetailPanelOpen()
    {
        resourceDetailPanel.SetActive(true);
        resourceDetailPanelOpenBool = true;
        StartCoroutine("ResourceDetailPanelUpdateFunction");
    }

    /// <summary>
    /// The loop checks the open flag before each refresh, so closing the panel also ends it. When
    /// started with the panel closed, it exits without refreshing.
    /// </summary>
    public IEnumerator ResourceDetailPanelUpdateFunction()
    {
        while (resourceDetailPanelOpenBool)
        {
            ResourceDetailPanelUpdate();
            yield return new WaitForSeconds(1f);
        }
    }

    public void ResourceDetailPanelUpdate()
    {
        // k indexes every per-resource array below and must be valid for all of them. statText
        // needs at least 9 entries.
        k = IntSelect.resourceSelectInt;
        resourceName.text = homebase.resourceName[k];
        resourceImage.sprite = uiManager.resourceSpriteArray[k];
        // Index bands: below 30 gathered, with the production tile shown; 30 to 69 smelted; 70 and
        // up crafted. For example, k = 45 shows "Smelted" and hides the tile.
        if (k < 30)
        {
            gatheredTitleText.text = "Collected";
            productionTile.SetActive(true);
        }
        else if (k >= 30 && k < 70)
        {
            gatheredTitleText.text = "Smelted";
            productionTile.SetActive(false);
        }
        else
        {
            gatheredTitleText.text = "Crafted";
            productionTile.SetActive(false);
        }
        statText[0].text = Converter.Instance.GetNumberIntoString(homebase.resourceGatheredThisGalaxy[k], false, false);
        statText[1].text = Converter.Instance.GetNumberIntoString(homebase.resourceGatheredTotal[k], false, false);
        statText[2].text = Converter.Instance.GetNumberIntoString(homebase.resourceSoldThisGalaxy[k], false, false);
        statText[3].text = Converter.Instance.GetNumberIntoString(homebase.resourceSoldTotal[k], false, false);
        statText[4].text = "$"+ Converter.Instance.GetNumberIntoString(homebase.resourceSoldValueThisGalaxy[k], false, false);
        statText[5].text = "$"+ Converter.Instance.GetNumberIntoString(homebase.resourceSoldValueTotal[k], false, false);
        statText[6].text = Converter.Instance.GetNumberIntoString(homebase.resourceInPerSec[k], false, false);
        statText[7].text = Converter.Instance.GetNumberIntoString(homebase.resourceOutPerSec[k], false, false);
        statText[8].text = Converter.Instance.GetNumberIntoString(homebase.resourceInMinusOutPerSec[k], false, false);
    }

    public void ResourceDetailPanelClose()
    {
        resourceDetailPanel.SetActive(false);
        resourceDetailPanelOpenBool = false;
        // Stopping by name works only because the coroutine was started by name.
        StopCoroutine("ResourceDetailPanelUpdateFunction");
    }

    /// <summary>
    /// Has effect only while resourceDetailPanelOpenBool is true; otherwise the loop ends at once.
    /// </summary>
    public void UpdateStart()
    {
        StartCoroutine("ResourceDetailPanelUpdateFunction");
    }

    public void UpdateStop()
    {
        StopCoroutine("ResourceDetailPanelUpdateFunction");
    }
}
