/*
 * Runs the statistics, achievements, projects, boosts, welcome-back, exit, rover and
 * project-detail panels of the UI manager, reading and sometimes writing state held by shared game
 * components such as homebase, prestige, challenge, boosts, rovers, projects and achievements.
 * Each open method shows its panel, sets an open flag and, where values change over time, starts a
 * refresh coroutine by its string name; the matching close method hides the panel, clears the flag
 * and stops that coroutine by the same name. The refresh coroutines loop forever, or while an open
 * flag holds, yielding refreshTimer4 or a fixed wait between passes. The projects and boosts
 * panels also switch bottom-bar slots 2 and 3 between their active and inactive looks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public partial class UIManager : MonoBehaviour {

	/// <summary>
	/// Refreshes the current-galaxy stats on a loop, writing the founding date once before the loop
	/// begins. StatsPanelClose can stop it by name only if it was started with the string overload
	/// of StartCoroutine.
	/// </summary>
	public IEnumerator StatsPanelCurrentGalaxyUpdate()
	{
		// The founding date is read at index galaxiesSold only while that count is below 200; from
		// 200 on, "Unknown" is shown instead.
		if(prestige.galaxiesSold < 200)
		{
			galaxyFoundedDateText.text = homebase.galaxyFoundedDate[prestige.galaxiesSold].ToString ("MMMMM dd yyyy");
		}
		else{galaxyFoundedDateText.text = "Unknown";}
		
		while(true)
		{
			// Recalculates the galaxy totals before formatting, so the four breakdown values come
			// from the same pass.
			homebase.CalculateGalaxyTotalValue();
			galaxyTotalValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.galaxyTotalValue, false, false);
			allOresValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.allOresValue, false, false);
			allAlloysValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.allAlloysValue, false, false);
			allItemsValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.allItemsValue, false, false);
			allResourcesValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.allResourcesValue, false, false);

			// Before any galaxy has been sold, the age is counted from the first founding date.
			if(prestige.galaxiesSold < 1)
			{
				prestige.mostRecentGalaxySoldDate = homebase.galaxyFoundedDate[0];
			}
			TimeSpan galaxyAgeTimeSpan = DateTime.Now - prestige.mostRecentGalaxySoldDate;
			// The guard keeps negative spans out of the DateTime constructor, which rejects
			// negative ticks. A span of 1 day 3h 4m 5s is shown as "1:03:04:05": the day count,
			// then the time of day that the span's ticks map to.
			if(galaxyAgeTimeSpan.Ticks > 0)
			{
				statsGalaxyAgeText.text = galaxyAgeTimeSpan.Days.ToString("d") + ":" + new DateTime(galaxyAgeTimeSpan.Ticks).ToString("HH:mm:ss");
			}
			yield return refreshTimer4;
		}
	}

	/// <summary>
	/// Refreshes the all-time stats on a loop. The counters and max idle time above the loop are
	/// written only once per start, while galaxy value, challenge status, badges and the daily-gift
	/// timer refresh every tick.
	/// </summary>
	public IEnumerator StatsPanelLegacyUpdate()
	{
		statsGameStartedText.text = homebase.galaxyFoundedDate[0].ToString("MMMMM dd yyyy");
		statsGalaxiesSold.text = prestige.galaxiesSold.ToString("#,###0");
		asteroidsMinedText.text = asteroid.asteroidsMined.ToString("#,###0"); 
		statsPlanetsColonized.text = colonize.colonizeUpgradeTotalCount.ToString("#,###0"); 
		statsCreditsEarned.text = prestige.prestigePointsEarned.ToString("#,###0"); 
		// Idle time is held in seconds and shown in whole minutes, so 7200 appears as "120 Min".
		statsMaxIdleTimeText.text = Mathf.RoundToInt(homebase.maxIdleTime/60).ToString("f0") + " Min";
		while(true)
		{
			homebase.CalculateGalaxyTotalValue();
			prestige.AllGalaxiesValueCalc();
			statsAllGalaxiesValue.text = "$" + Converter.Instance.GetNumberIntoStringDouble(prestige.allGalaxiesValue);

			// Picks the first matching challenge state in order: fewer than two galaxies sold, a
			// cooldown still running, a challenge underway, or otherwise ready.
			if(prestige.galaxiesSold < 2)
			{
				statsNextChallengeTimeText.text = "Not Available Yet";
			}
			else if(challenge.timespanUntilNextChallengeAvailable.Ticks > 0)
			{
				statsNextChallengeTimeText.text = challenge.timespanUntilNextChallengeAvailable.Days.ToString("d") + ":" + new DateTime(challenge.timespanUntilNextChallengeAvailable.Ticks).ToString("HH:mm:ss");		
			}
			else if(challenge.challengeActiveBool)
			{
				statsNextChallengeTimeText.text = "Challenge In Progress";
			}
			else
			{
				statsNextChallengeTimeText.text = "Challenge Ready";
			}
			challenge.CalculateTotalBadges();
			statsChallengeBadgesText.text = challenge.totalBadgesEarned.ToString ("f0");
			statsChallengeBestTierText.text = challenge.bestChallengeTier.ToString("f0");
			// Recomputes the span until the next gift here, so the value written to dailyGift is
			// current on every tick.
			dailyGift.dailyGiftNextGiftTimespan = dailyGift.dailyGiftNextGiftAvailableTime - DateTime.Now;
			if(dailyGift.dailyGiftNextGiftTimespan.Ticks > 0)
			{
				// Shows only the hours, minutes and seconds part of the span, with the same
				// positive-ticks guard as above.
				statsTimeUntilDailyGiftText.text = "" +  new DateTime(dailyGift.dailyGiftNextGiftTimespan.Ticks).ToString("HH:mm:ss");
			}
			else{statsTimeUntilDailyGiftText.text = "Ready";}
			yield return refreshTimer4;
		}
	}

	/// <summary>
	/// Fills up to 100 past-galaxy tiles from the sold-galaxy history, and it runs only when
	/// called, not on a loop.
	/// </summary>
	public void StatsPanelPastGalaxiesUpdate()
	{
		// Below 100 sales, tile i shows sale i, so the oldest sale comes first.
		if(prestige.galaxiesSold < 100)
		{
			for(int i = 0; i < prestige.galaxiesSold; i++)
			{
				statsPastGalaxyTile[i].SetActive(true);
				statsPastGalaxyDateText[i].text = prestige.previousGalaxySoldDate[i].ToString("MMMMM dd yyyy");
				statsPastGalaxyValueText[i].text = "$" + Converter.Instance.GetNumberIntoString(prestige.previousGalaxyValue[i], false, false);
			}
		}
		else if(prestige.galaxiesSold >= 100 && prestige.galaxiesSold < 200)
		{
			// From 100 to 199 sales, tile i shows sale galaxiesSold-i-1, which puts the newest
			// first. With 150 sold, tile 0 shows sale 149 and tile 99 shows sale 50.
			for(int i = 0; i < 100; i++)
			{
				statsPastGalaxyTile[i].SetActive(true);
				statsPastGalaxyDateText[i].text = prestige.previousGalaxySoldDate[prestige.galaxiesSold - i - 1].ToString("MMMMM dd yyyy");
				statsPastGalaxyValueText[i].text = "$" + Converter.Instance.GetNumberIntoString(prestige.previousGalaxyValue[prestige.galaxiesSold - i - 1], false, false);
			}
		}
		else
		{
			// From 200 sales on, tiles show entries 199 down to 100 of the history.
			for(int i = 0; i < 100; i++)
			{
				statsPastGalaxyTile[i].SetActive(true);
				statsPastGalaxyDateText[i].text = prestige.previousGalaxySoldDate[200 - i - 1].ToString("MMMMM dd yyyy");
				statsPastGalaxyValueText[i].text = "$" + Converter.Instance.GetNumberIntoString(prestige.previousGalaxyValue[200 - i - 1], false, false);
			}
		}
	}

	public void StatsPanelClose()
	{
		sounds.Sound1();
		statsPanel.SetActive(false);
		// These stop only instances that were started by string name.
		StopCoroutine ("StatsPanelCurrentGalaxyUpdate");
		StopCoroutine ("StatsPanelLegacyUpdate");
		statsPanelOpenBool = false;
	}
	
	/// <summary>
	/// Runs AchievementCheck before the first refresh so the panel opens on up-to-date tiers.
	/// </summary>
	public void AchievementsPanelOpen()
	{
		sounds.Sound0();
		CloseAll();
		achievements.achievementsPanel.SetActive(true);
		achievementsPanelOpenBool = true;
		achievements.AchievementCheck();
		StartCoroutine("AchievementPanelUpdate");
	}

	public IEnumerator AchievementPanelUpdate()
	{
		while(true)
		{
			AchievementPanelUpdateOnce();
			yield return refreshTimer4;
		}
	}

	/// <summary>
	/// Each of the 9 achievements has tiers 0 to 6, and a tier of 7 or more means it is complete.
	/// Progress is the current value divided by the requirement for the current tier. The claim
	/// button is enabled only when that ratio reaches 1.
	/// </summary>
	public void AchievementPanelUpdateOnce()
	{
			for(int i = 0; i < 9; i++)
			{
				if(achievements.achievementTier[i] < 7)
				{
					// Progress is kept in one shared field and overwritten for each achievement,
					// so it is valid only within this pass of the loop.
					achievements.achievementProgress = achievements.achievementCurrentValue[i]/achievements.achievementRequirement[i, achievements.achievementTier[i]];
					achievements.achievementProgressSlider[i].value = achievements.achievementProgress;
					achievements.achievementRewardText[i].text = "x " + achievements.achievementReward[i, achievements.achievementTier[i]].ToString("f0");
					achievements.achievementProgressText[i].text = Converter.Instance.GetNumberIntoString(achievements.achievementCurrentValue[i], false, false) + " / " + Converter.Instance.GetNumberIntoString(achievements.achievementRequirement[i, achievements.achievementTier[i]],false, false);
					 if(achievements.achievementProgress >= 1)
					{
						achievements.achievementRewardClaimButton[i].interactable = true;
					}
					else
					{
						achievements.achievementRewardClaimButton[i].interactable = false;
					}
				}
				else
				{
					achievements.achievementProgressSlider[i].value = 1;
					achievements.achievementProgressText[i].text = "COMPLETE";
					achievements.achievementRewardClaimButton[i].interactable = false;
					achievements.achievementButtonTopTextObject[i].SetActive(false);
					achievements.achievementButtonDarkMatterObject[i].SetActive(false);
				}
			}
	}

	/// <summary>
	/// Colours star i of an achievement bright blue when its tier is above i, so tier 3 lights
	/// stars 0, 1 and 2. Stars are only ever set to bright blue here and never reset.
	/// </summary>
	public void achievementStarsFill()
	{
		for(int j = 0; j < 9; j++)
		{
			for(int i = 0; i < 7; i++)
			{
				if(achievements.achievementTier[0] > i)
				{
					achievements.achievementStarImage0[i].color = brightBlueColor;
				}
				if(achievements.achievementTier[1] > i)
				{
					achievements.achievementStarImage1[i].color = brightBlueColor;
				}
				if(achievements.achievementTier[2] > i)
				{
					achievements.achievementStarImage2[i].color = brightBlueColor;
				}
				if(achievements.achievementTier[3] > i)
				{
					achievements.achievementStarImage3[i].color = brightBlueColor;
				}
				if(achievements.achievementTier[4] > i)
				{
					achievements.achievementStarImage4[i].color = brightBlueColor;
				}
				if(achievements.achievementTier[5] > i)
				{
					achievements.achievementStarImage5[i].color = brightBlueColor;
				}
				if(achievements.achievementTier[6] > i)
				{
					achievements.achievementStarImage6[i].color = brightBlueColor;
				}
				if(achievements.achievementTier[7] > i)
				{
					achievements.achievementStarImage7[i].color = brightBlueColor;
				}
				if(achievements.achievementTier[8] > i)
				{
					achievements.achievementStarImage8[i].color = brightBlueColor;
				}
			}
			// A tier above 6 means all seven stars are earned, so the completion cover is shown.
			if(achievements.achievementTier[j] > 6)
			{
				achievements.achievementCompleteCoverObject[j].SetActive(true);
			}
		}
	}

	public void AchievementsPanelClose()
	{
		sounds.Sound1();
		achievements.achievementsPanel.SetActive(false);
		StopCoroutine("AchievementPanelUpdate");
		achievementsPanelOpenBool = false;
	}

	/// <summary>
	/// Works as a toggle: pressing while the panel is open closes it.
	/// </summary>
	public void ProjectPanelOpen()
	{
		if(projectPanelOpenBool)
		{
			ProjectPanelClose();
		}
		else
		{
			CloseAll();
			sounds.Sound0();
			projectPanelOpenBool = true;
			projectsPanel.SetActive(true);
			bottomBarButtonImage[2].sprite = bottomBarActiveButtonSprite;
			bottomBarActiveIcon[2].SetActive(true);
			bottomBarInactiveIcon[2].SetActive(false);
			// Available projects and their costs are worked out before the refresh coroutine
			// starts, so the first pass has current data.
			projects.DetermineAvailableProjects();
			projects.ProjectCostCalcAll();
			StartCoroutine("ProjectPanelUpdate");
			CloseAllOtherMainPanels();
			bottomBarButtonArrowObject[2].SetActive(false);
		}
	}

	public void ProjectPanelClose()
	{
		sounds.Sound1();
		// The detail panel is closed first so its own coroutine and flag are cleared along with
		// the parent panel.
		if(projectDetailPanelOpenBool)
		{
			ProjectDetailPanelClose();
		}
		homebase.RoundAllResourceCounts();
		projectsPanel.SetActive(false);
		projectPanelOpenBool = false;
		bottomBarButtonImage[2].sprite = bottomBarInactiveButtonSprite;
		bottomBarActiveIcon[2].SetActive(false);
		bottomBarInactiveIcon[2].SetActive(true);
		StopCoroutine("ProjectPanelUpdate");
	}

	/// <summary>
	/// Colours each project tile: green when unlocked, white when available, bright blue when
	/// available and every one of its three resource requirements is met, and grey with a cover
	/// when unavailable.
	/// </summary>
	public IEnumerator ProjectPanelUpdate()
	{
		while(true)
		{
			projects.DetermineAvailableProjects();
			for(int i = 0; i < projectButtonCover.Length; i++)
			{
				if(projects.projectUnlockedBool[i])
				{
					projectBGImage[i].color = greenColor;
					projectButtonCover[i].SetActive(false);
				}
				else if(projects.projectAvailableBool[i])
				{
					projectBGImage[i].color = whiteColor;
					projectButtonCover[i].SetActive(false);
					projectButton[i].interactable = true;
					// Each project lists three resource slots, and row i of resourceNumber and
					// resourceCountRequired gives the resource index and amount needed for each.
					if((homebase.resourceCount[projects.resourceNumber[i,0]] >= projects.resourceCountRequired[i,0]) && (homebase.resourceCount[projects.resourceNumber[i,1]] >= projects.resourceCountRequired[i,1]) && (homebase.resourceCount[projects.resourceNumber[i,2]] >= projects.resourceCountRequired[i,2]))
					{	   
						projectBGImage[i].color = brightBlueColor;
						projectButtonCover[i].SetActive(false);
					}
				}
				 else
				{
					projectBGImage[i].color = greyInactiveTextColor;
					projectButtonCover[i].SetActive(true);
				}
			}
			yield return refreshTimer4;
		}
	}
	
	/// <summary>
	/// Works as a toggle like the projects panel. Boost slots 0 to 3 are updated by
	/// BoostPanelUpdate, while slot 4, the ad boost, is handled here.
	/// </summary>
	public void BoostPanelOpen()
	{
		if(boostPanelOpenBool)
		{
			BoostPanelClose();
		}
		else{
			CloseAll();
			bottomBarButtonArrowObject[3].SetActive(false);
			sounds.Sound0();
			boostPanelOpenBool = true;
			boostPanel.SetActive(true);
			bottomBarButtonImage[3].sprite = bottomBarActiveButtonSprite;
			bottomBarActiveIcon[3].SetActive(true);
			bottomBarInactiveIcon[3].SetActive(false);
			BoostPanelUpdate();
			// Each boost that is already running gets a countdown coroutine, and that coroutine
			// disables its button.
			if(boosts.planetBoostActive)
			{
				StartCoroutine("BoostPanelPlanetBoostUpdate");
			}
			// The production boost, slot 3, needs project 0 unlocked; without it the button is
			// disabled whether or not the boost is running.
			if(projects.projectUnlockedBool[0])
			{
				if(boosts.productionBoostActive)
				{
					StartCoroutine("BoostPanelProductionBoostUpdate");
				}
			}
			else
			{
				boostButton[3].interactable = false;
			}

			if(boosts.adBoostActive && !homebase.disableAdsUnlockedBool)
			{
				boostButton[4].interactable = false;
				StartCoroutine("BoostPanelAdBoostUpdate");
			}
			else if(homebase.disableAdsUnlockedBool)
			{
				boosts.adBoostAlwaysActiveTextObject.SetActive(true);
				adBoostTimeTextObject.SetActive(false);
				boostButton[4].interactable = false;
				boostCostObject[4].SetActive(false);
				boostFreeBoostTextObject[4].SetActive(false);
			}
			else
			{
				boostButton[4].interactable = true;
			}
			CloseAllOtherMainPanels();

		}

	}

	/// <summary>
	/// A boost button is enabled when the player can afford it in dark matter or has free uses
	/// left, and free uses replace the cost label with a "Free (n)" count.
	/// </summary>
	public void BoostPanelUpdate()
	{
		for(int i = 0; i < 4; i++)
		{
			if(homebase.darkMatter >= boosts.boostCost[i] || boosts.freeBoostsRemaining[i] > 0)
			{
				boostButton[i].interactable = true;
			}
			else
			{
				boostButton[i].interactable = false;
			}

			if(boosts.freeBoostsRemaining[i] > 0)
			{
				boostCostObject[i].SetActive(false);
				boostFreeBoostTextObject[i].SetActive(true);
				boostFreeBoostText[i].text = "Free (" + boosts.freeBoostsRemaining[i] + ")";
			}
			else
			{
				boostCostObject[i].SetActive(true);
				boostFreeBoostTextObject[i].SetActive(false);
			}
		}
		// A running boost hides its cost and free labels.
		if(boosts.planetBoostActive)
		{
			boostCostObject[2].SetActive(false);
			boostFreeBoostTextObject[2].SetActive(false);
		}
		if(boosts.productionBoostActive)
		{
			boostCostObject[3].SetActive(false);
			boostFreeBoostTextObject[3].SetActive(false);
			productionBoostTimeTextObject.SetActive(true);
		}
		if(boosts.adBoostActive && !homebase.disableAdsUnlockedBool)
		{
			boostCostObject[4].SetActive(false);
			boostFreeBoostTextObject[4].SetActive(false);
			adBoostTimeTextObject.SetActive(true);
		}

		homebase.CalculateGalaxyTotalValue();
		// The windfall is 10% of galaxy value once bestPlanetUnlocked is above 4, and 16% before
		// that; a galaxy value of 1,000,000 gives 100,000 or 160,000.
		if(planets.bestPlanetUnlocked > 4)
		{
			boosts.cashWindfallAmount = homebase.galaxyTotalValue * 0.1f;
		}
		else
		{
			boosts.cashWindfallAmount = homebase.galaxyTotalValue * 0.16f;
		}
		boostCashWindfallText.text = "The Ark will send you $" + Converter.Instance.GetNumberIntoString(boosts.cashWindfallAmount, false, false);
	}

	/// <summary>
	/// Shows the remaining time as start plus duration minus now. The loop exits on the first tick
	/// after boostPanelOpenBool goes false, which is why BoostPanelClose needs no StopCoroutine.
	/// </summary>
	public IEnumerator BoostPanelPlanetBoostUpdate()
	{
		boostButton[2].interactable = false;
		while(boostPanelOpenBool)
		{
			boosts.planetBoostTimeLeft = (boosts.planetBoostStartDate.AddSeconds(Boosts.planetBoostSeconds)) - DateTime.Now;
			// Under a minute only seconds are shown, such as "42s"; otherwise the minutes and
			// seconds components are shown, such as "4m 7s".
			if(boosts.planetBoostTimeLeft.TotalSeconds < 60)
			{
				planetBoostTimerText.text = boosts.planetBoostTimeLeft.Seconds + "s";
			}
			else
			{
				planetBoostTimerText.text = boosts.planetBoostTimeLeft.Minutes + "m " + boosts.planetBoostTimeLeft.Seconds + "s";
			}
			yield return refreshTimer4;
		}
	}

	public IEnumerator BoostPanelProductionBoostUpdate()
	{
		boostButton[3].interactable = false;
		while(boostPanelOpenBool)
		{
			boosts.productionBoostTimeLeft = (boosts.productionBoostStartDate.AddSeconds(Boosts.productionBoostSeconds)) - DateTime.Now;
			if(boosts.productionBoostTimeLeft.TotalSeconds < 60)
			{
				productionBoostTimerText.text = boosts.productionBoostTimeLeft.Seconds + "s";
			}
			else
			{
				productionBoostTimerText.text = boosts.productionBoostTimeLeft.Minutes + "m " + boosts.productionBoostTimeLeft.Seconds + "s";
			}
			yield return refreshTimer4;
		}
	}

	public IEnumerator BoostPanelAdBoostUpdate()
	{
		boostButton[4].interactable = false;
		while(boostPanelOpenBool)
		{
			boosts.adBoostTimeLeft = (boosts.adBoostStartDate.AddSeconds(Boosts.adBoostSeconds)) - DateTime.Now;
			if(boosts.adBoostTimeLeft.TotalSeconds < 60)
			{
				adBoostTimerText.text = boosts.adBoostTimeLeft.Seconds + "s";
			}
			else 
			{
				adBoostTimerText.text = boosts.adBoostTimeLeft.Minutes + "m " + boosts.adBoostTimeLeft.Seconds + "s";
			}
			yield return refreshTimer4;
		}
	}

	public void BoostPanelClose()
	{
		sounds.Sound1();
		boostPanel.SetActive(false);
		boostPanelOpenBool = false;
		bottomBarButtonImage[3].sprite = bottomBarInactiveButtonSprite;
		bottomBarActiveIcon[3].SetActive(false);
		bottomBarInactiveIcon[3].SetActive(true);
	}

	/// <summary>
	/// The panel appears only when more than 120 seconds have passed since close, planet 0 is
	/// unlocked and no time warp is active.
	/// </summary>
	public void WelcomeBackFunction()
	{
		if(saveLoad.secondsSinceClose > 120 && planets.planetUnlocked[0] && boosts.timeWarpActiveBool == false)
		{
			welcomeBackPanel.SetActive(true);
			welcomeBackMaxIdleTimeText.text = Mathf.RoundToInt(homebase.maxIdleTime/60).ToString("f0") + " Min";
			// At or past the idle cap the battery starts empty. Otherwise it starts at the unused
			// fraction, so 1800 s away with a 7200 s cap gives 0.75.
			if(saveLoad.secondsSinceClose >= homebase.maxIdleTime)
			{
				welcomeBackBatterySlider.value = 0;
				welcomeBackTimeAwayText.text = ">" + Mathf.RoundToInt(homebase.maxIdleTime/60).ToString("f0") + " Min";
			}
			else
			{
				welcomeBackTimeAwayText.text = Mathf.RoundToInt(saveLoad.secondsSinceClose/60).ToString("f0") + " Min";
				welcomeBackBatterySlider.value = 1 - saveLoad.secondsSinceClose/homebase.maxIdleTime;
			}
			StartCoroutine("BatteryFillMethod");
			welcomeBackPanelOpenBool = true;
		}
	}
	
	/// <summary>
	/// After a one-second pause, raises the battery by 0.025 per step until it is full, which takes
	/// 40 steps from empty. Each WaitForSeconds takes at least one frame.
	/// </summary>
	public IEnumerator BatteryFillMethod()
	{
		yield return new WaitForSeconds(1.0f);
		while(welcomeBackBatterySlider.value < 1)
		{
			welcomeBackBatterySlider.value += 0.025f;
			yield return new WaitForSeconds(0.01f);
		}	
	}

	/// <summary>
	/// May offer one bundle at random when the panel closes. With no starter bundle there is a 17%
	/// chance once the player has progressed; with starter but no epic there is a 16% chance; with
	/// both but no exodus there is a 12% chance with the same progress gate. These conditions
	/// exclude each other, so at most one panel opens.
	/// </summary>
	public void WelcomePanelClose()
	{
		welcomeBackPanel.SetActive(false);
		welcomeBackPanelOpenBool = false;
		if(homebase.starterBundleUnlockedBool && !homebase.epicBundleUnlockedBool)
		{
			// Random.Range with int arguments excludes the upper bound, so this returns 0 to 99
			// and "< 16" matches 16 of 100 values.
			if(UnityEngine.Random.Range(0,100) < 16)
			{
				homebase.epicPackSpecificPanel.SetActive(true);
				homebase.epicPackSpecificPanelOpenBool = true;
				homebase.epicPackFromAdBool = true;
			}
		}
		else if(!homebase.starterBundleUnlockedBool)
		{
			if(prestige.galaxiesSold > 0 || planets.bestPlanetUnlockedEver > 7)
			{
				if(UnityEngine.Random.Range(0,100) < 17)
				{
					homebase.starterPackSpecificPanel.SetActive(true);
					homebase.starterPackSpecificPanelOpenBool = true;
					homebase.starterPackFromAdBool = true;
				}
			}
		}

		if(homebase.starterBundleUnlockedBool && homebase.epicBundleUnlockedBool && !homebase.exodusBundleUnlockedBool)
		{
			if(prestige.galaxiesSold > 0 || planets.bestPlanetUnlockedEver > 7)
			{
				if(UnityEngine.Random.Range(0,100) < 12)
				{
					homebase.exodusPackSpecificPanel.SetActive(true);
					homebase.exodusPackSpecificPanelOpenBool = true;
					homebase.exodusPackFromAdBool = true;
				}
			}
		}
	}

	public void ExitScreenOpen()
	{
		exitScreen.SetActive(true);
		sounds.Sound0();
	}

	public void ExitScreenClose()
	{
		exitScreen.SetActive(false);
		sounds.Sound1();
	}

	public void ExitGame()
	{
		Application.Quit();
	}


	/// <summary>
	/// Stops the missions refresh and hides the missions panel before switching to the planet
	/// panel.
	/// </summary>
	public void PlanetSummaryPanelOpen()
	{
		sounds.Sound0();
		rovers.planetSummaryPanel.SetActive(true);
		StopCoroutine("MissionsPanelFunction");
		rovers.missionsPanel.SetActive(false);
		PlanetPanelOpen();
	}

	public void RoverTopRightTextUpdate()
	{
		rovers.roverTopRightText.text = rovers.roversAvailable + "/" + rovers.roversUnlocked;
	}

	/// <summary>
	/// Needs project 12 to open at all. Projects 13 and 14 remove the locks on the second and third
	/// rover tiles.
	/// </summary>
	public void RoverPanelOpen()
	{
		sounds.Sound0();
		rovers.roverTopRightArrow.SetActive(false);

		if(projects.projectUnlockedBool[12])
		{
			rovers.roverPanel.SetActive(true);
			rovers.roverPanelOpenBool = true;

			if(projects.projectUnlockedBool[13])
			{
				rovers.roverTileLock1.SetActive(false);
			}
			else
			{
				rovers.roverTileLock1.SetActive(true);
			}

			if(projects.projectUnlockedBool[14])
			{
				rovers.roverTileLock2.SetActive(false);
			}
			else
			{
				rovers.roverTileLock2.SetActive(true);
			}

			// Each pass overwrites the same reward button, so its final state follows the last
			// unlocked rover.
			for(int i = 0; i < rovers.roversUnlocked; i++)
			{
				if(rovers.roverScanningBool[i])
				{
					rovers.roverPanelRewardButtonObject.SetActive(true);
				}
				else
				{
					rovers.roverPanelRewardButtonObject.SetActive(false);
				}
			}

			// The shared rover timer is set to half a second while the panel is open and back to
			// one second in RoverPanelClose.
			rovers.timer0 = new WaitForSeconds(0.5f);
			StartCoroutine("RoverUpdateFunction");
		}
		else
		{
			rovers.roverNotUnlockedPanel.SetActive(true);
		}
	}

	public IEnumerator RoverUpdateFunction()
	{
		while(true)
		{
			RoverUpdate();
			yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Sets each unlocked rover tile to one of three states: scanning, reward ready to claim, or
	/// idle and ready to start.
	/// </summary>
	public void RoverUpdate()
	{
		for(int i = 0; i < rovers.roversUnlocked; i++)
		{
			if(rovers.roverScanningBool[i])
			{
				rovers.startScanButtonText[i].text = "Claim Bonus";
				rovers.roverScanStartButton[i].interactable = false;
				// Fill is the elapsed fraction of the scan, so 150 s left of a 600 s scan gives
				// 0.75.
				rovers.roverTimeRemainingSlider[i].value = (1f-((float)rovers.roverScanTimeLeft[i].TotalSeconds/rovers.roverTimeRequired[i]));
				// RoverTimeUpdate reads its rover index from passedtInt, so this must be set
				// before the call.
				rovers.passedtInt = i;
				RoverTimeUpdate();
				rovers.roverStatusText[i].text = "SCANNING " + rovers.roverName[i];
			}
			else if(rovers.roverRewardReady[i])
			{
				rovers.startScanButtonText[i].text = "Claim Bonus";
				rovers.roverTimeRemainingText[i].text = "Scan Complete";
				rovers.roverScanStartButton[i].interactable = true;
				rovers.roverTimeRemainingSlider[i].value = 1f;
				rovers.roverStatusText[i].text = "SCANNING " + rovers.roverName[i];
			}
			else
			{
				rovers.startScanButtonText[i].text = "Start Scan";
				rovers.roverTimeRemainingText[i].text = "Ready";
				rovers.roverScanStartButton[i].interactable = true;
				rovers.roverTimeRemainingSlider[i].value = 0;
				rovers.roverStatusText[i].text = "";
			}
		}
	}

	/// <summary>
	/// Formats the time left for rover passedtInt: 45 s shows as "45s", 725 s as "12m 5s", and 3725
	/// s as "1h 2m 5s", using the hours, minutes and seconds components.
	/// </summary>
	public void RoverTimeUpdate()
	{
		if(rovers.roverScanTimeLeft[rovers.passedtInt].TotalSeconds <= 60)
		{
			rovers.roverTimeRemainingText[rovers.passedtInt].text = (int)rovers.roverScanTimeLeft[rovers.passedtInt].TotalSeconds + "s";
		}
		else if(rovers.roverScanTimeLeft[rovers.passedtInt].TotalSeconds > 60 && rovers.roverScanTimeLeft[rovers.passedtInt].TotalSeconds <= 3600) // one hour
		{
			rovers.roverTimeRemainingText[rovers.passedtInt].text = rovers.roverScanTimeLeft[rovers.passedtInt].Minutes + "m " + rovers.roverScanTimeLeft[rovers.passedtInt].Seconds + "s";
		}
		else
		{
			rovers.roverTimeRemainingText[rovers.passedtInt].text = rovers.roverScanTimeLeft[rovers.passedtInt].Hours + "h " + rovers.roverScanTimeLeft[rovers.passedtInt].Minutes + "m " + rovers.roverScanTimeLeft[rovers.passedtInt].Seconds + "s";
		}
	}

	public void RoverPanelClose()
	{
		sounds.Sound1();
		rovers.roverPanel.SetActive(false);
		rovers.roverPanelOpenBool = false;
		rovers.timer0 = new WaitForSeconds(1.0f);
		StopCoroutine("RoverUpdateFunction");
	}

	/// <summary>
	/// Stopping by name before starting keeps a single refresh instance when the panel is opened
	/// again while already running.
	/// </summary>
	public void ProjectDetailPanelOpen()
	{
		sounds.Sound0();
		projectDetailPanel.SetActive(true);
		projectDetailPanelOpenBool = true;
		homebase.RoundAllResourceCounts();
		StopCoroutine("ProjectDetailPanelUpdate");
		StartCoroutine("ProjectDetailPanelUpdate");
	}
	
	public void ProjectDetailPanelClose()
	{
		sounds.Sound1();
		projectDetailPanel.SetActive(false);
		projectDetailPanelOpenBool = false;
		// The unlock button is turned off on close.
		projectDetailUnlockButton.interactable = false;
		StopCoroutine("ProjectDetailPanelUpdate");
	}

}
