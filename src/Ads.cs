/*
 * Offers an optional reward every so often, either cash or dark matter, and can be claimed after
 * watching a Unity Ads rewarded video, or straight away when ads are disabled. A background loop
 * makes the open button appear, and AdPanelOpen works out the reward and picks which buttons to
 * show. ShowRewardedAd plays the video, and HandleShowResult either continues a boost or switches
 * the panel over to a claim button. ClaimReward pays the reward, and both claiming and closing
 * restart the six-minute cooldown through lastAdWatchedDate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System;


public class Ads : MonoBehaviour {
	public Homebase homebase;
	public Planets planets;
	public UIManager uiManager;
	public Sounds sounds;
	public Boosts boosts;
	public Beacon beacon;

	//UI
	public GameObject adPanel;
	public bool adPanelOpenBool;
	public Text rewardText;
	public GameObject adOpenButton;
	public GameObject yesObject;
	public GameObject noObject;
	public GameObject claimObject;
	/// <summary>
	/// Cash reward calculated when the panel opens and paid in ClaimReward; it is not used for dark
	/// matter rewards.
	/// </summary>
	public float rewardAmount;
	public GameObject disableAdsButtonObject;
	/// <summary>
	/// Both claiming and declining set this time, which starts the 360-second cooldown checked in
	/// AdCheckerFunction.
	/// </summary>
	public DateTime lastAdWatchedDate;
	public int adsWatched;
	public GameObject cashRewardObject;
	public GameObject darkMatterRewardObject;
	/// <summary>
	/// Chosen in TriggerAd before the open button appears, so the panel and the claim both use the
	/// same reward type.
	/// </summary>
	public bool rewardIsDarkMatterBool;
	public GameObject normalAdTextObject;
	public GameObject disableAdsTextObject;
	public Text disableAdsText;
	public GameObject adErrorPanel;
	/// <summary>
	/// Tells HandleShowResult that a finished video belongs to a boost rather than to this panel;
	/// every result path clears it.
	/// </summary>
	public bool adStartedFromBoost;
	public bool storeOpenedFromAdPanel;

	//Timers
	public WaitForSeconds AdCheckTimer = new WaitForSeconds(20f);

    /// <summary>
    /// Starts the loop that decides when to offer a reward.
    /// </summary>
    private void Start() {
        this.StartCoroutine("AdCheckerFunction");
    }

    public void AdPanelOpen() {
        sounds.Sound0();
        adPanel.SetActive(true);
        adPanelOpenBool = true;
        if (!rewardIsDarkMatterBool) {
            cashRewardObject.SetActive(true);
            darkMatterRewardObject.SetActive(false);
            homebase.CalculateGalaxyTotalValue();
            // The reward is 2.4% of the galaxy value. For example, a value of 1,000,000 gives
            // 24,000, which becomes 40,800 when the best planet index is below 3 and 33,600 when
            // it is exactly 3.
            rewardAmount = homebase.galaxyTotalValue * 0.024f;
            if (planets.bestPlanetUnlocked < 3) {
                rewardAmount = rewardAmount * 1.7f;
            } else if (planets.bestPlanetUnlocked < 4) {
                rewardAmount = rewardAmount * 1.4f;
            }
            rewardText.text = "$" + Converter.Instance.GetNumberIntoString(rewardAmount, false, false);
        } else {
            cashRewardObject.SetActive(false);
            darkMatterRewardObject.SetActive(true);
        }
        // When ads are disabled, the watch and decline buttons are skipped and the claim button is
        // shown at once.
        if (!homebase.disableAdsUnlockedBool) {
            yesObject.SetActive(true);
            noObject.SetActive(true);
            normalAdTextObject.SetActive(true);
            claimObject.SetActive(false);
            disableAdsTextObject.SetActive(false);
            disableAdsButtonObject.SetActive(true);
        } else {
            yesObject.SetActive(false);
            noObject.SetActive(false);
            normalAdTextObject.SetActive(false);
            claimObject.SetActive(true);
            disableAdsTextObject.SetActive(true);
            disableAdsButtonObject.SetActive(false);
        }
        // Hides the open button so an offer can only be opened once.
        adOpenButton.SetActive(false);
    }

    public void AdPanelClose() {
        sounds.Sound1();
        adPanel.SetActive(false);
        adPanelOpenBool = false;
        if (!rewardIsDarkMatterBool) {
            UnityAnalytic.Instance.VideoAdCashRewardNo();
        } else {
            UnityAnalytic.Instance.VideoAdDMRewardNo();
        }
        // Declining still counts as a watch for the cooldown, so a new offer cannot appear for six
        // minutes.
        lastAdWatchedDate = System.DateTime.Now;
    }

    public void TriggerAd() {
        // Range with ints returns 0 to 99, so values 0 to 69 give cash and 70 to 99 give dark
        // matter.
        if (UnityEngine.Random.Range(0, 100) < 70) {
            rewardIsDarkMatterBool = false;
        } else {
            rewardIsDarkMatterBool = true;
        }
        adOpenButton.SetActive(true);
    }

    public IEnumerator AdCheckerFunction() {
        // Waits four seconds after start before the first check, then checks every 20 seconds.
        yield return new WaitForSeconds(4f);
        while (true) {
            // Needs at least three unlocked planets and 360 seconds since the last claim or
            // decline.
            if (System.DateTime.Now > lastAdWatchedDate.AddSeconds(360d) && homebase.planetsUnlocked > 2) {
                // With ads disabled no video is needed, so the offer can appear even when no ad is
                // ready.
                if (Advertisement.IsReady("rewardedVideo") || homebase.disableAdsUnlockedBool) {
                    // Passes for values 71 to 99, which is 29 of the 100 possible values on each
                    // check.
                    if (UnityEngine.Random.Range(0, 100) > 70) {
                        TriggerAd();
                    }
                }
            }
            yield return AdCheckTimer;
        }
    }

    /// <summary>
    /// When no video is ready, the error panel is shown and the boost flag is cleared, so a boost
    /// does not wait on a video that never plays.
    /// </summary>
    public void ShowRewardedAd() {
        if (Advertisement.IsReady("rewardedVideo")) {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        } else {
            adErrorPanel.SetActive(true);
            adStartedFromBoost = false;
        }
    }

    void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                Dictionary<string, string> AdWatchedInfo = new Dictionary<string, string>();
                AdWatchedInfo.Add("ad_provider", "Unity");
                // Logs the watched ad as a rich event only when the video finished.
                AppsFlyer.trackRichEvent("ad_watched", AdWatchedInfo);
                // A boost-started video hands control back to Boosts and leaves this panel alone;
                // otherwise the panel switches to the claim button.
                if (adStartedFromBoost) {
                    adStartedFromBoost = false;
                    boosts.AdBoostContinue();
                } else {
                    yesObject.SetActive(false);
                    noObject.SetActive(false);
                    claimObject.SetActive(true);
                    disableAdsButtonObject.SetActive(false);
                }
                break;
            case ShowResult.Skipped:
                adStartedFromBoost = false;
                break;
            case ShowResult.Failed:
                adStartedFromBoost = false;
                adErrorPanel.SetActive(true);
                break;
        }
    }

    public void ClaimReward() {
        sounds.Sound2();
        if (!rewardIsDarkMatterBool) {
            homebase.cash += rewardAmount;
            uiManager.CashUpdate();
            UnityAnalytic.Instance.VideoAdCashRewardYes();
        } else {
            // Dark matter rewards are a fixed 4, whatever the galaxy value.
            homebase.darkMatter += 4;
            uiManager.DarkMatterUpdate();
            UnityAnalytic.Instance.VideoAdDMRewardYes();
        }
        lastAdWatchedDate = System.DateTime.Now;
        adPanel.SetActive(false);
        adPanelOpenBool = false;
        // Only counts videos actually watched; claims made while ads are disabled are not counted.
        if (!homebase.disableAdsUnlockedBool) {
            adsWatched++;
        }
        // Each claim also gives one beacon token and plays its animation.
        beacon.tokens++;
        beacon.TokenEarnedAnimationStart();
        // Cash has just changed, so an open planet panel refreshes which upgrade buttons can be
        // used.
        if (uiManager.planetPanelOpenBool) {
            uiManager.PlanetUpgradeButtonLockUnlock();
        }
    }

    public void StoreOpenFromAdPanelChange() {
        storeOpenedFromAdPanel = true;
    }
}
