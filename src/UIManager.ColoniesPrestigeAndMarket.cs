/*
 * Builds and refreshes several pop-up panels of the game's UI: colonization requests, the daily
 * gift, rover missions and their rewards, prestige rewards and galaxy selling, the market, and the
 * store. Each open method plays a sound, activates its panel, sets a matching open flag and fills
 * the panel from the shared game objects (colonize, rovers, prestige, market, homebase, projects).
 * Each close method clears that flag. The selected planet and rover come from IntSelect, so a
 * caller must set the selection before opening a panel. Some panels start a named coroutine on
 * open that refreshes them on a timer, and the matching close method stops that coroutine by the
 * same name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;


public partial class UIManager : MonoBehaviour
{
    /// <summary>
    /// Puts the panel in one of three states for the selected planet: an open request (ingredient
    /// tiles), a reward waiting (reward panel), or neither (a message explaining what unlocks the
    /// next request). The coroutine below calls this every 2 seconds, so every branch must set all
    /// three sub-panels' visibility itself rather than rely on what an earlier pass left showing.
    /// </summary>
    public void ColonizePanelUpdate()
    {
        colonize.colonizePlanetImage.sprite = planetSpriteArray[IntSelect.planetSelectInt];
        // The list number is shown one-based, so planet index 0 reads as "1. " followed by its
        // name.
        colonize.colonizePlanetName.text = (IntSelect.planetSelectInt + 1) + ". " + planets.planetName[IntSelect.planetSelectInt];
        // A colony level of 0 means the planet has no colony yet. Any positive level is shown as a
        // number.
        if (colonize.planetColonyLevel[IntSelect.planetSelectInt] > 0)
        {
            colonize.colonizePlanetLevel.text = "Colony Level " + colonize.planetColonyLevel[IntSelect.planetSelectInt];
        }
        else
        {
            colonize.colonizePlanetLevel.text = "Planet Not Colonized Yet";
        }

        // The request branch runs only while no reward is pending. If both flags are set, the
        // reward branch below takes precedence.
        if (colonize.requestReady[IntSelect.planetSelectInt] && colonize.rewardReady[IntSelect.planetSelectInt] == false)
        {
            colonize.colonizeResourcePanel.SetActive(true);
            colonize.colonizeRewardPanel.SetActive(false);
            colonize.colonizeNotReadyTextObject.SetActive(false);

            // Each tile reads "owned / required". The ingredient table maps the planet and slot to
            // a resource index, and that same index selects both the owned count in homebase and
            // the sprite.
            colonize.colonizeResourceText[0].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[colonize.ingredient[IntSelect.planetSelectInt, 0]], false, false) + " / " + Converter.Instance.GetNumberIntoString(colonize.ingredientCountRequired[IntSelect.planetSelectInt, 0], false, false);
            colonize.colonizeResourceText[1].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[colonize.ingredient[IntSelect.planetSelectInt, 1]], false, false) + " / " + Converter.Instance.GetNumberIntoString(colonize.ingredientCountRequired[IntSelect.planetSelectInt, 1], false, false);
            colonize.colonizeResourceImage[0].sprite = resourceSpriteArray[colonize.ingredient[IntSelect.planetSelectInt, 0]];
            colonize.colonizeResourceImage[1].sprite = resourceSpriteArray[colonize.ingredient[IntSelect.planetSelectInt, 1]];
            // Slots 0 and 1 are always filled. Slots 2 and 3 depend on the ingredient count: with
            // 3 ingredients, tiles 0 to 2 are shown and tile 3 is hidden, and with 2 ingredients
            // both extra tiles are hidden.
            if (colonize.ingredientsRequired[IntSelect.planetSelectInt] > 2)
            {
                colonize.colonizeResourceText[2].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[colonize.ingredient[IntSelect.planetSelectInt, 2]], false, false) + " / " + Converter.Instance.GetNumberIntoString(colonize.ingredientCountRequired[IntSelect.planetSelectInt, 2], false, false);
                colonize.colonizeResourceImage[2].sprite = resourceSpriteArray[colonize.ingredient[IntSelect.planetSelectInt, 2]];
                colonize.colonizeResourceTile[2].SetActive(true);

                if (colonize.ingredientsRequired[IntSelect.planetSelectInt] > 3)
                {
                    colonize.colonizeResourceTile[3].SetActive(true);
                    colonize.colonizeResourceText[3].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[colonize.ingredient[IntSelect.planetSelectInt, 3]], false, false) + " / " + Converter.Instance.GetNumberIntoString(colonize.ingredientCountRequired[IntSelect.planetSelectInt, 3], false, false);
                    colonize.colonizeResourceImage[3].sprite = resourceSpriteArray[colonize.ingredient[IntSelect.planetSelectInt, 3]];
                }
                else
                {
                    colonize.colonizeResourceTile[3].SetActive(false);
                }
            }
            else
            {
                colonize.colonizeResourceTile[2].SetActive(false);
                colonize.colonizeResourceTile[3].SetActive(false);
            }

            // The shared field p is set to the shown planet before ColonyResourceRequirementCheck
            // runs. The check is repeated on each refresh while a request is open.
            colonize.p = IntSelect.planetSelectInt;
            colonize.ColonyResourceRequirementCheck();
            

        }
        else if (colonize.rewardReady[IntSelect.planetSelectInt])
        {

            colonize.colonizeResourcePanel.SetActive(false);
            colonize.colonizeRewardPanel.SetActive(true);
            colonize.colonizeNotReadyTextObject.SetActive(false);
        }
        else
        {
            // With nothing pending, the message picks the first condition that blocks progress:
            // the planet's total level below 5, then a colony level still under what the planet
            // allows, and otherwise a plain waiting note.
            colonize.colonizeResourcePanel.SetActive(false);
            colonize.colonizeRewardPanel.SetActive(false);
            colonize.colonizeNotReadyTextObject.SetActive(true);

            if (planets.planetTotalLevel[IntSelect.planetSelectInt] < 5)
            {
                colonize.colonizePlanetLevelRequirementText.text = "Upgrade planet to level 5 to receive colonization requests";
            }
            else if (colonize.planetColonyLevel[IntSelect.planetSelectInt] < colonize.planetColonyLevelAvailable[IntSelect.planetSelectInt])
            {
                // The planet level needed for the next colony level grows in steps of 25. For
                // example, colony level 2 gives 25 + 25 × 2 = 75, shown as "75" by the f0 format.
                float planetLevelRequired = 25 + 25 * colonize.planetColonyLevel[IntSelect.planetSelectInt];
                colonize.colonizePlanetLevelRequirementText.text = "Upgrade planet to level " + planetLevelRequired.ToString("f0") + " to increase colony level";
            }
            else
            {
                colonize.colonizePlanetLevelRequirementText.text = "Awaiting request from planet, seems they're happy for now";
            }


        }
        // The bonus multipliers are shown on every pass regardless of state. Mining adds 0.25 per
        // bonus and ship speed and cargo add 0.5 each, so 3 mine bonuses show "x 1.75" and 2 speed
        // bonuses show "x 2.00".
        colonize.colonizePanelMineSpeedBonusText.text = "x " + (1 + colonize.mineBonusCount[IntSelect.planetSelectInt] * .25f).ToString("f2");
        colonize.colonizeShipSpeedBonusText.text = "x " + (1 + colonize.speedBonusCount[IntSelect.planetSelectInt] * .5f).ToString("f2");
        colonize.colonizeCargoBonusText.text = "x " + (1 + colonize.cargoBonusCount[IntSelect.planetSelectInt] * .5f).ToString("f2");

    }

    /// <summary>
    /// Runs until stopped by ColonizePanelClose. It waits before each update, so the first refresh
    /// comes 2 seconds after start and the caller is expected to have filled the panel once
    /// already.
    /// </summary>
    public IEnumerator ColonizePanelRefresh()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);
            ColonizePanelUpdate();
        }
    }

    /// <summary>
    /// Closing stops the refresh loop and hides the panel. If the panel was reached from the planet
    /// panel, it goes back there.
    /// </summary>
    public void ColonizePanelClose()
    {
        sounds.Sound1();
        StopCoroutine("ColonizePanelRefresh");

        colonize.colonizePanel.SetActive(false);
        colonize.colonizePanelOpenBool = false;

        // The flag is cleared before PlanetPanelOpen runs, so a later close does not reopen the
        // planet panel again.
        if(colonize.colonizePanelOpenFromPlanetPanelBool)
        {
            colonize.colonizePanelOpenFromPlanetPanelBool = false;
            PlanetPanelOpen();
        }
    }

    /// <summary>
    /// Shows the gift calendar for the current day, which is one-based. Days already passed get a
    /// cover and the rest are uncovered.
    /// </summary>
    public void DailyGiftPanelOpen()
    {
        sounds.Sound0();
        dailyGiftPanel.SetActive(true);
        dailyGiftPanelOpenBool = true;

        // For example, on day 3 covers 0 and 1 are turned on here and the loop below turns off
        // cover 2 through the last.
        if(dailyGift.dailyGiftDay > 1)
        {
            for (int i = 0; i < dailyGift.dailyGiftDay - 1; i++)
            {
                dailyGiftCover[i].SetActive(true);
            }
        }
        // This loop starts at the current day's slot, so it also resets covers left on from an
        // earlier opening.
        for (int j = dailyGift.dailyGiftDay - 1; j < dailyGiftCover.Length; j++)
        {
            dailyGiftCover[j].SetActive(false);
        }

        // The claim button follows the gift's ready flag each time the panel opens. Opening it
        // does not re-check readiness.
        if(dailyGift.dailyGiftReadyBool)
        {
            dailyGiftClaimButton.interactable = true;
        }
        else
        {
            dailyGiftClaimButton.interactable = false;
        }

        // The token reward line is shown only when the ads-disabled purchase is owned.
        if(!homebase.disableAdsUnlockedBool)
        {
            dailyGift.tokenRewardTextObject.SetActive(false);
        }
        else
        {
            dailyGift.tokenRewardTextObject.SetActive(true);
        }

    }

    /// <summary>
    /// After closing, the starter pack ad is shown only if it was queued for the next close and the
    /// starter bundle has not been bought.
    /// </summary>
    public void DailyGiftPanelClose()
    {
        sounds.Sound1();
        dailyGiftPanel.SetActive(false);
        dailyGiftPanelOpenBool = false;

        if(starterPackAdActivateOnNextCloseBool && !homebase.starterBundleUnlockedBool)
        {
            homebase.StarterPackAdActivate();
        }
    }

    /// <summary>
    /// Fills the mission selection list. A third mission slot opens only when project 22 is
    /// unlocked; otherwise there are two.
    /// </summary>
    public void RoverMissionPanelOpen()
    {
        sounds.Sound1();
        rovers.roverMissionSelectPanel.SetActive(true);
        rovers.roverMissionSelectPanelOpenBool = true;

        if(projects.projectUnlockedBool[22])
        {
            rovers.roverMissionsAvailable = 3;
        }
        else
        {
            rovers.roverMissionsAvailable = 2;
        }

        // The cover tile sits over the third mission slot and is hidden once three missions are
        // available.
        if (rovers.roverMissionsAvailable >= 3)
        {
            rovers.roverMissionCoverTile.SetActive(false);
        }
        else
        {
            rovers.roverMissionCoverTile.SetActive(true);
        }


        // Only the available missions are written. With two missions, the third slot's texts keep
        // whatever they held before, hidden under the cover tile.
        for (int i = 0; i < rovers.roverMissionsAvailable; i++)
        {
            rovers.roverMissionTitleText[i].text = rovers.roverMissionName[i];
            rovers.roverMissionDifficultyText[i].text = "Difficulty: " + rovers.roverMissionDifficulty[i];

            // TimeSpan.Hours wraps at 24, so 24 hours and over is spelled out with a
            // fixed "24". For example, 87000 s gives Hours 0 and Minutes 10, which shows "24 Hrs
            // 10 Min".
            rovers.tempTimeSpan = TimeSpan.FromSeconds(rovers.roverMissionTimeRequired[i]);
            if(rovers.tempTimeSpan.TotalHours >= 24)
            {
                rovers.roverMissionTimeText[i].text = "24 Hrs " + rovers.tempTimeSpan.Minutes + " Min";
            }
            else
            {
                rovers.roverMissionTimeText[i].text = rovers.tempTimeSpan.Hours + " Hrs " + rovers.tempTimeSpan.Minutes + " Min";
            }

            // All three reward strings are built for each mission even when the third reward tile
            // is hidden, so the string table stays complete.
            for (int j = 0; j < 3; j++)
            {
                rovers.roverMissionRewardString[i, j] = "x " + rovers.roverMissionRewardAmount[i, j];
            }
            rovers.roverRewardText0[i].text = rovers.roverMissionRewardString[i, 0];
            rovers.roverRewardText1[i].text = rovers.roverMissionRewardString[i, 1];

            rovers.roverRewardImage0[i].sprite = rovers.roverMissionRewardSpriteArray[rovers.roverMissionBonusInt[i, 0]];
            rovers.roverRewardImage1[i].sprite = rovers.roverMissionRewardSpriteArray[rovers.roverMissionBonusInt[i, 1]];

            rovers.roverRewardChanceText0[i].text = rovers.roverMissionRewardChance[i, 0] + "%";
            rovers.roverRewardChanceText1[i].text = rovers.roverMissionRewardChance[i, 1] + "%";

            // The third reward is shown only from difficulty 2 upward. Easier missions show two
            // rewards.
            if(rovers.roverMissionDifficulty[i] >= 2)
            {
                rovers.roverMissionRewardTile2[i].SetActive(true);
                rovers.roverRewardText2[i].text = rovers.roverMissionRewardString[i, 2];
                rovers.roverRewardImage2[i].sprite = rovers.roverMissionRewardSpriteArray[rovers.roverMissionBonusInt[i, 2]];
                rovers.roverRewardChanceText2[i].text = rovers.roverMissionRewardChance[i, 2] + "%";
            }
            else
            {
                rovers.roverMissionRewardTile2[i].SetActive(false);
            }
        }
    }

    public void RoverMissionPanelClose()
    {
        sounds.Sound1();
        rovers.roverMissionSelectPanel.SetActive(false);
        rovers.roverMissionSelectPanelOpenBool = false;
    }

    /// <summary>
    /// Opens the reward panel and starts the reveal coroutine. StartCoroutine runs the coroutine at
    /// once up to its first yield, so the tiles and the reward-button flag are read during this
    /// call.
    /// </summary>
    public void RoverRewardPanelOpen()
    {
        sounds.Sound0();
        rovers.roverRewardPanel.SetActive(true);
        rovers.roverRewardPanelOpenBool = true;
        StartCoroutine("RoverRewardPanelFunction");
        
    }

    /// <summary>
    /// Sets the flag that skips the animated reveal. It has effect only when called before
    /// RoverRewardPanelOpen, and RoverRewardPanelClose clears it.
    /// </summary>
    public void RoverRewardPanelOpenFromRewardButton()
    {
        rovers.roverRewardPanelOpenFromRewardButtonBool = true;
    }

    /// <summary>
    /// Lays out three reward bars for the selected rover and then, unless skipped, fills each bar
    /// in turn to show whether that reward was won. The claim button is disabled until the reveal
    /// ends.
    /// </summary>
    public IEnumerator RoverRewardPanelFunction()
    {
        rovers.roverRewardClaimButton.interactable = false;

        // As in the mission list, only difficulty above 1 shows the third reward tile.
        if(rovers.roverDifficulty[IntSelect.roverSelectInt] > 1)
        {
            rovers.roverRewardPanelTile[2].SetActive(true);
        }
        else
        {
            rovers.roverRewardPanelTile[2].SetActive(false);
        }

        // Every slot is reset each time: the fill turns bright blue, the fill slider goes back to
        // 0, and the chance slider marks the threshold at 1 minus the chance. A 30% chance places
        // the mark at 0.7.
        for (int i = 0; i < 3; i++)
        {
            rovers.roverRewardPanelFillImage[i].color = brightBlueColor;
            rovers.roverRewardPanelChanceSlider[i].value = (1f - rovers.roverRewardChance[IntSelect.roverSelectInt, i] / 100f);
            rovers.roverRewardPanelSlider[i].value = 0;

            rovers.roverRewardPanelRewardImage[i].sprite = rovers.roverMissionRewardSpriteArray[rovers.roverBonusInt[IntSelect.roverSelectInt, i]];
            rovers.roverRewardPanelRewardAmountText[i].text = "x " + rovers.roverRewardAmount[IntSelect.roverSelectInt, i];
            rovers.roverRewardPanelRewardChanceText[i].text = rovers.roverRewardChance[IntSelect.roverSelectInt, i] + "%";
        }

        // When the panel was opened from the reward button, the reveal is skipped, and this
        // coroutine leaves the claim button non-interactable. The while (true) loop runs once and
        // ends at the break below.
        if(!rovers.roverRewardPanelOpenFromRewardButtonBool)
        {
            while (true)
            {

                // Each bar is filled in steps of 0.025 until it reaches 1 minus the win percent. A
                // win percent of 40 stops at about 0.6, after roughly 24 steps. WaitForSeconds
                // waits at least a frame, so the fill speed also depends on frame rate.
                yield return new WaitForSeconds(.75f);
                while (rovers.roverRewardPanelSlider[0].value < (1 - rovers.roverRewardWinPercent[IntSelect.roverSelectInt, 0] / 100f))
                {
                    rovers.roverRewardPanelSlider[0].value += .025f;
                    yield return new WaitForSeconds(.01f);
                }
                // The bar turns green with Sound0 when the reward was won and red with Sound1 when
                // it was not. The bar's length alone does not decide the colour.
                if (rovers.roverRewardWinBool[IntSelect.roverSelectInt, 0])
                {
                    rovers.roverRewardPanelFillImage[0].color = greenColor;
                    sounds.Sound0();
                }
                else
                {
                    rovers.roverRewardPanelFillImage[0].color = redColor;
                    sounds.Sound1();
                }

                yield return new WaitForSeconds(.75f);
                while (rovers.roverRewardPanelSlider[1].value < (1 - rovers.roverRewardWinPercent[IntSelect.roverSelectInt, 1] / 100f))
                {
                    rovers.roverRewardPanelSlider[1].value += .025f;
                    yield return new WaitForSeconds(.01f);
                }

                if (rovers.roverRewardWinBool[IntSelect.roverSelectInt, 1])
                {
                    rovers.roverRewardPanelFillImage[1].color = greenColor;
                    sounds.Sound0();
                }
                else
                {
                    rovers.roverRewardPanelFillImage[1].color = redColor;
                    sounds.Sound1();
                }


                yield return new WaitForSeconds(.75f);

                // The third bar is animated only for the same difficulty that showed its tile
                // above.
                if (rovers.roverDifficulty[IntSelect.roverSelectInt] > 1)
                {
                    while (rovers.roverRewardPanelSlider[2].value < (1 - rovers.roverRewardWinPercent[IntSelect.roverSelectInt, 2] / 100f))
                    {
                        rovers.roverRewardPanelSlider[2].value += .025f;
                        yield return new WaitForSeconds(.01f);
                    }

                    if (rovers.roverRewardWinBool[IntSelect.roverSelectInt, 2])
                    {
                        rovers.roverRewardPanelFillImage[2].color = greenColor;
                        sounds.Sound0();
                    }
                    else
                    {
                        rovers.roverRewardPanelFillImage[2].color = redColor;
                        sounds.Sound1();
                    }
                }

                // The claim button is enabled only after the last bar has finished.
                rovers.roverRewardClaimButton.interactable = true;
                break;
            }
        }

        
    }

    /// <summary>
    /// Clearing the reward-button flag here means the next opening plays the full reveal unless the
    /// flag is set again.
    /// </summary>
    public void RoverRewardPanelClose()
    {
        sounds.Sound1();
        rovers.roverRewardPanel.SetActive(false);
        rovers.roverRewardPanelOpenBool = false;
        rovers.roverRewardPanelOpenFromRewardButtonBool = false;
    }

    /// <summary>
    /// Toggles the prestige reward tab of the bottom bar (slot 4). A second press closes it.
    /// Otherwise it closes other panels, highlights the slot, and fills the rewards.
    /// </summary>
    public void PrestigeRewardPanelOpen()
    {
        sounds.Sound0();
        if (prestigeRewardPanelOpenBool)
        {
            PrestigeRewardPanelClose();
        }
        else
        {
            // CloseAll runs before this panel is activated so it is not hidden by the general
            // close. CloseAllOtherMainPanels runs last, after the content is filled.
            CloseAll();
            bottomBarButtonArrowObject[4].SetActive(false);
            prestigeRewardPanel.SetActive(true);
            prestigeRewardPanelOpenBool = true;
            bottomBarButtonImage[4].sprite = bottomBarActiveButtonSprite;
            bottomBarActiveIcon[4].SetActive(true);
            bottomBarInactiveIcon[4].SetActive(false);
            PrestigeRewardPanelUpdate();
            CloseAllOtherMainPanels();
        }
    }

    /// <summary>
    /// Refreshes the reward tiles. The three prestige calculations run first and in this order,
    /// because the texts and button states below read the unlocked flags and costs they produce.
    /// </summary>
    public void PrestigeRewardPanelUpdate()
    {
        prestige.RewardsUnlockedCalc();
        prestige.CalculateNewRewardCost();
        prestige.RewardUpgradeCostCalcAll();

        prestigeRewardNewRewardButtonText.text = prestige.prestigeNewRewardCost.ToString("f0");

        // Locked rewards have their tile hidden. Unlocked ones show their level, benefit text and
        // either the upgrade cost or "Max".
        for (int i = 0; i < prestigeRewardTile.Length; i++)
        {
            if (prestige.prestigeRewardUnlockedBool[i])
            {
                prestigeRewardTile[i].SetActive(true);
                prestigeRewardLevelText[i].text = "Lv " + prestige.prestigeRewardLevel[i].ToString("f0");
                prestigeRewardBenefitText[i].text = prestige.prestigeRewardBenefitString[i];

                if (prestige.prestigeRewardLevel[i] < prestige.prestigeRewardMaxLevel[i])
                {
                    prestigeRewardUpgradeCostText[i].text = prestige.prestigeRewardUpgradeCost[i].ToString("f0");
                }
                else
                {
                    prestigeRewardUpgradeCostText[i].text = "Max";
                }

                // Upgrading needs enough prestige currency and a level below the maximum. At max
                // level the button stays off even with currency to spare.
                if (homebase.prestigeCurrency >= prestige.prestigeRewardUpgradeCost[i] && prestige.prestigeRewardLevel[i] < prestige.prestigeRewardMaxLevel[i])
                {
                    prestigeRewardUpgradeButton[i].interactable = true;
                }
                else
                {
                    prestigeRewardUpgradeButton[i].interactable = false;
                }
            }
            else
            {
                prestigeRewardTile[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// The prestige selling panel is closed along with the rewards panel, so neither is left open
    /// alone.
    /// </summary>
    public void PrestigeRewardPanelClose()
    {
        sounds.Sound1();

        if(prestigePanelOpenBool)
        {
            PrestigePanelClose();
        }    

        prestigeRewardPanel.SetActive(false);
        prestigeRewardPanelOpenBool = false;
        bottomBarButtonImage[4].sprite = bottomBarInactiveButtonSprite;
        bottomBarActiveIcon[4].SetActive(false);
        bottomBarInactiveIcon[4].SetActive(true);
    }

    /// <summary>
    /// Every opening starts on the normal view with the confirm view hidden. The update coroutine
    /// then refreshes the values.
    /// </summary>
    public void PrestigePanelOpen()
    {
        sounds.Sound0();
        prestigePanel.SetActive(true);
        prestigePanelOpenBool = true;
        prestige.prestigePanelNormal.SetActive(true);
        prestige.prestigePanelConfirm.SetActive(false);
        StartCoroutine("PrestigePanelUpdateFunction");
    }

    /// <summary>
    /// Hides the confirm and double-confirm sub-panels and clears their flags, so the next opening
    /// does not resume mid-confirmation. It also stops the refresh coroutine.
    /// </summary>
    public void PrestigePanelClose()
    {
        sounds.Sound1();
        prestigePanel.SetActive(false);
        prestigePanelOpenBool = false;
        prestige.prestigePanelConfirm.SetActive(false);
        prestige.prestigeConfirmPanelOpenBool = false;
        prestige.prestigePanelConfirmDblList.SetActive(false);
        prestige.prestigeConfirmDblBool = false;
        StopCoroutine("PrestigePanelUpdateFunction");
    }

    /// <summary>
    /// Recomputes the galaxy value, then shows the reward breakdown and enables the sell buttons.
    /// The exodus bonus lines appear only when the exodus bundle is owned.
    /// </summary>
    public void PrestigePanelUpdate()
    {
        prestige.CalculateGalaxyValue();

        if(homebase.exodusBundleUnlockedBool)
        {
            prestigeExodusBonusTextObject.SetActive(true);
            prestigeExodusBonusAmountObject.SetActive(true);
            prestigeExodusBonusText.text = prestige.prestigePointsExodus.ToString("f0");
        }
        else
        {
            prestigeExodusBonusTextObject.SetActive(false);
            prestigeExodusBonusAmountObject.SetActive(false);
        }

        prestigePanelGalaxyValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.galaxyTotalValue, false, false);
        prestigePanelRewardAmountText.text = prestige.prestigePointsGalaxyCurrent.ToString("f0");
        prestigePanelBaseRewardText.text = prestige.prestigePointsBase.ToString("f0");
        prestigePanelPrestigeBonusText.text = prestige.prestigePointsLounge.ToString("f0");

        // Selling is blocked during an active challenge. In that case both buttons are disabled
        // and the challenge notice replaces the requirement text.
        if (challenge.challengeActiveBool == false)
        {
            prestigeChallengeCurrentlyActiveTextObject.SetActive(false);
            // Selling needs a galaxy value of at least 10,000,000, and the double sell also needs
            // 100 dark matter. For example, a value of 12,000,000 with 80 dark matter enables only
            // the single sell.
            if (homebase.galaxyTotalValue >= 10000000)
            {
                prestigePanelSellGalaxyButton.interactable = true;

                if (homebase.darkMatter >= 100)
                {
                    prestigePanelDoubleSellGalaxyButton.interactable = true;
                }
                else
                {
                    prestigePanelDoubleSellGalaxyButton.interactable = false;
                }

                prestigePanelRequireTextObject.SetActive(false);
            }
            else
            {
                prestigePanelSellGalaxyButton.interactable = false;
                prestigePanelDoubleSellGalaxyButton.interactable = false;
                prestigePanelRequireTextObject.SetActive(true);
            }
        }
        else
        {
            prestigePanelSellGalaxyButton.interactable = false;
            prestigePanelDoubleSellGalaxyButton.interactable = false;
            prestigePanelRequireTextObject.SetActive(false);
            prestigeChallengeCurrentlyActiveTextObject.SetActive(true);
        }
    }

    /// <summary>
    /// Updates first and then waits, so the panel is filled at once on open and again every 2
    /// seconds until PrestigePanelClose stops it.
    /// </summary>
    public IEnumerator PrestigePanelUpdateFunction()
    {
        while (true)
        {
            PrestigePanelUpdate();
            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// Other panels are closed first. The resource lists are filled once, since they change only at
    /// market changes, and only the countdown runs every second.
    /// </summary>
    public void MarketPanelOpen()
    {
        CloseAll();
        sounds.Sound0();
        marketPanel.SetActive(true);
        marketPanelOpenBool = true;
        MarketPanelUpdate();
        StartCoroutine("MarketTimerUpdateRoutine");
    }

    /// <summary>
    /// Fills the current market column (second index 0) and, if project 24 is unlocked, the
    /// upcoming column (second index 1). Each column has four tiles. The first count tiles are
    /// filled, where count comes from marketChangesInt, and the rest are hidden.
    /// </summary>
    public void MarketPanelUpdate()
    {
        if(market.marketChangesInt[0] == 0)
        {
            marketNoChangesTextObject.SetActive(true);
        }
        else
        {
            marketNoChangesTextObject.SetActive(false);

            // A demand of -2 or -1 lowers a resource's value, shown as a red arrow turned 180
            // degrees, and 1 raises it with a green arrow. Every other value falls into the last
            // branch and shows "Value x 3". A double arrow marks the stronger change.
            for (int i = 0; i < market.marketChangesInt[0]; i++)
            {
                marketCurrentResourceTile[i].SetActive(true);
                marketCurrentResourceImage[i].sprite = resourceSpriteArray[market.marketResourceInt[i, 0]];

                if (market.marketResourceDemandInt[i, 0] == -2)
                {
                    marketCurrentResourceBenefitText[i].text = "Value x .33";

                    marketCurrentResourceArrowImage[i].sprite = simpleArrowDoubleSprite;
                    marketCurrentResourceArrowImage[i].color = redColor;
                    marketCurrentResourceArrowImage[i].transform.localEulerAngles = new Vector3(0, 0, 180);
                }
                else if (market.marketResourceDemandInt[i, 0] == -1)
                {
                    marketCurrentResourceBenefitText[i].text = "Value x .50";

                    marketCurrentResourceArrowImage[i].sprite = simpleArrowSprite;
                    marketCurrentResourceArrowImage[i].color = redColor;
                    marketCurrentResourceArrowImage[i].transform.localEulerAngles = new Vector3(0, 0, 180);
                }
                else if (market.marketResourceDemandInt[i, 0] == 1)
                {
                    marketCurrentResourceBenefitText[i].text = "Value x 2";

                    marketCurrentResourceArrowImage[i].sprite = simpleArrowSprite;
                    marketCurrentResourceArrowImage[i].color = greenColor;
                    marketCurrentResourceArrowImage[i].transform.localEulerAngles = new Vector3(0, 0, 0);

                }
                else
                {
                    marketCurrentResourceBenefitText[i].text = "Value x 3";

                    marketCurrentResourceArrowImage[i].sprite = simpleArrowDoubleSprite;
                    marketCurrentResourceArrowImage[i].color = greenColor;
                    marketCurrentResourceArrowImage[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                }
            }
        }

        // For example, with 2 changes tiles 2 and 3 are hidden. With 0 changes all four are hidden
        // and only the no-changes text remains.
        if(market.marketChangesInt[0] > 0)
        {
            for (int i = market.marketChangesInt[0]; i < 4; i++)
            {
                marketCurrentResourceTile[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                marketCurrentResourceTile[i].SetActive(false);
            }
        }

        // Without project 24 the upcoming group is hidden and an unknown-next-change note is shown
        // instead.
        if(projects.projectUnlockedBool[24])
        {
            marketUpcomingMarketGroupObject.SetActive(true);
            marketNextChangeUnknownTextObject.SetActive(false);
            if (market.marketChangesInt[1] == 0)
            {
                marketUpcomingNoChangesTextObject.SetActive(true);
            }
            else
            {
                marketUpcomingNoChangesTextObject.SetActive(false);

                for (int i = 0; i < market.marketChangesInt[1]; i++)
                {
                    marketUpcomingResourceTile[i].SetActive(true);
                    marketUpcomingResourceImage[i].sprite = resourceSpriteArray[market.marketResourceInt[i, 1]];

                    if (market.marketResourceDemandInt[i, 1] == -2)
                    {
                        marketUpcomingResourceBenefitText[i].text = "Value x 1/3";

                        marketUpcomingResourceArrowImage[i].sprite = simpleArrowDoubleSprite;
                        marketUpcomingResourceArrowImage[i].color = redColor;
                        marketUpcomingResourceArrowImage[i].transform.localEulerAngles = new Vector3(0, 0, 180);
                    }
                    else if (market.marketResourceDemandInt[i, 1] == -1)
                    {
                        marketUpcomingResourceBenefitText[i].text = "Value x 1/2";

                        marketUpcomingResourceArrowImage[i].sprite = simpleArrowSprite;
                        marketUpcomingResourceArrowImage[i].color = redColor;
                        marketUpcomingResourceArrowImage[i].transform.localEulerAngles = new Vector3(0, 0, 180);
                    }
                    else if (market.marketResourceDemandInt[i, 1] == 1)
                    {
                        marketUpcomingResourceBenefitText[i].text = "Value x 2";

                        marketUpcomingResourceArrowImage[i].sprite = simpleArrowSprite;
                        marketUpcomingResourceArrowImage[i].color = greenColor;
                        marketUpcomingResourceArrowImage[i].transform.localEulerAngles = new Vector3(0, 0, 0);

                    }
                    else
                    {
                        marketUpcomingResourceBenefitText[i].text = "Value x 3";

                        marketUpcomingResourceArrowImage[i].sprite = simpleArrowDoubleSprite;
                        marketUpcomingResourceArrowImage[i].color = greenColor;
                        marketUpcomingResourceArrowImage[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
            }

            if (market.marketChangesInt[1] > 0)
            {
                for (int i = market.marketChangesInt[1]; i < 4; i++)
                {
                    marketUpcomingResourceTile[i].SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    marketUpcomingResourceTile[i].SetActive(false);
                }
            }
        }
        else
        {
            marketUpcomingMarketGroupObject.SetActive(false);
            marketNextChangeUnknownTextObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Each second, works out the time left until the end of the current 8-hour block and shows the
    /// block's end time next to that countdown. The loop runs until MarketPanelClose stops it.
    /// </summary>
    public IEnumerator MarketTimerUpdateRoutine()
    {
        while (true)
        {
            // This is midnight of the day the current market event started, read on each pass, so
            // the three targets below are the ends of its block, as MarketChangeChecker sees them.
            DateTime eventDay = market.marketCurrentEventStartTime.Date;
            // Block 0 ends at 8:00, block 1 at 16:00, and block 2 at the next midnight, matching
            // the labels below.
            if (market.timeBlockInt == 0)
            {
                market.timeUntilNextMarketChange = eventDay.AddHours(8) - System.DateTime.Now;
            }
            else if(market.timeBlockInt == 1)
            {
                market.timeUntilNextMarketChange = eventDay.AddHours(16) - System.DateTime.Now;
            }
            else
            {
                market.timeUntilNextMarketChange = eventDay.AddDays(1) - System.DateTime.Now;
            }
            

            if (market.timeBlockInt == 0)
            {
                market.nextMarketChangeTimeString = "8:00 AM";
            }
            else if(market.timeBlockInt == 1)
            {
                market.nextMarketChangeTimeString = "4:00 PM";
            }
            else
            {
                market.nextMarketChangeTimeString = "12:00 AM";
            }


            // If the block end is already past, the countdown text is not changed and keeps its
            // last value until the market state moves on.
            if (market.timeUntilNextMarketChange.Ticks > 0)
            {
                // The remaining span is formatted as a clock time from DateTime ticks. For
                // example, 2 h 5 min 3 s reads "02:05:03". This works because a block leaves less
                // than a day.
                marketNextChangeTimeText.text = market.nextMarketChangeTimeString + "\n" + new DateTime(market.timeUntilNextMarketChange.Ticks).ToString("HH:mm:ss");
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Stops the countdown by the same name it was started with in MarketPanelOpen.
    /// </summary>
    public void MarketPanelClose()
    {
        sounds.Sound1();
        marketPanel.SetActive(false);
        marketPanelOpenBool = false;
        StopCoroutine("MarketTimerUpdateRoutine");
    }

    /// <summary>
    /// The manager recruit panel is closed if open so the store is not shown over it. The product
    /// states are then refreshed.
    /// </summary>
    public void StorePanelOpen()
    {
        sounds.Sound0();
        storePanel.SetActive(true);
        storePanelOpenBool = true;

        if(managerRecruitPanelOpenBool)
        {
            ManagerRecruitPanelClose();
        }

        StorePanelUpdate();
        
    }

    /// <summary>
    /// For each product, ownership hides the price, shows the purchased mark and disables the buy
    /// button. Otherwise the price shows and the button is enabled.
    /// </summary>
    public void StorePanelUpdate()
    {
        if(homebase.starterBundleUnlockedBool)
        {
            starterBundlePurchasedObject.SetActive(true);
            starterBundlePriceObject.SetActive(false);
            starterBundleButton.interactable = false;
        }
        else
        {
            starterBundlePurchasedObject.SetActive(false);
            starterBundlePriceObject.SetActive(true);
            starterBundleButton.interactable = true;
        }

        if (homebase.epicBundleUnlockedBool)
        {
            epicBundlePurchasedObject.SetActive(true);
            epicBundlePriceObject.SetActive(false);
            epicBundleButton.interactable = false;
        }
        else
        {
            epicBundlePurchasedObject.SetActive(false);
            epicBundlePriceObject.SetActive(true);
            epicBundleButton.interactable = true;
        }

        if (homebase.disableAdsUnlockedBool)
        {
            disableAdsPurchasedObject.SetActive(true);
            disableAdsPriceObject.SetActive(false);
            disableAdsButton.interactable = false;
        }
        else
        {
            disableAdsPurchasedObject.SetActive(false);
            disableAdsPriceObject.SetActive(true);
            disableAdsButton.interactable = true;
        }

        if (managers.managerPackPurchasedBool)
        {
            managerPackPurchasedObject.SetActive(true);
            managerPackPriceObject.SetActive(false);
            managerPackButton.interactable = false;
        }
        else
        {
            managerPackPurchasedObject.SetActive(false);
            managerPackPriceObject.SetActive(true);
            managerPackButton.interactable = true;
        }

        // The exodus pack is offered only after both the starter and epic bundles are bought.
        // Until then its whole entry is hidden.
        if(homebase.starterBundleUnlockedBool && homebase.epicBundleUnlockedBool)
        {
            exodusPackObject.SetActive(true);

            if (homebase.exodusBundleUnlockedBool)
            {
                exodusBundlePurchasedObject.SetActive(true);
                exodusBundlePriceObject.SetActive(false);
                exodusBundleButton.interactable = false;
            }
            else
            {
                exodusBundlePurchasedObject.SetActive(false);
                exodusBundlePriceObject.SetActive(true);
                exodusBundleButton.interactable = true;
            }
        }
        else
        {
            exodusPackObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the flags recording that the store was opened from an ad or the starter pack ad, so
    /// the next opening is treated as a plain visit.
    /// </summary>
    public void StorePanelClose()
    {
        sounds.Sound1();
        storePanel.SetActive(false);
        storePanelOpenBool = false;
        homebase.starterPackFromAdBool = false;
        ads.storeOpenedFromAdPanel = false;
    }


    /// <summary>
    /// Hides the resource tiles in three index ranges: ores from 1, alloys from 31, and items from
    /// 71, each up to its unlocked maximum. Tile 0, tiles 30 and 70, and tiles beyond each maximum
    /// are not touched.
    /// </summary>
    public void DisableResourceTiles()
    {
        // Each guard skips its range when nothing in it is unlocked. For example, maxOreUnlocked 5
        // hides tiles 1 to 5, and maxAlloyUnlocked 30 hides no alloy tile.
        if (homebase.maxOreUnlocked > 0)
        {
            for (int i = 1; i <= homebase.maxOreUnlocked; i++)
            {
                resourceTile[i].SetActive(false);
            }
        }

        if (homebase.maxAlloyUnlocked > 30)
        {
            for (int i = 31; i <= homebase.maxAlloyUnlocked; i++)
            {
                resourceTile[i].SetActive(false);
            }
        }

        if (homebase.maxItemUnlocked > 70)
        {
            for (int i = 71; i <= homebase.maxItemUnlocked; i++)
            {
                resourceTile[i].SetActive(false);
            }
        }
    }

    
}
