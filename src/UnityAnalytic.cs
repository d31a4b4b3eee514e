/*
 * Gives the game one static entry point for analytics events. Awake stores the component in
 * Instance, and each public method passes its own name, as a fixed string, to Report, which only
 * writes it to the Unity log. No event carries values, and callers need Instance to be set before
 * they use it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reports the game's analytics events. Each event is written to the log as "Analytics: Name".
/// </summary>
public class UnityAnalytic : MonoBehaviour
{
    /// <summary>
    /// Null until some UnityAnalytic has run Awake; if more than one exists, the one that woke last
    /// is kept.
    /// </summary>
    public static UnityAnalytic Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Logging is the only effect of every event: the name is appended as given, so GalaxySold1
    /// logs "Analytics: GalaxySold1".
    /// </summary>
    void Report(string eventName)
    {
        Debug.Log("Analytics: " + eventName);
    }

    public void GalaxySold1() { Report("GalaxySold1"); }
    public void GalaxySold2() { Report("GalaxySold2"); }
    public void GalaxySold3() { Report("GalaxySold3"); }
    public void GalaxySold4() { Report("GalaxySold4"); }
    public void GalaxySold5() { Report("GalaxySold5"); }
    public void PrestigeRewardUnlocked() { Report("PrestigeRewardUnlocked"); }
    public void PlanetUnlockedFirstTime() { Report("PlanetUnlockedFirstTime"); }
    public void ManagerPublicHired() { Report("ManagerPublicHired"); }
    public void ManagerPrivateHired() { Report("ManagerPrivateHired"); }
    public void ManagerBrilliantHired() { Report("ManagerBrilliantHired"); }
    public void ManagerSlotIncrease() { Report("ManagerSlotIncrease"); }
    public void ManagerPromote2() { Report("ManagerPromote2"); }
    public void ManagerPromote3() { Report("ManagerPromote3"); }
    public void ManagerPromote4() { Report("ManagerPromote4"); }
    public void ManagerPromote5() { Report("ManagerPromote5"); }
    public void ManagerPromote6() { Report("ManagerPromote6"); }
    public void VideoAdCashRewardYes() { Report("VideoAdCashRewardYes"); }
    public void VideoAdCashRewardNo() { Report("VideoAdCashRewardNo"); }
    public void VideoAdDMRewardYes() { Report("VideoAdDMRewardYes"); }
    public void VideoAdDMRewardNo() { Report("VideoAdDMRewardNo"); }
    public void StarterPackBoughtFromAdvertisement() { Report("StarterPackBoughtFromAdvertisement"); }
    public void EpicPackBoughtFromAdvertisement() { Report("EpicPackBoughtFromAdvertisement"); }
    public void ExodusPackBoughtFromAdvertisement() { Report("ExodusPackBoughtFromAdvertisement"); }
    public void DisableAdsBoughtFromAdvertisement() { Report("DisableAdsBoughtFromAdvertisement"); }
    public void ManagerPackBoughtFromRecruitPanel() { Report("ManagerPackBoughtFromRecruitPanel"); }
}
