/*
 * Tracks nine in-game achievement categories, each with seven tiers of requirements and dark
 * matter rewards, and also handles Google Play Games sign-in, platform achievements and a cloud
 * save preview panel. AchievementInitialization fills the tier tables and starts a loop that calls
 * AchievementCheck every five seconds. That method copies progress counters from the other
 * managers into achievementCurrentValue, compares each one with the requirement at its current
 * tier and shows or hides the red dot. ClaimAchievementReward pays out the current tier and
 * advances it. The Google Play panels run polling coroutines, which the matching Close methods end
 * by clearing a flag and stopping them by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Achievements : MonoBehaviour {
	public Homebase homebase;
	public Planets planets;
	public UIManager uiManager;
	public Asteroid asteroid;
	public Smelting smelting;
	public Crafting crafting;
	public Shipments shipments;
	public Sounds sounds;
	public Colonize colonize;
	public Managers managers;
	public Boosts boosts;
	public Rovers rovers;
	public Prestige prestige;
	public Projects projects;
	public GPG_CloudSaveSystem cloudScript;
	public SaveLoad saveLoad;

	//Achievement Data
	public float[,] achievementRequirement = new float[10,7];
	/// <summary>
	/// Latest progress for each category, refilled on every AchievementCheck; the check loop reads
	/// indices 0 through 8, so the array must have at least nine entries.
	/// </summary>
	public float[] achievementCurrentValue;
	/// <summary>
	/// Dark matter paid for each category and tier, indexed the same way as achievementRequirement.
	/// </summary>
	public int[,] achievementReward = new int[10,7];
	/// <summary>
	/// The next unclaimed tier for each category, from 0 to 6; a value of 7 means every tier has
	/// been claimed, and AchievementCheck then skips the category.
	/// </summary>
	public int[] achievementTier;
	public float achievementProgress;
	/// <summary>
	/// Set true by AchievementCheck once a category's current value reaches the requirement for its
	/// tier.
	/// </summary>
	public bool[] achievementRewardAvailable;
	/// <summary>
	/// Reset to false at the start of every check and set true if any category has a claimable
	/// tier; it decides whether achievementRewardAvailableDot is shown.
	/// </summary>
	public bool achievementRewardAvailableIndicator;
	public GameObject achievementRewardAvailableDot;
	public bool googlePlayPanelOpen;

	public bool googlePlayServicesInitiated;
	/// <summary>
	/// When true, InitiateGooglePlayServices and SignIn skip automatic sign-in; it is set by a
	/// failed sign-in, a manual sign-out, or a panel refresh that finds no authenticated user.
	/// </summary>
	public bool googlePlayNoAutoSignIn;
	public Text googlePlaySignInText;
	public Text googleSignInButtonText;
	public Button googleAchievementButton;
	public Button googleCloudSaveButton;
	public GameObject googlePlayPanel;
	public GameObject googlePlayButtonObject;

	//Google Save
	public GameObject cloudSavePanel;
	public bool cloudSavePanelOpenBool;
	public Text[] googleCloudLoadValues;
	//0	Date
	//1 Cash
	//2 Credits
	//3 Galaxies Sold

	//CloudLoadValue
	public float cloudCash;
	public int cloudCredits;
	public int cloudGalaxiesSold;
	public float cloudOresSoldValueTotal;
	public float cloudAlloysSoldValueTotal;
	public float cloudItemsSoldValueTotal;
	public DateTime cloudSaveTimestamp;

	//UI
	public GameObject achievementsPanel;
	public Slider[] achievementProgressSlider;
	public Text[] achievementProgressText;
	public Button[] achievementRewardClaimButton;
	public Text[] achievementRewardText;

	public Image[] achievementStarImage0;
	public Image[] achievementStarImage1;
	public Image[] achievementStarImage2;
	public Image[] achievementStarImage3;
	public Image[] achievementStarImage4;
	public Image[] achievementStarImage5;
	public Image[] achievementStarImage6;
	public Image[] achievementStarImage7;
	public Image[] achievementStarImage8;
	public Image[] achievementStarImage9;

	//Achievement Complete
	public GameObject[] achievementCompleteCoverObject;
	public GameObject[] achievementButtonTopTextObject;
	public GameObject[] achievementButtonDarkMatterObject;

	//Timers
	public WaitForSeconds refreshTimer = new WaitForSeconds(5f);

    /// <summary>
    /// Must run before the first AchievementCheck, because requirement cells that were never filled
    /// read as zero and would count as met at once. Every category pays 5 dark matter at tier 0,
    /// rising by one per tier to 11 at tier 6.
    /// </summary>
    public void AchievementInitialization(){
		//Reach Planets
		achievementRequirement[0,0] = 4f;
		achievementRequirement[0,1] = 10f;
		achievementRequirement[0,2] = 20f;
		achievementRequirement[0,3] = 30f;
		achievementRequirement[0,4] = 40f;
		achievementRequirement[0,5] = 50f;
		achievementRequirement[0,6] = 60f;

		achievementReward[0,0] = 5;
		achievementReward[0,1] = 6;
		achievementReward[0,2] = 7;
		achievementReward[0,3] = 8;
		achievementReward[0,4] = 9;
		achievementReward[0,5] = 10;
		achievementReward[0,6] = 11;

		//Galaxy Value
		achievementRequirement[1,0] = 10000;
		achievementRequirement[1,1] = 250000;
		achievementRequirement[1,2] = 25000000;
		achievementRequirement[1,3] = 1000000000;
		achievementRequirement[1,4] = 100000000000;
		achievementRequirement[1,5] = 10000000000000;
		achievementRequirement[1,6] = 1000000000000000;

		achievementReward[1,0] = 5;
		achievementReward[1,1] = 6;
		achievementReward[1,2] = 7;
		achievementReward[1,3] = 8;
		achievementReward[1,4] = 9;
		achievementReward[1,5] = 10;
		achievementReward[1,6] = 11;

		//Asteroids
		achievementRequirement[2,0] = 5;
		achievementRequirement[2,1] = 25;
		achievementRequirement[2,2] = 100;
		achievementRequirement[2,3] = 250;
		achievementRequirement[2,4] = 500;
		achievementRequirement[2,5] = 1000;
		achievementRequirement[2,6] = 2000;

		achievementReward[2,0] = 5;
		achievementReward[2,1] = 6;
		achievementReward[2,2] = 7;
		achievementReward[2,3] = 8;
		achievementReward[2,4] = 9;
		achievementReward[2,5] = 10;
		achievementReward[2,6] = 11;

		//Shipments
		achievementRequirement[3,0] = 5;
		achievementRequirement[3,1] = 25;
		achievementRequirement[3,2] = 50;
		achievementRequirement[3,3] = 100;
		achievementRequirement[3,4] = 500;
		achievementRequirement[3,5] = 1000;
		achievementRequirement[3,6] = 2500;

		achievementReward[3,0] = 5;
		achievementReward[3,1] = 6;
		achievementReward[3,2] = 7;
		achievementReward[3,3] = 8;
		achievementReward[3,4] = 9;
		achievementReward[3,5] = 10;
		achievementReward[3,6] = 11;

		//Planet Upgrades
		achievementRequirement[4,0] = 1;
		achievementRequirement[4,1] = 5;
		achievementRequirement[4,2] = 10;
		achievementRequirement[4,3] = 25;
		achievementRequirement[4,4] = 50;
		achievementRequirement[4,5] = 100;
		achievementRequirement[4,6] = 250;

		achievementReward[4,0] = 5;
		achievementReward[4,1] = 6;
		achievementReward[4,2] = 7;
		achievementReward[4,3] = 8;
		achievementReward[4,4] = 9;
		achievementReward[4,5] = 10;
		achievementReward[4,6] = 11;

		//Boosts Used
		achievementRequirement[5,0] = 3;
		achievementRequirement[5,1] = 10;
		achievementRequirement[5,2] = 25;
		achievementRequirement[5,3] = 50;
		achievementRequirement[5,4] = 100;
		achievementRequirement[5,5] = 250;
		achievementRequirement[5,6] = 500;

		achievementReward[5,0] = 5;
		achievementReward[5,1] = 6;
		achievementReward[5,2] = 7;
		achievementReward[5,3] = 8;
		achievementReward[5,4] = 9;
		achievementReward[5,5] = 10;
		achievementReward[5,6] = 11;

		//Rover Missions
		achievementRequirement[6,0] = 1;
		achievementRequirement[6,1] = 5;
		achievementRequirement[6,2] = 10;
		achievementRequirement[6,3] = 25;
		achievementRequirement[6,4] = 50;
		achievementRequirement[6,5] = 100;
		achievementRequirement[6,6] = 200;

		achievementReward[6,0] = 5;
		achievementReward[6,1] = 6;
		achievementReward[6,2] = 7;
		achievementReward[6,3] = 8;
		achievementReward[6,4] = 9;
		achievementReward[6,5] = 10;
		achievementReward[6,6] = 11;

		//Prestige
		achievementRequirement[7,0] = 1;
		achievementRequirement[7,1] = 3;
		achievementRequirement[7,2] = 5;
		achievementRequirement[7,3] = 10;
		achievementRequirement[7,4] = 15;
		achievementRequirement[7,5] = 25;
		achievementRequirement[7,6] = 50;

		achievementReward[7,0] = 5;
		achievementReward[7,1] = 6;
		achievementReward[7,2] = 7;
		achievementReward[7,3] = 8;
		achievementReward[7,4] = 9;
		achievementReward[7,5] = 10;
		achievementReward[7,6] = 11;

		//Prestige Upgrades Bought
		achievementRequirement[8,0] = 10;
		achievementRequirement[8,1] = 25;
		achievementRequirement[8,2] = 50;
		achievementRequirement[8,3] = 100;
		achievementRequirement[8,4] = 250;
		achievementRequirement[8,5] = 500;
		achievementRequirement[8,6] = 1000;

		achievementReward[8,0] = 5;
		achievementReward[8,1] = 6;
		achievementReward[8,2] = 7;
		achievementReward[8,3] = 8;
		achievementReward[8,4] = 9;
		achievementReward[8,5] = 10;
		achievementReward[8,6] = 11;

		// Started by name so the coroutine can be addressed by that name; the loop itself never
		// ends.
		this.StartCoroutine("AchievementChecker");
	}

    /// <summary>
    /// Does the platform setup only once per session, with saved games enabled so the cloud save
    /// panel can read from the cloud.
    /// </summary>
    public void InitiateGooglePlayServices() {
        if (!googlePlayServicesInitiated) {
            var config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
            GooglePlayGames.PlayGamesPlatform.Activate();
            // An earlier sign-out or failed sign-in leaves googlePlayNoAutoSignIn true, which
            // keeps startup from prompting again.
            if (!googlePlayNoAutoSignIn) {
                SignIn();
            }
            googlePlayServicesInitiated = true;
        }
        // These run on every call, including repeat calls after setup, so the loading screen is
        // always dismissed.
        saveLoad.loadingScreen.SetActive(false);
        saveLoad.googlePlayLoggingInBool = false;
    }

	/// <summary>
	/// Automatic path: tries only when auto sign-in is allowed and no user is authenticated yet;
	/// the result arrives in SignInCallback.
	/// </summary>
	public void SignIn() {
		if (!googlePlayNoAutoSignIn) {
			if (!GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated) {
				GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(SignInCallback,	false);
				googlePlayNoAutoSignIn = false;
			}
		}
	}

	/// <summary>
	/// The button toggles: it authenticates when signed out, and otherwise signs out, sets the
	/// label text directly and blocks later automatic sign-in.
	/// </summary>
	public void SignInManual() {
		if (!GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated) {
			GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(SignInCallback,	false);
			googlePlayNoAutoSignIn = false;
		} else {
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
			googlePlayNoAutoSignIn = true;
			googleSignInButtonText.text = "Sign In";
			googlePlaySignInText.text = "Not signed in";
		}
	}
		
	/// <summary>
	/// Polled once a second while the panel is open; it keeps the buttons and
	/// googlePlayNoAutoSignIn in step with the real authentication state, so signing out elsewhere
	/// is picked up.
	/// </summary>
	public void GooglePlayGamesPanelUpdate() {
		//Not Signed In
		if (!GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated) {
			googleAchievementButton.interactable = false;
			googleCloudSaveButton.interactable = false;
			googleSignInButtonText.text = "Sign In";
			googlePlaySignInText.text = "Not signed in";
			googlePlayNoAutoSignIn = true;
		} else {
			googleAchievementButton.interactable = true;
			googleCloudSaveButton.interactable = true;
			googleSignInButtonText.text = "Sign Out";
			googlePlaySignInText.text = "Signed in as: " + Social.localUser.userName;
			googlePlayNoAutoSignIn = false;
		}
	}

	/// <summary>
	/// Only the failure branch changes googlePlayNoAutoSignIn, so a failed attempt is not retried
	/// automatically by later SignIn calls.
	/// </summary>
	public void SignInCallback(bool success) {
		if (success) {

			googleSignInButtonText.text = "Sign Out";
			googlePlaySignInText.text = "Signed in as: " + Social.localUser.userName;

		} else {
			googleSignInButtonText.text = "Sign In";
			googlePlaySignInText.text = "Not signed in";
			googlePlayNoAutoSignIn = true;
		}
	}

	public void GooglePlayPanelOpen() {
		googlePlayPanel.SetActive(true);
		googlePlayPanelOpen = true;
		// Started by string name because StopCoroutine with a string only stops coroutines that
		// were started with the same string.
		StartCoroutine("GooglePlayPanelFunction");
	}

	public IEnumerator GooglePlayPanelFunction() {
		// GooglePlayPanelClose clears the flag and stops the loop.
		while(googlePlayPanelOpen) {
			GooglePlayGamesPanelUpdate();
			yield return new WaitForSeconds(1f);
		}
	}

	public void GooglePlayPanelClose() {
		googlePlayPanel.SetActive(false);
		googlePlayPanelOpen = false;
		// Clearing the flag would end the loop on its next pass anyway; StopCoroutine ends it
		// right away instead of after the pending one-second wait.
		StopCoroutine("GooglePlayPanelFunction");
	}

    /// <summary>
    /// Starts two loops: one asks cloudScript to read the cloud file every three seconds, and the
    /// other copies the cloud* fields into the panel texts every second.
    /// </summary>
    public void CloudSavePanelOpen() {
        cloudSavePanel.SetActive(true);
        cloudSavePanelOpenBool = true;
        StartCoroutine("CloudSavePanelUpdateFunction");
        StartCoroutine("CloudSavePanelTextUpdater");
    }

    public IEnumerator CloudSavePanelUpdateFunction() {
        while (cloudSavePanelOpenBool) {
            CloudSavePanelUpdate();
            yield return new WaitForSeconds(3f);
        }
    }

    public IEnumerator CloudSavePanelTextUpdater() {
        while (cloudSavePanelOpenBool) {
            // The cloud* fields shown here are only read in this file, so the texts show whatever
            // values were last stored in them.
            googleCloudLoadValues[0].text = cloudSaveTimestamp.ToString();
            googleCloudLoadValues[1].text = "$ " + Converter.Instance.GetNumberIntoString(cloudCash, false, false);
            // For an int, the "f0" format prints the number with no decimal places.
            googleCloudLoadValues[2].text = cloudCredits.ToString("f0");
            googleCloudLoadValues[3].text = cloudGalaxiesSold.ToString("f0");
            yield return new WaitForSeconds(1f);
        }
    }

    public void CloudSavePanelUpdate() {
        // The flag is set before every read and cleared only in CloudSavePanelClose.
        cloudScript.justCheckingLoadFileBool = true;
        cloudScript.ReadFromCloud();
    }


	public void CloudSavePanelClose() {
		cloudSavePanel.SetActive(false);
		cloudSavePanelOpenBool = false;
		// Both loop flags and justCheckingLoadFileBool are cleared here, so a later ReadFromCloud
		// call runs without the checking flag.
		cloudScript.justCheckingLoadFileBool = false;
		StopCoroutine("CloudSavePanelUpdateFunction");
		StopCoroutine("CloudSavePanelTextUpdater");
	}

	public IEnumerator AchievementChecker() {
		while(true) {
			AchievementCheck();
			// The same cached WaitForSeconds instance is reused on every pass instead of a new one
			// being created each time.
			yield return refreshTimer;

		}
	}

	/// <summary>
	/// Called every five seconds by AchievementChecker and right after each claim.
	/// </summary>
	public void AchievementCheck() {
		//Starting Checking Var
		achievementRewardAvailableIndicator = false;

		//Reaching Planets
		achievementCurrentValue[0] = planets.bestPlanetUnlockedEver + 1;

		//Galaxy Value
		homebase.CalculateGalaxyTotalValue();
		achievementCurrentValue[1] = homebase.galaxyTotalValue;

		//Asteroids
		achievementCurrentValue[2] = asteroid.asteroidsMined;

		//Shipments
		achievementCurrentValue[3] = shipments.shipmentsCompleted;

		//Planet Upgrades
		achievementCurrentValue[4] = colonize.colonizeUpgradeTotalCount;

		//Boosts Used
		boosts.BoostsUsedTotalCalc();
		// BoostsUsedTotalCalc above refreshes this total before it is read.
		achievementCurrentValue[5] = boosts.boostsUsedTotal;

		//Rover Missions
		achievementCurrentValue[6] = rovers.roverMissionsCompleted;

		//Prestige
		achievementCurrentValue[7] = prestige.galaxiesSold;

		//Prestige Upgrades Purchased
		achievementCurrentValue[8] = prestige.prestigeRewardUpgradesPurchased;

		//Checking to see if a reward is available
		for (int i=0;i<9;i++) {
			// This guard is needed because tier 7 would index past the seven requirement columns.
			if (achievementTier[i]<7) {
				// Example: category 3 at tier 1 needs 25; with 30 shipments completed, 30 >= 25
				// marks it claimable.
				if (achievementCurrentValue[i]>=achievementRequirement[i,achievementTier[i]]) {
					achievementRewardAvailable[i] = true;
					achievementRewardAvailableIndicator = true;
				} 

			} 	
		}

		//Check to see if we need to turn on the Red Dot
		if(achievementRewardAvailableIndicator) {
			// Set both ways on every check, so the dot disappears once nothing is claimable.
			achievementRewardAvailableDot.SetActive(true);
		} else {
			achievementRewardAvailableDot.SetActive(false);
		}
	}

	/// <summary>
	/// Pays the category chosen in IntSelect.achievementSelectInt, using the tier it is on now.
	/// </summary>
	public void ClaimAchievementReward() {
		sounds.Sound0();
		// The reward is read before the tier is incremented; for example, category 0 at tier 2
		// pays 7 and then moves to tier 3.
		homebase.darkMatter += achievementReward[IntSelect.achievementSelectInt,achievementTier[IntSelect.achievementSelectInt]];

		uiManager.DarkMatterUpdate();

		//Setting to next tier of reward
		achievementTier[IntSelect.achievementSelectInt]++;

		// Re-checks at once so the red dot and the flags reflect the new tier before the panel is
		// redrawn.
		AchievementCheck();

		uiManager.AchievementPanelUpdateOnce();
		uiManager.achievementStarsFill();

	}

	/// <summary>
	/// Reports 100% progress for each platform achievement whose condition holds, but only while a
	/// user is signed in; each callback just logs whether the report succeeded.
	/// </summary>
	public void GooglePlayAchievementsCheck() {
		if (Social.localUser.authenticated) {
			//Anomaly Eliminated
			if (projects.projectUnlockedBool[15]) {
				// Unlocked by project index 15; the other achievements below use project indices
				// 0, 1, 11, 29 and 2.
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_DELEGATION", 100.0f, (bool success) => {
					Debug.Log("Delegation "+success);
				});
			}

			//1000 Deg C
			if (projects.projectUnlockedBool[0]) {
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_1000_DEG_C", 100.0f, (bool success) => {
					Debug.Log("1000 Deg C "+success);
				});
			}

			//Growing Galaxy
			if (projects.projectUnlockedBool[1]) {
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_GROWING_GALAXY", 100.0f, (bool success) => {
					Debug.Log("Growing Galaxy "+success);
				});
			}

			//Vast Galaxy
			if (projects.projectUnlockedBool[11]) {
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_VAST_GALAXY", 100.0f, (bool success) => {
					Debug.Log("Vast Galaxy "+success);
				});
			}

			//Massive Galaxy
			if (projects.projectUnlockedBool[29]) {
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_MASSIVE_GALAXY", 100.0f, (bool success) => {
					Debug.Log("Massive Galaxy "+success);
				});
			}

			//Crafter
			if (projects.projectUnlockedBool[2]) {
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CRAFTER", 100.0f, (bool success) => {
					Debug.Log("Crafter "+success);
				});
			}

			//Moving On Up
			if (managers.managersPromoted > 0) {
				// This one depends on manager promotions rather than on a project.
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_MOVING_ON_UP", 100.0f, (bool success) => {
					Debug.Log("Moving On Up "+success);
				});
			}

		}
	}

	//Show Achievements
	public void ShowGoogleAchievements() {
		// Only acts on Android; on other platforms the call does nothing.
		if (Application.platform == RuntimePlatform.Android) { 
			if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated) {
				GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
			} else {
				Debug.Log("Cannot show Achievements, not logged in");
			}
		}
	}
		
}
