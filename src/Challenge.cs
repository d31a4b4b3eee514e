/*
 * Runs a timed challenge: selling the galaxy starts a 24-hour countdown, and when it ends the
 * galaxy value at that moment is placed into one of twenty reward tiers. StartChallenge,
 * ChallengeEnd and RewardCollect pass the challenge through three states: active, then reward
 * ready, then idle on a 72-hour cooldown. The states live in challengeActiveBool and
 * challengeRewardReady. Several coroutines share these flags and end times: a one-second deadline
 * check, a one-second progress panel refresh, and a slower poll that decides when to show the
 * challenge button. Collecting the reward adds dark matter, then draws random resource badges and
 * reveals them tile by tile on the star panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Challenge : MonoBehaviour {

	//Pulled UI Objects
	public Homebase homebase;
	public UIManager uiManager;
	public Planets planets;
	public Sounds sounds;
	public Prestige prestige;
	public SaveLoad saveLoad;
	public Dialogue dialogue;
	public GameObject challengeStartPanel;
	public GameObject challengeStartSpecificPanel;
	public GameObject challengeProgressPanel;
	public GameObject challengePrizeDetailPanel;
	public GameObject challengeStartAreYouSurePanel;
	public bool challengeStartPanelOpen;
	public bool challengeProgressPanelOpen;
	public bool challengePrizeDetailsPanelOpen;
	public bool challengeStartAreYouSureOpen;
	public Button challengeDoubleCreditsButton;
	public GameObject challengeProgressSpecificPanel;
	public GameObject challengeEndEarlyAreYouSurePanel;
	public bool challengeEndEarlyAreYouSurePanelOpenBool;

	//Challenge Tracking int
	public DateTime challengeEndTime;
	/// <summary>
	/// True from StartChallenge until ChallengeEnd; read by Start and by the button checker to
	/// decide whether a countdown is running.
	/// </summary>
	public bool challengeActiveBool;
	/// <summary>
	/// Set by ChallengeEnd and cleared by RewardCollect. While it is true, CalculateChallengeReward
	/// uses the frozen endGalaxyValue instead of the live galaxy value.
	/// </summary>
	public bool challengeRewardReady;

	//Rewards 
	public int badgeRewardCount;
	public int darkMatterRewardCount;
	/// <summary>
	/// Running badge count for each resource index, only ever increased by BadgesPick and summed by
	/// CalculateTotalBadges.
	/// </summary>
	public int[] resourceBadges;
	public float[] resourceBadgeBenefit;
	public TimeSpan challengeTimeRemaining;

	//text display objects for progress panel
	public Text progressTimeRemainingText;
	public Text progressCurrentGalaxyValueText;
	public string currentTierGalaxyValueString;
	public string nextTierGalaxyString;
	public Text currentTierGalaxyValueText;
	public Text nextTierGalaxyValueText;
	public Text currentTierDarkMatter;
	public Text nextTierDarkMatter;
	public Text currentTierBadges;
	public Text nextTierBadges;
	public int nextTierDarkMatterReward;
	public int nextTierBadgeReward;
	public int currentChallengeTier;

	public GameObject endChallengeEarlyButtonObject;
	public GameObject challengeRewardClaimButtonObject;

	//prize details text
	public Text baseDarkMatterRewardText;
	public Text galaxyValueForSellGalaxyText;
	public Text prestigeRewardCreditBonusText;
	public Text totalDarkMatterRewardText;

	//upper button
	public GameObject challengeUpperButtonObject;
	public GameObject challengeButtonDot;
	public Image challengeButtonColor;

	//starChallenge resource star
	public GameObject starPanel;
	public GameObject[] starPanelTile;
	public Image[] starPanelResourceImage;
	public Text[] starPanelResourceName;
	public Text[] starPanelStarCountText;
	/// <summary>
	/// Badges given to each resource index in the most recent draw only; BadgesPick resets it to
	/// zero before drawing.
	/// </summary>
	public int[] badgePickInt;
	public int starResourcesChosen;
	/// <summary>
	/// Distinct resource indices from the most recent draw, in the order they first came up. Only
	/// the first starResourcesChosen entries, at most eight, are used.
	/// </summary>
	public int[] starTileNumber;
	public GameObject starPanelNoResourceStarsTextObject;

	//resources page
	public GameObject[] resourceSummaryBadgeObject;
	public Text [] resourceSummaryBadgeText;

	//stats
	public int challengesCompleted;
	public int bestChallengeTier;
	public int totalBadgesEarned;
	public DateTime lastChallengeStartedTime;
	public DateTime lastChallengeFinishedTime;
	public DateTime nextChallengeAvailableTime;
	public TimeSpan timespanUntilNextChallengeAvailable;

	//calculated credits
	public float endGalaxyValue;
	public float galaxyValueTemp;


	public Button doubleCreditsButton;
	public GameObject doubleCreditsPanel;
	public Text doubleCreditsAmountText;
	public bool doubleCreditsBool;



	/// <summary>
	/// One one-second wait object reused by both ChallengeFunction and
	/// ChallengeProgressPanelUpdateFunction.
	/// </summary>
	public WaitForSeconds timer = new WaitForSeconds(1);

	/// <summary>
	/// ChallengeCheckerFunction replaces this on every pass, so the value set here only matters
	/// until the first poll.
	/// </summary>
	public WaitForSeconds timer2 = new WaitForSeconds(5);
	public int day;

	// Use this for initialization
	void Start () {

		// The button checker always runs, whatever the challenge state.
		ChallengeCheckerStart ();

		// If a challenge is already active when the scene starts, show its button and resume the
		// deadline check; the end time is kept as it was, not reset.
		if (challengeActiveBool) {
			challengeUpperButtonObject.SetActive (true);
			ChallengeFunctionStart ();

		}
		
	}

	/// <summary>
	/// Starts a 24-hour challenge and sells the galaxy. It sells at double credits only if
	/// DoubleCreditsPanelOpen set the flag and nothing cleared it before the player confirmed.
	/// </summary>
	public void StartChallenge()
	{
		//set challenge to active
		challengeEndTime = DateTime.Now.AddHours (24);
		challengeActiveBool = true;

		// Started by name so ChallengeFunctionStop and ChallengeEnd can stop it with the string
		// form of StopCoroutine, which only matches coroutines started this way.
		StartCoroutine ("ChallengeFunction");

		ChallengeStartAreYouSureClose ();
		ChallengeStartPanelClose ();
		// Opening the progress panel also starts its one-second refresh.
		ChallengeProgressPanelOpen ();

		//stat 
		lastChallengeStartedTime = DateTime.Now;

		sounds.Sound0 ();

		if (doubleCreditsBool == false) 

		{
			prestige.SellGalaxy ();
		} 
		else 
		{
			prestige.SellGalaxyDouble ();
		}
		// Cleared after the sale, so a later challenge defaults to a normal sale.
		doubleCreditsBool = false;
	}

	public void DoubleCreditsFalse()

	{
		doubleCreditsBool = false;
	}

	public void ChallengeFunctionStart()

	{
		StartCoroutine ("ChallengeFunction");
	}
		
	/// <summary>
	/// Checks the deadline once a second. After the deadline passes, ChallengeEnd stops this
	/// coroutine, so the end runs once, not on every later tick.
	/// </summary>
	public IEnumerator ChallengeFunction() 

	{
		while (true) 

		{
			if (DateTime.Now > challengeEndTime) 

			{
				ChallengeEnd ();
			}
			yield return timer;
		}
	}

	public void ChallengeFunctionStop()

	{
		StopCoroutine ("ChallengeFunction");

	}

	/// <summary>
	/// Ends the challenge, either when the deadline passes or when the player ends it early. It
	/// freezes the galaxy value and fixes the reward tier.
	/// </summary>
	public void ChallengeEnd()

	{

		StopCoroutine ("ChallengeFunction");
		challengeActiveBool = false;
		// Must be set before CalculateChallengeReward below, so that the tier comes from
		// endGalaxyValue and not the live value.
		challengeRewardReady = true;
		// If the progress panel is showing, swap End Early for Claim now instead of waiting for
		// the next refresh.
		if (challengeProgressPanelOpen) 
		{
			ChallengeEndEarlyAreYouSurePanelClose ();
			challengeRewardClaimButtonObject.SetActive (true);
			endChallengeEarlyButtonObject.SetActive (false);
		}
		// The total is recalculated first so the frozen value is current.
		homebase.CalculateGalaxyTotalValue ();
		endGalaxyValue = homebase.galaxyTotalValue;
		CalculateChallengeReward ();

	}

	/// <summary>
	/// Picks the tier by the power of ten of the galaxy value. Tier 0 is below 1 million, and each
	/// tenfold step adds one tier, up to tier 19 at 1e24 and above. For example, 3.5e9 falls in
	/// [1e9, 1e10), so tier 4 gives 4 badges and 20 dark matter, and the next tier would give 5 and
	/// 25.
	/// </summary>
	public void CalculateChallengeReward()

	{
		// The live total is refreshed even when the frozen value is used, because
		// ChallengeProgressPanelUpdate shows it right after this call.
		homebase.CalculateGalaxyTotalValue ();

		if (challengeRewardReady == true) 

		{
			galaxyValueTemp = endGalaxyValue;
		}
		else 
		{
			galaxyValueTemp = homebase.galaxyTotalValue;
		}


		// Values below one million, including zero and negatives, earn nothing.
		if (galaxyValueTemp < 1000000) 

		{
			badgeRewardCount = 0;
			darkMatterRewardCount = 0;
			nextTierBadgeReward = 1;
			nextTierDarkMatterReward = 5;
			currentTierGalaxyValueString = "$ 0";
			nextTierGalaxyString = "$ 1 Mil";
			currentChallengeTier = 0;

		}

		else if (galaxyValueTemp >= 1000000 && galaxyValueTemp < 10000000) 

		{
			badgeRewardCount = 1;
			darkMatterRewardCount = 5;
			nextTierBadgeReward = 2;
			nextTierDarkMatterReward = 10;
			currentTierGalaxyValueString = "$ 1 Mil";
			nextTierGalaxyString = "$ 10 Mil";
			currentChallengeTier = 1;
		} 
		else if (galaxyValueTemp >= 10000000 && galaxyValueTemp < 100000000) 

		{
			badgeRewardCount = 2;
			darkMatterRewardCount = 10;
			nextTierBadgeReward = 3;
			nextTierDarkMatterReward = 15;
			currentTierGalaxyValueString = "$ 10 Mil";
			nextTierGalaxyString = "$ 100 Mil";
			currentChallengeTier = 2;
		}
		else if (galaxyValueTemp >= 100000000 && galaxyValueTemp < 1000000000) 

		{
			badgeRewardCount = 3;
			darkMatterRewardCount = 15;
			nextTierBadgeReward = 4;
			nextTierDarkMatterReward = 20;
			currentTierGalaxyValueString = "$ 100 Mil";
			nextTierGalaxyString = "$ 1 Bil";
			currentChallengeTier = 3;
		}
		else if (galaxyValueTemp >= 1000000000 && galaxyValueTemp < 10000000000) 

		{
			badgeRewardCount = 4;
			darkMatterRewardCount = 20;
			nextTierBadgeReward = 5;
			nextTierDarkMatterReward = 25;
			currentTierGalaxyValueString = "$ 1 Bil";
			nextTierGalaxyString = "$ 10 Bil";
			currentChallengeTier = 4;
		}
		else if (galaxyValueTemp >= 10000000000 && galaxyValueTemp < 100000000000) 

		{
			badgeRewardCount = 5;
			darkMatterRewardCount = 25;
			nextTierBadgeReward = 6;
			nextTierDarkMatterReward = 30;
			currentTierGalaxyValueString = "$ 10 Bil";
			nextTierGalaxyString = "$ 100 Bil";
			currentChallengeTier = 5;
		}
		else if (galaxyValueTemp >= 100000000000 && galaxyValueTemp < 1000000000000) 

		{
			badgeRewardCount = 6;
			darkMatterRewardCount = 30;
			nextTierBadgeReward = 7;
			nextTierDarkMatterReward = 40;
			currentTierGalaxyValueString = "$ 100 Bil";
			nextTierGalaxyString = "$ 1 Tri";
			currentChallengeTier = 6;
		}
		else if (galaxyValueTemp >= 1000000000000 && galaxyValueTemp < 10000000000000) 

		{
			badgeRewardCount = 7;
			darkMatterRewardCount = 40;
			nextTierBadgeReward = 8;
			nextTierDarkMatterReward = 50;
			currentTierGalaxyValueString = "$ 1 Tri";
			nextTierGalaxyString = "$ 10 Tri";
			currentChallengeTier = 7;
		}
		else if (galaxyValueTemp >= 10000000000000 && galaxyValueTemp < 100000000000000) 

		{
			badgeRewardCount = 8;
			darkMatterRewardCount = 50;
			nextTierBadgeReward = 9;
			nextTierDarkMatterReward = 60;
			currentTierGalaxyValueString = "$ 10 Tri";
			nextTierGalaxyString = "$ 100 Tri";
			currentChallengeTier = 8;
		}
		else if (galaxyValueTemp >= 100000000000000 && galaxyValueTemp < 1000000000000000) 

		{
			badgeRewardCount = 9;
			darkMatterRewardCount = 60;
			nextTierBadgeReward = 10;
			nextTierDarkMatterReward = 70;
			currentTierGalaxyValueString = "$ 100 Tri";
			nextTierGalaxyString = "$ 1 q";
			currentChallengeTier = 9;
		}
		else if (galaxyValueTemp >= 1000000000000000 && galaxyValueTemp < 10000000000000000) 

		{
			badgeRewardCount = 10;
			darkMatterRewardCount = 70;
			nextTierBadgeReward = 11;
			nextTierDarkMatterReward = 80;
			currentTierGalaxyValueString = "$ 1 q";
			nextTierGalaxyString = "$ 10 q";
			currentChallengeTier = 10;
		}
		else if (galaxyValueTemp >= 10000000000000000 && galaxyValueTemp < 100000000000000000) 

		{
			badgeRewardCount = 11;
			darkMatterRewardCount = 80;
			nextTierBadgeReward = 12;
			nextTierDarkMatterReward = 90;
			currentTierGalaxyValueString = "$ 10 q";
			nextTierGalaxyString = "$ 100 q";
			currentChallengeTier = 11;
		}
		else if (galaxyValueTemp >= 100000000000000000 && galaxyValueTemp < 1000000000000000000) 

		{
			badgeRewardCount = 12;
			darkMatterRewardCount = 90;
			nextTierBadgeReward = 13;
			nextTierDarkMatterReward = 100;
			currentTierGalaxyValueString = "$ 100 q";
			nextTierGalaxyString = "$ 1 Q";
			currentChallengeTier = 12;
		}
		else if (galaxyValueTemp >= 1000000000000000000 && galaxyValueTemp < 10000000000000000000) 

		{
			badgeRewardCount = 13;
			darkMatterRewardCount = 100;
			nextTierBadgeReward = 14;
			nextTierDarkMatterReward = 115;
			currentTierGalaxyValueString = "$ 1 Q";
			nextTierGalaxyString = "$ 10 Q";
			currentChallengeTier = 13;
		}
		else if (galaxyValueTemp >= 10000000000000000000 && galaxyValueTemp < 1e+20) 

		{
			badgeRewardCount = 14;
			darkMatterRewardCount = 115;
			nextTierBadgeReward = 15;
			nextTierDarkMatterReward = 130;
			currentTierGalaxyValueString = "$ 10 Q";
			nextTierGalaxyString = "$ 100 Q";
			currentChallengeTier = 14;
		}
		else if (galaxyValueTemp >= 1e+20 && galaxyValueTemp < 1e+21) 

		{
			badgeRewardCount = 15;
			darkMatterRewardCount = 130;
			nextTierBadgeReward = 16;
			nextTierDarkMatterReward = 145;
			currentTierGalaxyValueString = "$ 100 Q";
			nextTierGalaxyString = "$ 1 s";
			currentChallengeTier = 15;
		}
		else if (galaxyValueTemp >= 1e+21 && galaxyValueTemp < 1e+22) 

		{
			badgeRewardCount = 16;
			darkMatterRewardCount = 145;
			nextTierBadgeReward = 17;
			nextTierDarkMatterReward = 160;
			currentTierGalaxyValueString = "$ 1 s";
			nextTierGalaxyString = "$ 10 s";
			currentChallengeTier = 16;
		}
		else if (galaxyValueTemp >= 1e+22 && galaxyValueTemp < 1e+23) 

		{
			badgeRewardCount = 17;
			darkMatterRewardCount = 160;
			nextTierBadgeReward = 18;
			nextTierDarkMatterReward = 180;
			currentTierGalaxyValueString = "$ 10 s";
			nextTierGalaxyString = "$ 100 s";
			currentChallengeTier = 17;
		}
		else if (galaxyValueTemp >= 1e+23 && galaxyValueTemp < 1e+24) 

		{
			badgeRewardCount = 18;
			darkMatterRewardCount = 180;
			nextTierBadgeReward = 19;
			nextTierDarkMatterReward = 200;
			currentTierGalaxyValueString = "$ 100 s";
			nextTierGalaxyString = "$ 1 S";
			currentChallengeTier = 18;
		}
		else if (galaxyValueTemp >= 1e+24 ) 

		{
			badgeRewardCount = 19;
			darkMatterRewardCount = 200;
			nextTierBadgeReward = 20;
			nextTierDarkMatterReward = 240;
			currentTierGalaxyValueString = "$ 1 S (Max)";
			nextTierGalaxyString = "$ Max";
			currentChallengeTier = 19;
		}

	}

	/// <summary>
	/// Claims the reward for the tier last set by CalculateChallengeReward.
	/// </summary>
	public void RewardCollect()
	
{
		homebase.darkMatter = homebase.darkMatter + darkMatterRewardCount;
		uiManager.DarkMatterUpdate ();
		challengeRewardReady = false;
		// Hiding the button and setting lastChallengeFinishedTime below let
		// ChallengeCheckerFunction start the 72-hour cooldown, because both flags are now false.
		challengeUpperButtonObject.SetActive (false);
		challengesCompleted = challengesCompleted + 1;

		if (currentChallengeTier > bestChallengeTier) 

		{
			bestChallengeTier = currentChallengeTier;
		}

		progressTimeRemainingText.text = "Times Up!";

		ChallengeProgressPanelClose ();
		// The star panel is opened before BadgesPick, so the BadgeAssign coroutine it starts
		// reveals tiles on a visible panel.
		StarPanelOpen ();
		BadgesPick ();
		lastChallengeFinishedTime = DateTime.Now;
	}

	public void ChallengeProgressPanelUpdateStart()

	{
		StartCoroutine ("ChallengeProgressPanelUpdateFunction");
	}

	public IEnumerator ChallengeProgressPanelUpdateFunction() 
		
	{
		while (true) 

		{
			ChallengeProgressPanelUpdate ();
			yield return timer;
		}
	}

	/// <summary>
	/// Called once a second while the progress panel is open. It recomputes the tier and refreshes
	/// every field on the panel.
	/// </summary>
	public void ChallengeProgressPanelUpdate()

	{

		CalculateChallengeReward ();
		// A negative span means the deadline has passed.
		challengeTimeRemaining = challengeEndTime - DateTime.Now;
		if ((challengeTimeRemaining.Ticks > 0) && (challengeRewardReady == false)) 

		{
			// Shows the remaining span as a time of day, so 5 h 3 min 2 s left reads "05:03:02".
			progressTimeRemainingText.text = "" + new System.DateTime (challengeTimeRemaining.Ticks).ToString ("HH:mm:ss");
		} 
		else 
		{
			progressTimeRemainingText.text = "Times Up!";
		}
		// Always shows the live galaxy value, even after the tier has been frozen at ChallengeEnd.
		progressCurrentGalaxyValueText.text = "$ " + Converter.Instance.GetNumberIntoString (homebase.galaxyTotalValue, false, false);
		currentTierGalaxyValueText.text = currentTierGalaxyValueString;
		nextTierGalaxyValueText.text = nextTierGalaxyString;
		currentTierDarkMatter.text = darkMatterRewardCount.ToString ();
		nextTierDarkMatter.text = nextTierDarkMatterReward.ToString ();
		currentTierBadges.text = badgeRewardCount.ToString ();
		nextTierBadges.text = nextTierBadgeReward.ToString ();

		// During a challenge only End Early is offered, and after it ends only Claim.
		if (challengeRewardReady == false) 

		{
			endChallengeEarlyButtonObject.SetActive(true);
			challengeRewardClaimButtonObject.SetActive (false);
		} 
		else 
		{
			endChallengeEarlyButtonObject.SetActive(false);
			challengeRewardClaimButtonObject.SetActive (true);
		}
	}

	public void ChallengeProgressPanelUpdateStop()

	{
		StopCoroutine ("ChallengeProgressPanelUpdateFunction");
	}

	/// <summary>
	/// Fills the prize details for the sell confirmation. The base part is the current galaxy
	/// points divided by prestigeRewardBenefit[7], and the bonus is the rest. For example, 300
	/// points with a divisor of 1.5 gives a base of 200, a bonus of 100 and a total of 300.
	/// </summary>
	public void ChallengeSellGalaxyCalc()
	{

		prestige.CalculateGalaxyValue ();
		galaxyValueForSellGalaxyText.text = "$ " + Converter.Instance.GetNumberIntoString (homebase.galaxyTotalValue, false, false);
		baseDarkMatterRewardText.text = (prestige.prestigePointsGalaxyCurrent/prestige.prestigeRewardBenefit[7]).ToString ("f0");
		prestigeRewardCreditBonusText.text = ((Mathf.RoundToInt(prestige.prestigePointsGalaxyCurrent  - prestige.prestigePointsGalaxyCurrent/prestige.prestigeRewardBenefit[7]))).ToString("f0");
		totalDarkMatterRewardText.text = prestige.prestigePointsGalaxyCurrent.ToString ("f0");
	}

	/// <summary>
	/// Gives out badgeRewardCount badges, one random draw at a time. It retries any draw that fails
	/// the eligibility check, then saves and refreshes resource values.
	/// </summary>
	public void BadgesPick()

	{
		if (badgeRewardCount > 0) 

		{
			int i = 0;

			int k = 0;
			starResourcesChosen = 0;
			bool drawCounts = false;

			for (int j = 0; j < homebase.resourceDiscovered.Length; j++) 

			{
				// Resets counts across the full resource range, since the display reads only this
				// draw's counts.
				badgePickInt [j] = 0;
			}


			homebase.CalculateMaxResources ();

			while (i < badgeRewardCount) 

			{

				// The index is drawn across all resources. Indices below 30 form the first group,
				// 30 to 69 the second, and 70 and up the third; each group has its own unlock
				// limit.
				k = UnityEngine.Random.Range (0, (homebase.resourceDiscovered.Length));

				if (k < 30) 

				{
					// Indices 0 to 4 are always eligible, and others only below
					// maxOreUnlockedOnce.
					if ((k < homebase.maxOreUnlockedOnce) || (k == 0) || (k < 5)) {
						drawCounts = true;
					}
				} 
				else if ((k >= 30) && (k < 70)) 

				{
					// Indices 30 to 34 are always eligible, and others in this group only below
					// maxAlloyUnlockedOnce.
					if ((k < homebase.maxAlloyUnlockedOnce) || (k < 35)) {
						drawCounts = true;
					}
				} 
				else if (k >= 70) 

				{

					// Indices 70 to 74 are always eligible, and others only below
					// maxItemUnlockedOnce.
					if ((k < homebase.maxItemUnlockedOnce) || (k < 75)) {
						drawCounts = true;
					}
				}

				// Once eight distinct resources have been chosen, every further badge goes to one
				// of those eight, so the star panel never needs more than eight tiles.
				if (starResourcesChosen >= 8) 

				{
					k = starTileNumber [UnityEngine.Random.Range (0, 8)];
					drawCounts = true;


				}

				// A new index is recorded as a tile only on its first badge. For example, with 3
				// badges, draws of 2, 2 and 40 (eligible) leave starTileNumber as [2, 40], counts
				// of 2 and 1, and starResourcesChosen at 2.
				if (drawCounts == true) {

					if (badgePickInt [k] == 0) {
						starTileNumber [starResourcesChosen] = k;
						starResourcesChosen = starResourcesChosen + 1;
					}

					resourceBadges [k] = resourceBadges [k] + 1;
					badgePickInt [k] = badgePickInt [k] + 1;
					i = i + 1;
					drawCounts = false;
				}
			}

			saveLoad.Save ();

			homebase.CalculateResourceActualValueAllActive ();

		}

		// Started even when no badges were earned, so the panel can show the no-badges message.
		StartCoroutine ("BadgeAssign");
	}

	/// <summary>
	/// Hides every tile, waits 0.4 s, then reveals each chosen resource 0.3 s apart, with its
	/// sprite, count and name looked up through starTileNumber.
	/// </summary>
	public IEnumerator BadgeAssign() 

	{
		starPanelNoResourceStarsTextObject.SetActive (false);
		if (badgeRewardCount > 0) {
			for (int i = 0; i < starPanelTile.Length; i++) {
				starPanelTile [i].SetActive (false);
			}

			yield return new WaitForSeconds (.4f);

			for (int i = 0; i < starResourcesChosen; i++) {
				starPanelTile [i].SetActive (true);
				starPanelResourceImage [i].sprite = uiManager.resourceSpriteArray [starTileNumber [i]];
				starPanelStarCountText [i].text = "x" + badgePickInt [starTileNumber [i]];
				starPanelResourceName [i].text = homebase.resourceName [starTileNumber [i]];
				yield return new WaitForSeconds (.3f);
			}
		} 
		else 
		{
			Debug.Log ("Didn't earn any resource badges");
			for (int i = 0; i < starPanelTile.Length; i++) {
				starPanelTile [i].SetActive (false);
			}
			starPanelNoResourceStarsTextObject.SetActive (true);

		}
	}


	public void ChallengeCheckerStart()

	{
		StartCoroutine ("ChallengeCheckerFunction");
	}

	/// <summary>
	/// Polls every 5 s, or every 2 s while the stats panel is open, to decide whether the challenge
	/// button and its dot should show. It only ever turns the button on.
	/// </summary>
	public IEnumerator ChallengeCheckerFunction()

	{
		while (true) 

		{
			// The cooldown applies only after more than one galaxy has been sold. The button
			// returns 72 hours after the last claim.
			if ((challengeActiveBool == false) && (challengeRewardReady == false) && (prestige.galaxiesSold > 1)) 
			{

				nextChallengeAvailableTime = lastChallengeFinishedTime.AddHours(72);
				timespanUntilNextChallengeAvailable = nextChallengeAvailableTime - DateTime.Now;
				if (DateTime.Now > nextChallengeAvailableTime) 
				{
					challengeUpperButtonObject.SetActive (true);
				}

			}

			if (challengeRewardReady == true) 
			{
				challengeUpperButtonObject.SetActive (true);
				challengeButtonDot.SetActive (true);
			}

			// Right after the first galaxy sale, the button appears once the galaxy is worth at
			// least 10 million.
			if ((prestige.galaxiesSold == 1) && (homebase.galaxyTotalValue >= 10000000)) 
			{

				challengeUpperButtonObject.SetActive (true);
			}


			if (uiManager.statsPanelOpenBool == true) 

			{
				// A new wait object is made each pass so the interval can follow whether the stats
				// panel is open.
				timer2 = new UnityEngine.WaitForSeconds (2);
			} 
			else 
			{
				timer2 = new UnityEngine.WaitForSeconds (5);
			}

			yield return timer2;
		}
	}

	public void ChallengeCheckerStop()

	{
		StopCoroutine ("ChallengeCheckerFunction");

	}

	public void ActivateChallengeButton()

	{
		challengeUpperButtonObject.SetActive (true);
	}

	//debugging
	public void MoveForward24Hours()
	{
		// Shifts both the deadline and the last finish back a day, advancing the challenge timer
		// and the cooldown together. A date never set is left, as it cannot go back a day.
		if (challengeEndTime != DateTime.MinValue)
			challengeEndTime = challengeEndTime.AddDays (-1);
		if (lastChallengeFinishedTime != DateTime.MinValue)
			lastChallengeFinishedTime = lastChallengeFinishedTime.AddHours (-24);
	}

	/// <summary>
	/// Sets the flag that StartChallenge reads to choose the double sale, and replaces the
	/// confirmation with the double-credits panel. The quoted amount is twice the current galaxy
	/// points.
	/// </summary>
	public void DoubleCreditsPanelOpen()

	{
		doubleCreditsBool = true;
		doubleCreditsPanel.SetActive (true);
		challengeStartAreYouSurePanel.SetActive (false);
		challengeStartAreYouSureOpen = false;
		doubleCreditsAmountText.text = "Selling your galaxy for double credits earns you " + prestige.prestigePointsGalaxyCurrent * 2 + " credits \n\nYou will spend 100 dark matter";
	}

	public void DoubleCreditsPanelClose()

	{
		// Backing out clears the flag, so confirming afterwards sells at normal credits.
		doubleCreditsBool = false;
		doubleCreditsPanel.SetActive (false);
		challengeStartAreYouSurePanel.SetActive (true);

	}

	/// <summary>
	/// While a challenge is running or a reward is unclaimed, the button opens the progress panel;
	/// otherwise it opens the start panel. Either way the notification dot is cleared.
	/// </summary>
	public void ChallengeButtonTap() 

	{
		if (challengeRewardReady == true || challengeActiveBool == true)
		{
			ChallengeProgressPanelOpen ();
		} 
		else
		{
			ChallengeStartPanelOpen ();
		}
		challengeButtonDot.SetActive (false);
	}

	public void ChallengeStartPanelOpen()

		{
			uiManager.CloseAll ();
			sounds.Sound0 ();
			challengeStartPanelOpen = true;
			challengeStartPanel.SetActive (true);
			challengeStartSpecificPanel.SetActive (true);
			challengeStartAreYouSurePanel.SetActive (false);
			doubleCreditsPanel.SetActive (false);
			// Opening the start panel always resets any earlier double-credits choice.
			doubleCreditsBool = false;
			// The double-credits option can be used only with at least 100 dark matter.
			if (homebase.darkMatter >= 100)
			{
				challengeDoubleCreditsButton.interactable = true;
			} 
			else 
			{
				challengeDoubleCreditsButton.interactable = false;
			}
		}

		public void ChallengeStartPanelClose()
		{
			sounds.Sound0 ();
			challengeStartPanelOpen = false;
			challengeStartPanel.SetActive (false);
		}

		public void ChallengeProgressPanelOpen()

		{
			uiManager.CloseAll ();
			sounds.Sound0 ();
			challengeProgressPanelOpen = true;
			challengeProgressPanel.SetActive (true);
			challengeProgressSpecificPanel.SetActive (true);
			challengeEndEarlyAreYouSurePanel.SetActive (false);
			ChallengeProgressPanelUpdateStart ();
		}

		public void ChallengeProgressPanelClose()

		{
			sounds.Sound0 ();
			// Stops the refresh coroutine started by ChallengeProgressPanelOpen, so the panel is
			// not updated while hidden.
			ChallengeProgressPanelUpdateStop ();
			challengeProgressPanelOpen = false;
			challengeProgressPanel.SetActive (false);
		}

		public void ChallengePrizeDetailPanelOpen()

		{
			sounds.Sound0 ();
			challengePrizeDetailsPanelOpen = true;
			challengePrizeDetailPanel.SetActive (true);
		}

		public void ChallengePrizeDetailPanelClose()

		{
			sounds.Sound0 ();
			challengePrizeDetailsPanelOpen = false;
			challengePrizeDetailPanel.SetActive (false);
		}

		public void ChallengeStartAreYouSureOpen()

		{
			sounds.Sound0 ();
			challengeStartAreYouSureOpen = true;
			challengeStartAreYouSurePanel.SetActive (true);
			challengeStartSpecificPanel.SetActive (false);
			// The prize figures are recalculated each time the confirmation opens, so they match
			// the galaxy as it is now.
			ChallengeSellGalaxyCalc ();
		}

		public void ChallengeStartAreYouSureClose()

		{
			sounds.Sound0 ();
			challengeStartAreYouSureOpen = false;
			challengeStartAreYouSurePanel.SetActive (false);
			challengeStartSpecificPanel.SetActive (true);
		}

		public void ChallengeEndEarlyAreYouSurePanelOpen()
		
		{
			sounds.Sound0 ();
			challengeProgressSpecificPanel.SetActive (false);
			challengeEndEarlyAreYouSurePanel.SetActive (true);
			challengeEndEarlyAreYouSurePanelOpenBool = true;

		}

		public void ChallengeEndEarlyAreYouSurePanelClose()
		{
			sounds.Sound1 ();
			challengeProgressSpecificPanel.SetActive (true);
			challengeEndEarlyAreYouSurePanel.SetActive (false);
			challengeEndEarlyAreYouSurePanelOpenBool = false;

		}


	public void StarPanelOpen()

	{
		starPanel.SetActive (true);

	}

	public void StarPanelClose()

	{
		starPanel.SetActive (false);
		// The dialogue index must be set before AnimateTextStart, which plays the text at that
		// index.
		dialogue.currentTextInt = 20;
		dialogue.AnimateTextStart ();
	}

	/// <summary>
	/// Sums each resource's running badge count over the resourceDiscovered range and writes the
	/// result to totalBadgesEarned.
	/// </summary>
	public void CalculateTotalBadges()

	{
		totalBadgesEarned = 0;
		for (int i = 0; i < homebase.resourceDiscovered.Length; i++) 

		{

			totalBadgesEarned = totalBadgesEarned + resourceBadges [i];
		}
	}
}
