/*
 * The UIManager code here does back-button and close handling and runs the planet detail panel.
 * CloseAll closes one open panel per call, picked by a fixed priority order of open flags, and
 * opens an exit screen only when nothing else was closed and backButtonBool is set.
 * CloseAllOtherMainPanels runs after the resource panel opens and closes whichever other
 * bottom-bar panel is still open beside it. PlanetPanelOpen either shows the planet at
 * IntSelect.planetSelectInt or buys it through PlanetUnlock. The arrow, priority and upgrade
 * methods change that shared state and then call PlanetPanelOpen again to redraw.
 * PlanetPanelRoutine refreshes resource counts until PlanetPanelClose stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public partial class UIManager : MonoBehaviour
{

        /// <summary>
        /// Walks one else-if chain and closes only the first open panel it finds, so each back
        /// press removes one layer. Child dialogs are checked before their parents: rover mission
        /// and reward before the rover panel, manager slot, discard, promote, recruit and detail
        /// before the manager panel, and the prestige confirm dialog before the prestige panel.
        /// That order keeps a parent from closing while its child is still showing. Callers that
        /// open a panel also call this first, so a new panel replaces the top one instead of
        /// stacking on it.
        /// </summary>
        public void CloseAll()
    {
        // The tooltip is closed on every call, whichever branch runs, including when nothing else
        // is open.
        tooltips.CloseToolTip();
        if (resourcePanelOpenBool == true)
        {
            ResourcePanelClose();
        }
        else if (marketPanelOpenBool == true)
        {
            MarketPanelClose();
        }
        else if (storePanelOpenBool == true)
        {
            StorePanelClose();
            // The three checks are separate ifs, so every ship flagged as ready teleports in on
            // this close. Each flag is cleared right after its teleport, so the arrival plays only
            // once.
            if (homebase.daughtershipTeleportInReadyBool == true)
            {
                homebase.DaughtershipTeleportIn();
                homebase.daughtershipTeleportInReadyBool = false;
            }
            if (homebase.eldershipTeleportInReadyBool == true)
            {
                homebase.EldershipTeleportIn();
                homebase.eldershipTeleportInReadyBool = false;
            }
            if (homebase.exodusTeleportInReadyBool == true)
            {
                homebase.ExodusTeleportIn();
                homebase.exodusTeleportInReadyBool = false;
            }
        }
        else if (statsPanelOpenBool == true)
        {
            StatsPanelClose();
        }
        else if (achievementsPanelOpenBool == true)
        {
            AchievementsPanelClose();
        }
        else if (tasks.taskPanelOpenBool == true)
        {
            tasks.TaskPanelClose();
        }

        else if (prestigePanelOpenBool == true)
        {
            // A second press is needed to leave prestige with the confirm dialog open: the first
            // closes only the dialog, and the next closes the panel.
            if (prestige.prestigeConfirmPanelOpenBool == false)
            {
                PrestigePanelClose();
            }
            else
            {
                prestige.PrestigePanelConfirmClose();
            }
        }

        else if (rovers.roverMissionSelectPanelOpenBool == true)
        {
            // The rover sub-panels are tested before roverPanelOpenBool so they close ahead of the
            // rover panel they sit on.
            RoverMissionPanelClose();
        }
        else if (rovers.roverRewardPanelOpenBool == true)
        {
            RoverRewardPanelClose();
        }
        else if (rovers.roverPanelOpenBool == true)
        {
            RoverPanelClose();
        }

         else if (prestige.prestigeConstructRoomPanelOpenBool == true)
        {
            prestige.PrestigeConstructRoomPanelClose();
        }

        else if (projectDetailPanelOpenBool == true)
        {
            ProjectDetailPanelClose();
        }
        else if (dailyGiftPanelOpenBool == true)
        {
            DailyGiftPanelClose();
            // The starter pack ad runs only when the flag is set and the starter bundle has not
            // been unlocked. The flag is not cleared here, so later closes of the daily gift panel
            // can run it again.
            if (starterPackAdActivateOnNextCloseBool == true)
            {
                if(homebase.starterBundleUnlockedBool == false)
                {
                    homebase.StarterPackAdActivate();
                }
                
            }
        }

        else if (projectDetailPanelOpenBool == true)
        {
            ProjectDetailPanelClose();
        }
        else if (projectPanelOpenBool == true)
        {
            ProjectPanelClose();
        }

        else if (boostPanelOpenBool == true)
        {
            BoostPanelClose();
        }
        else if (achievements.cloudSavePanelOpenBool == true)
        {
            achievements.CloudSavePanelClose();
        }

        else if (achievements.googlePlayPanelOpen == true)
        {
            achievements.GooglePlayPanelClose();
            if (achievements.cloudSavePanelOpenBool == true)
            {
                achievements.CloudSavePanelClose();
            }
        }
        else if (helpPanelOpenBool == true)
        {
            HelpPanelClose();
        }
        else if (changeLogOpenBool == true)
        {
            ChangeLogClose();
        }
        else if (resetPanelOpenBool == true)
        {
            ResetPanelClose();
        }

        else if (creditsPanelOpenBool == true)
        {
            CreditsPanelClose();
        }

        else if (settingsPanelOpenBool == true)
        {
            // Closing settings triggers the same pending ship teleports as closing the store, one
            // check per ship.
            CloseSettingsPanel();
            if (homebase.daughtershipTeleportInReadyBool == true)
            {
                homebase.DaughtershipTeleportIn();
                homebase.daughtershipTeleportInReadyBool = false;
            }
            if (homebase.eldershipTeleportInReadyBool == true)
            {
                homebase.EldershipTeleportIn();
                homebase.eldershipTeleportInReadyBool = false;
            }
            if (homebase.exodusTeleportInReadyBool == true)
            {
                homebase.ExodusTeleportIn();
                homebase.exodusTeleportInReadyBool = false;
            }
        }


        else if (managerSlotPanelOpenBool == true)
        {
            ManagerSlotPanelClose();
        }
        else if (managerDiscardPanelOpenBool == true)
        {
            ManagerDiscardClose();
        }
        else if (managerPromotePanelOpenBool == true)
        {
            ManagerPromotePanelClose();
        }

        else if (managerRecruitPanelOpenBool == true)
        {
            ManagerRecruitPanelClose();
        }

        else if (managerDetailPanelOpenBool == true)
        {
            ManagerDetailPanelClose();
        }
        else if (managerPanelOpenBool == true)
        {
            ManagerPanelClose();
        }
        else if (planetPanelOpenBool == true)
        {
            PlanetPanelClose();
            // PlanetUnlock sets rateGameOnNextCloseBool when the seventh planet is bought. Nothing
            // here clears it, so the rate-game prompt starts on this close whenever the flag is
            // still set.
            if (rateGameOnNextCloseBool == true)
            {
                homebase.RateGamePanelFunctionStart();
            }
        }
        else if (colonize.colonizePanelOpenBool == true)
        {
            ColonizePanelClose();
        }


        else if (homebase.starterPackSpecificPanelOpenBool == true)
        {
            // Each pack detail panel releases only its own ship: the starter pack releases the
            // daughtership, the epic pack the eldership, and the exodus pack the exodus ship.
            homebase.StarterPackPanelClose();
            if (homebase.daughtershipTeleportInReadyBool == true)
            {
                homebase.DaughtershipTeleportIn();
                homebase.daughtershipTeleportInReadyBool = false;
            }
        }

        else if (homebase.epicPackSpecificPanelOpenBool == true)
        {
            homebase.EpicPackDetailPanelClose();
            if (homebase.eldershipTeleportInReadyBool == true)
            {
                homebase.EldershipTeleportIn();
                homebase.eldershipTeleportInReadyBool = false;
            }
        }

        else if (homebase.exodusPackSpecificPanelOpenBool == true)
        {
            homebase.ExodusPackDetailPanelClose();
            if (homebase.exodusTeleportInReadyBool == true)
            {
                homebase.ExodusTeleportIn();
                homebase.exodusTeleportInReadyBool = false;
            }
        }


        else if (prestigeRewardPanelOpenBool == true)
        {
            // Prestige sub-panels (the construct room, then room detail) close first, and the
            // reward panel closes only when neither is open.
            if (prestige.prestigeConstructRoomPanelOpenBool == true)
            {
                prestige.PrestigeConstructRoomPanelClose();
            }
            else if (prestige.roomDetailPanelOpenBool == true)
            {
                prestige.RoomDetailPanelClose();
            }

            else
            {
                PrestigeRewardPanelClose();
            }
        }
        else if (smeltPanelOpenBool == true)
        {
            SmeltPanelClose();
        }
        else if (welcomeBackPanelOpenBool == true)
        {
            WelcomePanelClose();
        }
        else if (beacon.beaconPanelOpenBool == true)
        {
            beacon.BeaconPanelClose();
        }

        else if (homebase.daughtershipDetailPanelOpenBool == true)
        {
            homebase.DaughtershipDetailPanelClose();
        }
        else if (homebase.eldershipDetailPanelOpenBool == true)
        {
            homebase.EldershipDetailPanelClose();
        }
        else if (homebase.exodusDetailPanelOpenBool == true)
        {
            homebase.ExodusDetailPanelClose();
        }

        else if (managers.managerPackPanelOpenBool == true)
        {
            managers.ManagerPackClose();
        }

        else if (ads.adPanelOpenBool == true)
        {
            ads.AdPanelClose();
        }


        else if (challenge.challengeStartPanelOpen == true)
        {
            // The order is: the are-you-sure dialog first, then the double credits panel, then the
            // challenge start panel itself. Each press closes one of them.
            if (challenge.challengeStartAreYouSureOpen == true)
            {
                challenge.ChallengeStartAreYouSureClose();
            }
            else if (challenge.doubleCreditsBool == true)
            {
                challenge.DoubleCreditsPanelClose();
            }

            else
            {
                challenge.ChallengeStartPanelClose();
            }
        }

        else if (challenge.challengeProgressPanelOpen == true)
        {
            // An open end-early confirmation is closed before the progress panel it covers.
            if(challenge.challengeEndEarlyAreYouSurePanelOpenBool == true)
            {
                challenge.ChallengeEndEarlyAreYouSurePanelClose();
            }
            else
            {
                challenge.ChallengeProgressPanelClose();
            }
            
        }


        else if (backButtonBool == true)
        {
            // Reached only when every flag above is false, so a back press with nothing to close
            // opens the exit screen.
            ExitScreenOpen();
        }

        // Cleared after every call, so a back press counts only for the call it came before. Later
        // CloseAll calls from panel-open methods cannot open the exit screen by mistake.
        backButtonBool = false;
    }




        /// <summary>
        /// The five blocks are separate ifs, not else-ifs, so each block sees what the blocks above
        /// it have already closed. Inside a block only the first open panel in its list is closed.
        /// For example, with resource and boost open, the resource block closes boost. The boost
        /// block then does nothing, because it checks boostPanelOpenBool again, and the resource
        /// panel stays open.
        /// </summary>
        public void CloseAllOtherMainPanels()
    {
        //resource panel - from boost, project, or prestige
        if (resourcePanelOpenBool == true)
        {
            if (smeltPanelOpenBool == true)
            {
                SmeltPanelClose();
            }
            else if (projectPanelOpenBool == true)
            {
                ProjectPanelClose();
            }
            else if (boostPanelOpenBool == true)
            {
                BoostPanelClose();
            }
            else if (prestigeRewardPanelOpenBool == true)
            {
                PrestigeRewardPanelClose();
            }
        }

        //smelt panel - from project
        if (smeltPanelOpenBool == true)
        {
            if (resourcePanelOpenBool == true)
            {
                ResourcePanelClose();
            }
            else if (projectPanelOpenBool == true)
            {
                ProjectPanelClose();
            }
            else if (boostPanelOpenBool == true)
            {
                BoostPanelClose();
            }
            else if (prestigeRewardPanelOpenBool == true)
            {
                PrestigeRewardPanelClose();
            }
        }


        //project panel - from resource, boost, prestige
        if (projectPanelOpenBool == true)
        {
            if (smeltPanelOpenBool == true)
            {
                SmeltPanelClose();
            }
            else if (resourcePanelOpenBool == true)
            {
                ResourcePanelClose();
            }
            else if (boostPanelOpenBool == true)
            {
                BoostPanelClose();
            }
            else if (prestigeRewardPanelOpenBool == true)
            {
                PrestigeRewardPanelClose();
            }
        }

        //boost panel - from resource, project, or prestige
        if (boostPanelOpenBool == true)
        {
            if (smeltPanelOpenBool == true)
            {
                SmeltPanelClose();
            }
            else if (projectPanelOpenBool == true)
            {
                ProjectPanelClose();
            }

            else if (resourcePanelOpenBool == true)
            {
                ResourcePanelClose();
            }
            else if (prestigeRewardPanelOpenBool == true)
            {
                PrestigeRewardPanelClose();
            }
        }

        
        //prestige reward panel - from resource, boost project
        if (prestigeRewardPanelOpenBool == true)
        {
            if (smeltPanelOpenBool == true)
            {
                SmeltPanelClose();
            }
            else if (projectPanelOpenBool == true)
            {
                ProjectPanelClose();
            }
            else if (boostPanelOpenBool == true)
            {
                BoostPanelClose();
            }
            else if (resourcePanelOpenBool == true)
            {
                ResourcePanelClose();
            }
        }

        

    }



        /// <summary>
        /// There are four outcomes. In boost-select mode the tap goes to the boost system. An
        /// unlocked planet shows or refreshes the panel. A locked planet the player can afford goes
        /// to PlanetUnlock, which marks it unlocked and calls back into this method. A locked
        /// planet the player cannot afford does nothing.
        /// </summary>
        public void PlanetPanelOpen()
    {
            if (boosts.planetBoostSelectActive == false)
            {
                if (planets.planetUnlocked[IntSelect.planetSelectInt] == true)
                {
                    // When the planet panel is the top open panel, CloseAll closes it here, which
                    // stops PlanetPanelRoutine. The steps below then reopen it and restart the
                    // routine, so calling this method again is how the panel refreshes. That close
                    // also runs CloseAll's rate-game check.
                    CloseAll();

                    sounds.Sound0();
                    planetPanel.SetActive(true);
                    planetPanelOpenBool = true;
                    planetImage.sprite = planetSpriteArray[IntSelect.planetSelectInt];
                    // The shown number is the index plus one. For example, index 0 with name N
                    // shows "1. N".
                    planetNameText.text = (IntSelect.planetSelectInt + 1).ToString("f0") + ". " + planets.planetName[IntSelect.planetSelectInt];

                    // With only one planet unlocked the arrows are hidden, because the seek loops
                    // would return to the same planet.
                    if (homebase.planetsUnlocked > 1)
                    {
                        planetPanelLeftArrowObject.SetActive(true);
                        planetPanelRightArrowObject.SetActive(true);
                    }
                    else
                    {
                        planetPanelLeftArrowObject.SetActive(false);
                        planetPanelRightArrowObject.SetActive(false);
                    }

                    // Every pass sets the same slots, so the result depends only on the resource
                    // count. A count of 1 shows slot 0, 2 shows slots 0 and 1, and any other count
                    // shows all three. With a count of 0 the loop never runs and the slots keep
                    // their last state.
                    for (int l = 0; l <= (planets.planetResourcesAvailable[IntSelect.planetSelectInt] - 1); l++)
                    {
                        if (planets.planetResourcesAvailable[IntSelect.planetSelectInt] == 1)
                        {
                            planetResourcePanel[0].SetActive(true);
                            planetResourcePanel[1].SetActive(false);
                            planetResourcePanel[2].SetActive(false);

                            // planetResource[planet, slot] holds a resource index, which picks the
                            // sprite here and the name in PlanetPanelRoutine.
                            planetResourceImage[0].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 0]];

                        }
                        else if (planets.planetResourcesAvailable[IntSelect.planetSelectInt] == 2)
                        {
                            planetResourcePanel[0].SetActive(true);
                            planetResourcePanel[1].SetActive(true);
                            planetResourcePanel[2].SetActive(false);

                            planetResourceImage[0].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 0]];
                            planetResourceImage[1].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 1]];

                        }
                        else
                        {
                            planetResourcePanel[0].SetActive(true);
                            planetResourcePanel[1].SetActive(true);
                            planetResourcePanel[2].SetActive(true);

                            planetResourceImage[0].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 0]];
                            planetResourceImage[1].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 1]];
                            planetResourceImage[2].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 2]];

                        }
                    }

                    // The priority checkboxes appear only after project 8 is unlocked. The stars
                    // are indexed by slot, and the PlanetResourcePriorityChange methods store 0, 1
                    // or 2 in planetResourcePriority1.
                    if (projects.projectUnlockedBool[8] == true)
                    {
                        if (planets.planetResourcesAvailable[IntSelect.planetSelectInt] == 1)
                        {
                            priorityCheckbox[0].SetActive(true);
                            priorityCheckbox[1].SetActive(false);
                            priorityCheckbox[2].SetActive(false);

                            priorityCheckboxStar[planets.planetResourcePriority1[IntSelect.planetSelectInt]].SetActive(true);

                        }
                        else if (planets.planetResourcesAvailable[IntSelect.planetSelectInt] == 2)
                        {
                            priorityCheckbox[0].SetActive(true);
                            priorityCheckbox[1].SetActive(true);
                            priorityCheckbox[2].SetActive(false);

                            priorityCheckboxStar[planets.planetResourcePriority1[IntSelect.planetSelectInt]].SetActive(true);
                            priorityCheckboxStar[planets.planetResourcePriority2[IntSelect.planetSelectInt]].SetActive(false);
                        }
                        else
                        {
                            priorityCheckbox[0].SetActive(true);
                            priorityCheckbox[1].SetActive(true);
                            priorityCheckbox[2].SetActive(true);

                            priorityCheckboxStar[planets.planetResourcePriority1[IntSelect.planetSelectInt]].SetActive(true);
                            priorityCheckboxStar[planets.planetResourcePriority2[IntSelect.planetSelectInt]].SetActive(false);
                            priorityCheckboxStar[planets.planetResourcePriority3[IntSelect.planetSelectInt]].SetActive(false);

                        }
                    }

                    // Runs before the cost and text updates so the manager section matches the
                    // planet now selected.
                    PlanetManagerInfoUpdate();

                    // The planet values and the three upgrade costs are recalculated first. The
                    // Update methods below only format the cost and visible-stat arrays, so
                    // calling them first would show stale numbers.
                    planets.SinglePlanetCalc();
                    planets.MiningSpeedUpgradeCostCalc();
                    planets.TravelSpeedUpgradeCostCalc();
                    planets.CargoUpgradeCostCalc();
                    MiningSpeedUpgradeUpdate();
                    TravelSpeedUpgradeUpdate();
                    CargoUpgradeUpdate();
                    PlanetUpgradeButtonLockUnlock();

                    // Started by name so that StopCoroutine("PlanetPanelRoutine") in
                    // PlanetPanelClose can stop it. Unity's string overload stops only coroutines
                    // that were started by string.
                    StartCoroutine("PlanetPanelRoutine");

                    //Managers - Check if pane is unlocked                    
                    if (projects.projectUnlockedBool[15] == true)
                    {
                        // The manager section is shown only after project 15 is unlocked.
                        managerPlanetGroupObject.SetActive(true);
                    }
                    else
                    {
                        managerPlanetGroupObject.SetActive(false);
                    }

                    //Colonize - Check if unlocked
                    if (projects.projectUnlockedBool[21] == true)
                    {
                        // With project 21 unlocked, the colonize button shows when this planet has
                        // a request waiting, a colony level above zero, or a reward ready.
                        if (colonize.requestReady[IntSelect.planetSelectInt] == true || colonize.planetColonyLevel[IntSelect.planetSelectInt] > 0 || colonize.rewardReady[IntSelect.planetSelectInt] == true)
                        {
                            colonize.planetPanelColonizeButtonObject.SetActive(true);
                        }
                        else
                        {
                            colonize.planetPanelColonizeButtonObject.SetActive(false);
                        }
                    }
                    else
                    {
                        colonize.planetPanelColonizeButtonObject.SetActive(false);
                    }

                }

                else if (homebase.cash >= planets.planetUnlockPrice[IntSelect.planetSelectInt])
                {
                    // Cash equal to the price is enough to buy the planet, because the check is
                    // >=.
                    PlanetUnlock();
                }

            }
            ///////////////////////////////planet boost panel
            else if (boosts.planetBoostSelectActive == true)
            {
                // In boost-select mode the planet tap is handed to the boost system and the panel
                // is not opened.
                boosts.PlanetsBoostStart();
            }
        

    }

        /// <summary>
        /// Fills the planet panel's manager section from the manager index stored for the selected
        /// planet. The index is kept in the shared field managerInt.
        /// </summary>
        public void PlanetManagerInfoUpdate()
    {
        if(planets.managerAssignedBool[IntSelect.planetSelectInt] == true)
        {
            managerInt = planets.managerAssignedInt[IntSelect.planetSelectInt];

            managerPlanetName.text = managers.managerName[managerInt];
            managerPlanetClass.text = managers.classString[managers.managerClass[managerInt]] + string.Empty;
            managerPlanetBenefit.text = managers.managerStatString0[managerInt];

            // Stars up to the manager's level are turned on and the rest turned off. For example,
            // level 3 with five stars lights stars 0 to 2 and hides 3 and 4. The level must not be
            // larger than managerPlanetStar.Length.
            for (int l = 0; l < managers.managerLevel[managerInt]; l++)
            {
                managerPlanetStar[l].SetActive(true);
            }

            for (int k = managers.managerLevel[managerInt]; k < managerPlanetStar.Length; k++)
            {
                managerPlanetStar[k].SetActive(false);
            }

            managers.planetDetailManagerNoneAssignedObject.SetActive(false);
            managers.planetDetailManagerObject.SetActive(true);

            managers.planetDetailFaceImage.sprite = managers.headSprite[managers.managerFaceInt[managerInt]];
            managers.planetDetailHeadImage.sprite = managers.hatSprite[managers.managerHeadInt[managerInt]];
            managers.planetDetailClothesImage.sprite = managers.clothesSprite[managers.managerClothesInt[managerInt]];

        }

        else
        {
            // With no manager assigned, the texts are cleared, every star is hidden, and the "none
            // assigned" object replaces the portrait.
            managerPlanetName.text = string.Empty;
            managerPlanetClass.text = string.Empty;
            managerPlanetBenefit.text = string.Empty;

            for (int l = 0; l < managerPlanetStar.Length; l++)
            {
                managerPlanetStar[l].SetActive(false);
            }

            managers.planetDetailManagerNoneAssignedObject.SetActive(true);
            managers.planetDetailManagerObject.SetActive(false);
        }
           

    }


        /// <summary>
        /// Buys the selected planet. planetUnlocked is set to true before PlanetPanelOpen is
        /// called, so that call shows the panel instead of coming back here. Cash is taken after
        /// the checks in PlanetPanelOpen and is not checked again here.
        /// </summary>
        public void PlanetUnlock()
    {
        sounds.Sound0();

        homebase.planetsUnlocked++;

        planets.l = IntSelect.planetSelectInt;
        // The default priority has to be set before the bonuses, because the bonuses go to
        // whichever resource becomes planetResourcePriority1.
        planets.SetDefaultPriority();

        // Projects 58 and 65 each add 15 yield points to the priority resource, so with both
        // unlocked it gets +30. The PlanetResourcePriorityChange methods move this bonus when the
        // priority changes.
        if (projects.projectUnlockedBool[58] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] += 15;
        }

        if (projects.projectUnlockedBool[65] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] += 15;
        }

        // Keeps bestPlanetUnlocked as the highest planet index bought so far.
        if (IntSelect.planetSelectInt > planets.bestPlanetUnlocked)
        {
            planets.bestPlanetUnlocked = IntSelect.planetSelectInt;
        }

        planets.planetSpeedPastMax[IntSelect.planetSelectInt] = false;

        planets.ChangeBeginningTimerAdjustment();
        planets.SinglePlanetCalc();
        // The planet's values are recalculated and its trip restarted before it is marked unlocked
        // below.
        planets.RestartTrip();

        planets.planetUnlocked[IntSelect.planetSelectInt] = true;

        homebase.cash = homebase.cash - planets.planetUnlockPrice[IntSelect.planetSelectInt];
        CashUpdate();

        planetSpaceImage[IntSelect.planetSelectInt].color = noColor;
        planetUnlockPriceObject[IntSelect.planetSelectInt].SetActive(false);
        spaceships.shipSliderObject[IntSelect.planetSelectInt].SetActive(true);

        PlanetPanelOpen();


        // Each resource found for the first time is marked discovered and the maximums are
        // recalculated. homebase.tempInt is set to the resource index right before
        // CalculateResourceActualValue, which reads it.
        for (int j = 0; j <= (planets.planetResourcesAvailable[IntSelect.planetSelectInt] - 1); j++)
        {
            if (homebase.resourceDiscovered[planets.planetResource[IntSelect.planetSelectInt, j]] == false)
            {
                homebase.resourceDiscovered[planets.planetResource[IntSelect.planetSelectInt, j]] = true;
                homebase.CalculateMaxResources();
                homebase.tempInt = planets.planetResource[IntSelect.planetSelectInt, j];
                homebase.CalculateResourceActualValue();
            }
        }

        planets.SinglePlanetValuePerSec();

        ////////////tasks
        if (homebase.planetsUnlocked == 2 && prestige.galaxiesSold == 0)
        {
            
            // Tasks start at the second planet, but only while no galaxy has been sold.
            tasks.TasksStart();
        }
        if(homebase.planetsUnlocked == 3 && prestige.galaxiesSold == 0)
        {
        }
        else if (homebase.planetsUnlocked == 4 && prestige.galaxiesSold == 0)
        {
            
            // At the fourth planet in the first galaxy, the task help arrow shows only if the
            // first task is still open.
            if(tasks.taskComplete[0] == false)
            {
                tasks.taskHelpArrowObject.SetActive(true);
            }
            
        }
       
       
        else if(homebase.planetsUnlocked == 6)
        {
            
            //activate marketbutton
            upperMarketButtonObject.SetActive(true);
            // The sixth planet shows the market button and starts the first market event. This
            // branch does not check galaxiesSold.
            market.FirstMarketEvent();
        }

        if(homebase.planetsUnlocked == 7)
        {
            // Read by CloseAll, which starts the rate-game prompt the next time the planet panel
            // closes.
            rateGameOnNextCloseBool = true;
        }


        ////////dialogue
        if (IntSelect.planetSelectInt > planets.bestPlanetUnlockedEver)
        {
            // bestPlanetUnlockedEver is a separate high-water mark that gates the one-time
            // dialogue and analytics event below. Each planet index triggers them at most once.
            planets.bestPlanetUnlockedEver = IntSelect.planetSelectInt;

            if (IntSelect.planetSelectInt == 1)
            {
                dialogue.currentTextInt = 19;
                // Dialogue 19 plays only the first time planet index 1, the second planet, is
                // reached.
                dialogue.AnimateTextStart();
            }

            UnityAnalytic.Instance.PlanetUnlockedFirstTime();
        }
    }


        /// <summary>
        /// Each upgrade button is enabled when cash is at least its cost: index 0 is mining speed,
        /// 1 is travel speed, 2 is cargo. The three Update methods below each call this, so
        /// refreshing any upgrade also refreshes all three buttons.
        /// </summary>
        public void PlanetUpgradeButtonLockUnlock()
    {
        //mining speed
        if (homebase.cash >= planets.miningSpeedUpgradeCost[IntSelect.planetSelectInt])
        {
            planetUpgradeButton[0].interactable = true;
        }
        else
        {
            planetUpgradeButton[0].interactable = false;
        }

        //travel speed
        if (homebase.cash >= planets.speedUpgradeCost[IntSelect.planetSelectInt])
        {
            planetUpgradeButton[1].interactable = true;
        }
        else
        {
            planetUpgradeButton[1].interactable = false;
        }

        //cargo capacity
        if (homebase.cash >= planets.cargoUpgradeCost[IntSelect.planetSelectInt])
        {
            planetUpgradeButton[2].interactable = true;
        }
        else
        {
            planetUpgradeButton[2].interactable = false;
        }
    }

        public void MiningSpeedUpgradeUpdate()
    {
        // Reads the cost that MiningSpeedUpgradeCostCalc last wrote, so that calculation must run
        // before this method.
        miningSpeedUpgradeCostText.text = "$ " + Converter.Instance.GetNumberIntoString(planets.miningSpeedUpgradeCost[IntSelect.planetSelectInt], false, false);

        miningSpeedText.text = planets.miningSpeedVisible[IntSelect.planetSelectInt].ToString("f2") + " / sec";
        miningSpeedLevelText.text = "Lv. " + planets.miningSpeedLevel[IntSelect.planetSelectInt];

        
        // Rates below 100 show two decimals, so 12.5 shows as "12.50/sec". At 100 or more the
        // Converter's number formatting is used.
        for (int l = 0; l <= (planets.planetResourcesAvailable[IntSelect.planetSelectInt] - 1); l++)
        {
            if (planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, l] < 100f)
            {
                planetResourcePerSecText[l].text = planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, l].ToString("f2") + "/sec";
            }
            else
            {
                planetResourcePerSecText[l].text = Converter.Instance.GetNumberIntoString(planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, l], false, false) + "/sec";
            }
        }

        PlanetUpgradeButtonLockUnlock();
    }

        public void TravelSpeedUpgradeUpdate()
    {
        // Like the mining update, this only formats values the planets calc methods have already
        // computed.
        travelSpeedUpgradeCostText.text = "$ " + Converter.Instance.GetNumberIntoString(planets.speedUpgradeCost[IntSelect.planetSelectInt], false, false);
        travelSpeedText.text = planets.speedVisible[IntSelect.planetSelectInt].ToString("f2") + " mkph";
        travelSpeedLevelText.text = "Lv. " + planets.speedLevel[IntSelect.planetSelectInt];
        PlanetUpgradeButtonLockUnlock();
    }

    public void CargoUpgradeUpdate()
    {
        cargoUpgradeCostText.text = "$ " + Converter.Instance.GetNumberIntoString(planets.cargoUpgradeCost[IntSelect.planetSelectInt], false, false);
        // Cargo is formatted with the Converter at every size, without the below-100 decimal
        // format used for rates.
        cargoText.text = Converter.Instance.GetNumberIntoString(planets.cargoVisible[IntSelect.planetSelectInt], false, false);
        cargoLevelText.text = "Lv. "+ planets.cargoLevel[IntSelect.planetSelectInt];
        PlanetUpgradeButtonLockUnlock();
    }


        /// <summary>
        /// Makes slot 0 the priority resource. The yield bonus is taken off the old priority slot
        /// before the new one is stored, then added to whatever planetResourcePriority1 holds after
        /// SetNewPriorities. For example, with both projects and old priority 2, slot 2 loses 30
        /// and slot 0 gains 30. Reversing these steps would take the bonus off the wrong slot.
        /// </summary>
        public void PlanetResourcePriorityChange0()
    {
        sounds.Sound0();

        //remove resourceYield bonus
        if (projects.projectUnlockedBool[58] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] -= 15;
        }

        if (projects.projectUnlockedBool[65] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] -= 15;
        }

        //|update priority
        planets.planetResourcePriority1[IntSelect.planetSelectInt] = 0;

        priorityCheckboxStar[0].SetActive(true);
        priorityCheckboxStar[1].SetActive(false);
        priorityCheckboxStar[2].SetActive(false);

        // May change the stored priorities, which is why the bonus below reads
        // planetResourcePriority1 again instead of assuming slot 0.
        planets.SetNewPriorities();

        //apply resourceYield bonus to new
        if (projects.projectUnlockedBool[58] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] += 15;
        }

        if (projects.projectUnlockedBool[65] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] += 15;
        }

        // Reopening redraws the yield and star display with the new priorities.
        PlanetPanelOpen();
    }





        /// <summary>
        /// Same steps as PlanetResourcePriorityChange0, but makes slot 1 the priority resource.
        /// </summary>
        public void PlanetResourcePriorityChange1()
    {
        sounds.Sound0();

        //remove resourceYield bonus
        if (projects.projectUnlockedBool[58] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] -= 15;
        }

        if (projects.projectUnlockedBool[65] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] -= 15;
        }

        //|update priority
        planets.planetResourcePriority1[IntSelect.planetSelectInt] = 1;

        priorityCheckboxStar[0].SetActive(false);
        priorityCheckboxStar[1].SetActive(true);
        priorityCheckboxStar[2].SetActive(false);

        planets.SetNewPriorities();

        //apply resourceYield bonus to new
        if (projects.projectUnlockedBool[58] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] += 15;
        }
        if (projects.projectUnlockedBool[65] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] += 15;
        }
        PlanetPanelOpen();
    }





        /// <summary>
        /// Same steps as PlanetResourcePriorityChange0, but makes slot 2 the priority resource.
        /// </summary>
        public void PlanetResourcePriorityChange2()
    {
        sounds.Sound0();

        //remove resourceYield bonus
        if (projects.projectUnlockedBool[58] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] -= 15;
        }
        if (projects.projectUnlockedBool[65] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] -= 15;
        }

        //|update priority
        planets.planetResourcePriority1[IntSelect.planetSelectInt] = 2;

        priorityCheckboxStar[0].SetActive(false);
        priorityCheckboxStar[1].SetActive(false);
        priorityCheckboxStar[2].SetActive(true);

        planets.SetNewPriorities();

        //apply resourceYield bonus to new
        if (projects.projectUnlockedBool[58] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] += 15;
        }

        if (projects.projectUnlockedBool[65] == true)
        {
            planets.planetResourceYield[IntSelect.planetSelectInt, planets.planetResourcePriority1[IntSelect.planetSelectInt]] += 15;
        }

        PlanetPanelOpen();
    }

        /// <summary>
        /// Steps the selection backward until it lands on an unlocked planet, wrapping from index 0
        /// to the last index. For example, with planets 0 to 2 unlocked out of 10, a press at 0
        /// jumps to 9 and walks down to 2. At least one planet must be unlocked or the loop never
        /// ends.
        /// </summary>
        public void PlanetLeftArrow()
    {
        sounds.Sound1();


            // planetUnlockedSeekBool is a shared stop flag for both arrow loops. It must be false
            // when a press starts.
            while (planetUnlockedSeekBool == false)
        {
            if (IntSelect.planetSelectInt == 0)
            {
                IntSelect.planetSelectInt = planets.planetUnlocked.Length - 1;
                if (planets.planetUnlocked[IntSelect.planetSelectInt] == true)
                {
                    planetUnlockedSeekBool = true;
                }
            }
            else
            {
                IntSelect.planetSelectInt = IntSelect.planetSelectInt - 1;
                if (planets.planetUnlocked[IntSelect.planetSelectInt] == true)
                {
                    planetUnlockedSeekBool = true;
                }
            }
        }
        PlanetPanelOpen();
        // Reset after the panel reopens so the next arrow press runs its seek loop again.
        planetUnlockedSeekBool = false;
    }

        /// <summary>
        /// Steps the selection forward to the next unlocked planet. Stepping past the last index
        /// wraps to 0 and stops there without checking whether index 0 is unlocked. For example,
        /// with planets 0 to 2 unlocked out of 10, a press at 2 walks 3 through 9 and ends on 0.
        /// </summary>
        public void PlanetRightArrow()
    {
        sounds.Sound1();


        while (planetUnlockedSeekBool == false)
        {
            if (IntSelect.planetSelectInt == planets.planetUnlocked.Length - 1)
            {
                IntSelect.planetSelectInt = 0;
                planetUnlockedSeekBool = true;
            }
            else
            {
                IntSelect.planetSelectInt = IntSelect.planetSelectInt + 1;

                if (planets.planetUnlocked[IntSelect.planetSelectInt] == true)
                {
                    planetUnlockedSeekBool = true;
                }
            }
        }
        PlanetPanelOpen();
        planetUnlockedSeekBool = false;
    }


        /// <summary>
        /// Clears the open flag that CloseAll tests, hides the upgrade description, and stops the
        /// refresh coroutine by the same name it was started with.
        /// </summary>
        public void PlanetPanelClose()
    {
        sounds.Sound1();

        planetPanel.SetActive(false);
        planetPanelOpenBool = false;

        planets.upgradeDescriptionPanel.SetActive(false);

        StopCoroutine("PlanetPanelRoutine");
    }



        /// <summary>
        /// The yield percentages, rates and resource names are written once when the routine
        /// starts. After that, only the resource counts refresh on each wait. A change in rate
        /// after the start shows only through MiningSpeedUpgradeUpdate or a reopen of the panel.
        /// </summary>
        public IEnumerator PlanetPanelRoutine()
    {
        for (int l = 0; l <= (planets.planetResourcesAvailable[IntSelect.planetSelectInt] - 1); l++)
        {
            // Yield is shown as a whole-number percent, so 45 shows as "45%".
            planetResourceYieldText[l].text = planets.planetResourceYield[IntSelect.planetSelectInt, l].ToString("f0") + "%";
            if (planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, l] < 100f)
            {
                planetResourcePerSecText[l].text = planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, l].ToString("f2") + "/sec";
            }
            else
            {
                planetResourcePerSecText[l].text = Converter.Instance.GetNumberIntoString(planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, l], false, false) + "/sec";
            }
            planetResourceNameText[l].text = homebase.resourceName[planets.planetResource[IntSelect.planetSelectInt, l]];
        }

        while (true)
        {
            //update resource count
            j = 0;

            // j is a class field, not a local. It is reset to 0 at the start of each refresh pass
            // and counts the planet's resource slots.
            while (j <= (planets.planetResourcesAvailable[IntSelect.planetSelectInt] - 1))
            {
                planetResourceCountText[j].text = Converter.Instance.GetNumberIntoString(planets.planetResourceCount[IntSelect.planetSelectInt, j] , false, false);

                j++;
            }




            // refreshTimer1 is a yield instruction kept in a field and reused on every pass, which
            // sets the refresh interval.
            yield return refreshTimer1;
        }
    }


    /// <summary>
    /// ///////////////////Resource Panel
    /// </summary>


        public void ResourcePanelOpen()
    {
        // Works as a toggle: a second press closes the resource panel, and otherwise it opens.
        if (resourcePanelOpenBool == true)
        {
            ResourcePanelClose();
        }
        else
        {
            // CloseAll runs before the flag is set, so it closes whatever was on top and not the
            // resource panel.
            CloseAll();

            sounds.Sound0();
            bottomBarButtonImage[0].sprite = bottomBarActiveButtonSprite;
            bottomBarActiveIcon[0].SetActive(true);
            bottomBarInactiveIcon[0].SetActive(false);
            resourcePanel.SetActive(true);
            resourcePanelOpenBool = true;

            ResourcePanelUpdate();

            // Started by name so that a name-based StopCoroutine can stop it.
            StartCoroutine("ResourcePanelRoutine");

            // Runs after resourcePanelOpenBool is true, so the resource block of
            // CloseAllOtherMainPanels closes any smelt, project, boost or prestige reward panel
            // still open.
            CloseAllOtherMainPanels();

            /////////resource detail
            if (projects.projectUnlockedBool[47] == true)
            {
                // The detail button appears only after project 47 is unlocked. An already open
                // detail panel is refreshed. Before the unlock, the panel and its flag are forced
                // off.
                resourceDetail.resourceDetailOpenButtonObject.SetActive(true);
                if (resourceDetail.resourceDetailPanelOpenBool == true)
                {
                    resourceDetail.UpdateStart();
                }
            }
            else
            {
                resourceDetail.resourceDetailOpenButtonObject.SetActive(false);
                resourceDetail.resourceDetailPanel.SetActive(false);
                resourceDetail.resourceDetailPanelOpenBool = false;
            }

            // Hint dialogue 28 is for the first galaxy with more than three planets, and 29 is for
            // a later galaxy with more than one planet. Both play only if auto-sell has never
            // completed and that dialogue has not been shown.
            if(dialogue.dialogueShownSaveBool[28] == false && homebase.autoSellResourceCompletedOnceBool == false && homebase.planetsUnlocked > 3 && prestige.galaxiesSold == 0)
            {
                dialogue.currentTextInt = 28;
                dialogue.AnimateTextStart();
            }

            if (dialogue.dialogueShownSaveBool[29] == false && homebase.autoSellResourceCompletedOnceBool == false && homebase.planetsUnlocked > 1 && prestige.galaxiesSold > 0)
            {
                dialogue.currentTextInt = 29;
                dialogue.AnimateTextStart();
            }
        }

    }
}
