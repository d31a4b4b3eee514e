/*
 * Drives the project detail view, the manager screens and the entry to the colonize panel, as one
 * part of the UIManager partial class. The project detail coroutine fills in a project once. For a
 * locked project it then loops on a timer to recolor the resource amounts and gate the research
 * button. The manager methods open and close a family of panels (list, detail, recruit, slots,
 * promote and discard), reading manager and planet data through the IntSelect indices and setting
 * each panel's open flag along with its GameObject. Promote mode is shared state:
 * ManagerPromotePanelOpen sets managerPromotePanelOpenBool so that ManagerDetailPanelOpen toggles
 * a discard pick instead of opening detail, and ManagerPanelOpen restores the normal assign-mode
 * labels once promote mode ends.
 */
using System.Collections;								// Needed for co-routines
using System.Collections.Generic;						// Needed for Dictionaries
using UnityEngine;										// Needed for smooth transition events
using UnityEngine.UI;									// Needed to use UnityEngine.UI for buttons, sliders, etc.
using UnityEngine.SceneManagement;						// Needed for scenes, allows movement between scenes
using UnityEngine.Purchasing;							// Needed for in app purchasing
using UnityEngine.Advertisements;						// Needed for Unity Ads
using System;											// Needed for Math.Floor function
using System.Linq;										// Needed to Reverse numbers
using CodeStage.AntiCheat.ObscuredTypes;				// Needed for anticheat
using UnityEngine.Analytics;							// Needed for analytics
using GooglePlayGames;									// Needed for Google Play Services
using GooglePlayGames.BasicApi;							// Needed for Google Play Services
using GooglePlayGames.BasicApi.Multiplayer;
using GameAnalyticsSDK;									// Needed for Game Analytics
using GameAnalyticsSDK.Setup;							// Needed for Game Analytics
using UnityEngine.Networking;							// Needed for UnityWebRequests
using UnityEngine.SocialPlatforms.GameCenter;			// Needed for iOS game center
using Tapjoy;											// Needed for Tapjoy Offerwall

public partial class UIManager : MonoBehaviour {

	/*	This script controls all the UI of the game   */


//---Project Screen---

	public IEnumerator ProjectDetailPanelUpdate()
	{
		// The button starts disabled on every call, and only the refresh loop below can enable it,
		// and only for a locked, available project whose requirements are met. So a "Not
		// Available" project keeps a disabled button.
		projectDetailUnlockButton.interactable = false;

		// Current Project Info
		int projectInt = IntSelect.projectSelectInt;
		// projectInt is a copy taken at the start, and later lines mix it with
		// IntSelect.projectSelectInt, so the two agree only while the selection stays the same.
		projectDetailName.text = projects.projectName[projectInt];
		projectDetailDesciption.text = projects.projectDescription[projectInt];
		projectDetailImage.sprite = projectSprite[IntSelect.projectSelectInt];
		
		// A locked project shows its resource tiles and the research button; the else branch shows
		// the researched marker instead.
		if (projects.projectUnlockedBool[IntSelect.projectSelectInt] == false)
		{
			projectDetailProjectResearchedObject.SetActive(false);
			projectDetailUnlockButtonObject.SetActive(true);

			// Resources Required
			projectDetailResourceTile[0].SetActive(true);

			// Tiles are revealed by the required count, which this chain treats as 1, 2 or 3. For
			// example, resourcesRequired 2 turns on tiles 0 and 1 and hides tile 2, while 1 hides
			// both tile 1 and tile 2.
			if (projects.resourcesRequired[projectInt] >= 2)
			{
				projectDetailResourceTile[1].SetActive(true);

				if (projects.resourcesRequired[projectInt] == 3)
				{
					projectDetailResourceTile[2].SetActive(true);
				}

				else
				{
					projectDetailResourceTile[2].SetActive(false);
				}
			}

			else
			{
				projectDetailResourceTile[1].SetActive(false);
				projectDetailResourceTile[2].SetActive(false);
			}

			// resourceNumber[project, i] gives the resource that slot i needs, and that number
			// indexes resourceSpriteArray; the refresh loop sets the same sprites again on every
			// pass.
			for (int i = 0; i < projects.resourcesRequired[projectInt]; i++)
			{
				projectDetailResourceImage[i].sprite = resourceSpriteArray[projects.resourceNumber[IntSelect.projectSelectInt, i]];
			}

			// Availability only changes the label here; whether the button is interactable is
			// decided inside the refresh loop.
			if (projects.projectAvailableBool[projectInt] == true)
			{
				projectDetailUnlockButtonText.text = "Research";
			}

			else 
			{
				projectDetailUnlockButtonText.text = "Not Available";
			}
		}

		else 
		{
			// A researched project hides all three tiles and the button, and the coroutine ends
			// after this one-time setup because the loop below is skipped.
			projectDetailResourceTile[0].SetActive(false);
			projectDetailResourceTile[1].SetActive(false);
			projectDetailResourceTile[2].SetActive(false);
			projectDetailProjectResearchedObject.SetActive(true);
			projectDetailUnlockButtonObject.SetActive(false);
		}

		// A fixed set of project indices gets a corner badge. Indices 5, 6, 7, 31 and 65 use
		// projectCornerSprite[2], indices 13, 25, 32, 33 and 59 use projectCornerSprite[0], and
		// every other index hides the badge, so a newly badged project needs its index added here.
		if (projectInt == 5)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[2];
			projects.projectDetailCornerImageObject.SetActive(true);
		}

		else if (projectInt == 6)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[2];
			projects.projectDetailCornerImageObject.SetActive(true);
		}

		else if (projectInt == 7)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[2];
			projects.projectDetailCornerImageObject.SetActive(true);
		}

		else if (projectInt == 13)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[0];
			projects.projectDetailCornerImageObject.SetActive(true);
		}

		else if (projectInt == 25)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[0];
			projects.projectDetailCornerImageObject.SetActive(true);
		}

		else if (projectInt == 31)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[2];
			projects.projectDetailCornerImageObject.SetActive(true);
		}

		else if (projectInt == 32)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[0];
			projects.projectDetailCornerImageObject.SetActive(true);
		}

		else if (projectInt == 33)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[0];
			projects.projectDetailCornerImageObject.SetActive(true);
		}

		else if (projectInt == 59)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[0];
			projects.projectDetailCornerImageObject.SetActive(true);
		}

		else if (projectInt == 65)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[2];
			projects.projectDetailCornerImageObject.SetActive(true);
		}

		else 
		{
			// The corner image object is shared by all projects, so it has to be hidden here or a
			// badge set for an earlier project would stay visible.
			projects.projectDetailCornerImageObject.SetActive(false);
		}

		if (projects.projectUnlockedBool[IntSelect.projectSelectInt] == false)
		{
			// The loop has no exit, so while the project stays locked this coroutine keeps running
			// until it is stopped or its MonoBehaviour is disabled.
			while (true)
			{
				// Resources
				for (int i = 0; i < projects.resourcesRequired[projectInt]; i++)
				{	
					// Each row reads "have / required", with both numbers formatted by
					// Converter.GetNumberIntoString. For example, 120 owned against 100 needed
					// turns green because 120 >= 100, while 80 against 100 turns red.
					projectDetailResourceAmountText[i].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[projects.resourceNumber[projectInt, i]], false, false) 
					+ " / " + Converter.Instance.GetNumberIntoString(projects.resourceCountRequired[projectInt, i], false, false);

					projectDetailResourceImage[i].sprite = resourceSpriteArray[projects.resourceNumber[projectInt, i]];

					if (homebase.resourceCount[projects.resourceNumber[projectInt, i]] >= projects.resourceCountRequired[projectInt, i])
					{
						projectDetailResourceAmountText[i].color = greenColor;
					}

					else 
					{
						projectDetailResourceAmountText[i].color = redColor;
					}
				}

				// If project purchase, turn it off if its already activated or turn it on if its not available to turn on
				if (projects.projectAvailableBool[projectInt] == true)
				{
					// This gate reads requirement slots 0, 1 and 2 for every project, whatever
					// resourcesRequired is, and enables the button only when all three comparisons
					// pass.
					if (homebase.resourceCount[projects.resourceNumber[projectInt, 0]] >= projects.resourceCountRequired[projectInt, 0]
						&& homebase.resourceCount[projects.resourceNumber[projectInt, 1]] >= projects.resourceCountRequired[projectInt, 1]
						&& homebase.resourceCount[projects.resourceNumber[projectInt, 2]] >= projects.resourceCountRequired[projectInt, 2]) 
					{
						// This is rechecked on every pass, so if the project becomes unlocked
						// while the loop is still running, the button greys out on the next tick.
						if (projects.projectUnlockedBool[projectInt] == true)
						{
							projectDetailUnlockButton.interactable = false;
							projectDetailUnlockButtonImage.color = planetUpgradeButtonDisabledColor;
						}

						else
						{
							projectDetailUnlockButton.interactable = true;
							projectDetailUnlockButtonImage.color = planetUpgradeButtonEnabledColor;
						}
					}

					else 
					{
						projectDetailUnlockButton.interactable = false;
						projectDetailUnlockButtonImage.color = planetUpgradeButtonDisabledColor;
					}
				}

				// Each pass waits on the shared refreshTimer1 before it refreshes the counts
				// again.
				yield return refreshTimer1;
			}
		}
	}




//---Manager---

	public void ManagerPanelOpen()					// Opens the manager panel for the selected planet
	{
		// Opens the manager list for the planet at IntSelect.planetSelectInt and closes the planet
		// panel first. It also resets every promote-mode title and hides the promote tile, which
		// is why the close methods for promote, detail and recruit call it to bring the panel back
		// to normal assign mode.
		sounds.Sound0();
		PlanetPanelClose();
		managerPanel.SetActive(true);		// Activates the manager panel
		managerPanelOpenBool = true;	// Shows the manager panel is open
		managers.managerTutorialArrow[0].SetActive(false);
		
		managerPromoteStuffTile.SetActive(false);		// Turns promote panel off
		managerMenuTitleText.text = "MANAGERS";			// Displays texts for Manager Panel
		managerPanelTopCardsTitleText.text = "Assigned Manager";
		managerPanelBottomCardsTitleText.text = "Unassigned Managers";
		managerPanelRecruitButtonObject.SetActive(true);
		managerPanelSlotsObject.SetActive(true);
		// CalculateSlots must run before the slots text and the check below read currentSlots and
		// maxSlots, or both would show stale counts.
		managers.CalculateSlots();
		managerSlotsText.text = "Slots: " + managers.currentSlots + " / " + managers.maxSlots;

		// The notice appears only when every slot is taken and this planet has no manager; a
		// planet that already has a manager gets no warning even when the slots are full.
		if (managers.currentSlots >= managers.maxSlots && planets.managerAssignedBool[IntSelect.planetSelectInt] == false)
		{
			managerNoFreeManagerSlotsTextObject.SetActive(true);
		}

		else 
		{
			managerNoFreeManagerSlotsTextObject.SetActive(false);
		}

		// ASSIGNED MANAGER TILE SETUP UP
		managerInt = planets.managerAssignedInt[IntSelect.planetSelectInt];

		// managerInt is the class field, not a local, so it still holds this index after the
		// method returns. It is read from managerAssignedInt even when no manager is assigned.
		if (planets.managerAssignedBool[IntSelect.planetSelectInt] == true)
		{

			managerAssignedTile.SetActive(true);			// Turns assigned manager tile on

			managerAssignedNameText.text = managers.managerName[managerInt];		// Assigned manager tile name

			managerAssignedStat0.text = managers.managerStatString0[managerInt];	// Stats
			managerAssignedStat1.text = managers.managerStatString1[managerInt];	

			// Stars
			for (int i = 0; i < managers.managerLevel[managerInt]; i++) 
			{
					// Stars 0 up to level minus one are switched on here, and the next loop
					// switches off the stars from level up to 5. For example, level 4 lights stars
					// 0 to 3 and hides 4 and 5, so the level is expected to fall between 0 and 6.
					managerAssignedStar[i].SetActive(true);
			}

			for (int i = managers.managerLevel[managerInt]; i < 6; i++)
			{
				managerAssignedStar[i].SetActive(false);
			}

			// Face
			managers.managerPanelAssignedFaceImage.sprite = managers.headSprite[managers.managerFaceInt[managerInt]];

			// Head
			managers.managerPanelAssignedHeadImage.sprite = managers.hatSprite[managers.managerHeadInt[managerInt]];

			// Clothes
			managers.managerPanelAssignedClothesImage.sprite = managers.clothesSprite[managers.managerClothesInt[managerInt]];

			// Glow 
			if (managers.managerLevel[managerInt] < 3)
			{
				// Glow tiers by level: below 3 has no glow, 3 is white, 4 is blue, 5 is purple and
				// anything higher is orange. The same chain is repeated for each card and for the
				// detail and promote views.
				managers.managerPanelAssignedGlowObject.SetActive(false);
			}

			else if (managers.managerLevel[managerInt] == 3)
			{
				managers.managerPanelAssignedGlowObject.SetActive(true);
				managers.managerPanelAssignedGlowImage.color = managers.whiteColor;
			}

			else if (managers.managerLevel[managerInt] == 4)
			{
				managers.managerPanelAssignedGlowObject.SetActive(true);
				managers.managerPanelAssignedGlowImage.color = managers.blueColor;
			}

			else if (managers.managerLevel[managerInt] == 5)
			{
				managers.managerPanelAssignedGlowObject.SetActive(true);
				managers.managerPanelAssignedGlowImage.color = managers.purpleColor;
			}

			else 
			{
				managers.managerPanelAssignedGlowObject.SetActive(true);
				managers.managerPanelAssignedGlowImage.color = managers.orangeColor;
			}
		}

		else 
		{
			managerAssignedTile.SetActive(false);			// Turns manager tile off since no manager assigned
		}



		// UNASSIGNED MANAGER TILES SETUP
		noManagerAvailableBool = true;

		// Tile index i is also the manager index, so managerTile, the card arrays and the
		// per-manager arrays in managers must line up and be at least managerTile.Length long.
		for (int i = 0; i < managerTile.Length; i++) 		// For each manager tile
		{
			if (managers.managerOwnedBool[i] == true && managers.managerActiveBool[i] == false)		// If manager is owned and not active/assigned to a planet
			{
				managerTile[i].SetActive(true);			// Turns manager tile on
				// White is restored because ManagerPromoteDiscardSelect paints picked cards red,
				// and that tint would otherwise carry over into assign mode.
				managerCardImage[i].color = whiteColor;		// Makes the tiles color white
				managerNameText[i].text = managers.managerName[i];		// Manager tile name
				managerStatText0[i].text = managers.managerStatString0[i];
				managerStatText1[i].text = managers.managerStatString1[i];
				noManagerAvailableBool = false;

				// Face
				managers.managerPanelFaceImage[i].sprite = managers.headSprite[managers.managerFaceInt[i]];

				// Head
				managers.managerPanelHeadImage[i].sprite = managers.hatSprite[managers.managerHeadInt[i]];

				// Clothes
				managers.managerPanelClothesImage[i].sprite = managers.clothesSprite[managers.managerClothesInt[i]];
				
				// Glow 
				if (managers.managerLevel[i] < 3)
				{
					managers.managerPanelGlowObject[i].SetActive(false);
				}

				else if (managers.managerLevel[i] == 3)
				{
					managers.managerPanelGlowObject[i].SetActive(true);
					managers.managerPanelGlowImage[i].color = managers.whiteColor;
				}

				else if (managers.managerLevel[i] == 4)
				{
					managers.managerPanelGlowObject[i].SetActive(true);
					managers.managerPanelGlowImage[i].color = managers.blueColor;
				}

				else if (managers.managerLevel[i] == 5)
				{
					managers.managerPanelGlowObject[i].SetActive(true);
					managers.managerPanelGlowImage[i].color = managers.purpleColor;
				}

				else 
				{
					managers.managerPanelGlowObject[i].SetActive(true);
					managers.managerPanelGlowImage[i].color = managers.orangeColor;
				}
			}

			else 
			{
					managerTile[i].SetActive(false);			// Turns tile off if manager not owned or active
			}

			// This notice update sits inside the loop, so it is rewritten on every pass and only
			// the value after the last tile counts. It is shown when no tile was listed and hidden
			// once any tile was; with zero tiles it is never touched.
			if (noManagerAvailableBool == true)
			{
				noManagerAvailableObject.SetActive(true);
			}

			else 
			{
				noManagerAvailableObject.SetActive(false);
			}
		}

		// A separate pass sets the six star objects on each listed card, and a level outside 1 to
		// 6 leaves that card's stars as they were.
		for (int i = 0; i < managerTile.Length; i++)		// For each manager tile, if owned & not active, shows star count
		{
			if (managers.managerOwnedBool[i] == true && managers.managerActiveBool[i] == false)
			{
				// Level n lights stars 0 to n-1. For example, level 3 turns on stars 0, 1 and 2
				// and turns off 3, 4 and 5.
				if (managers.managerLevel[i] == 6)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(true);
					managerStar2[i].SetActive(true);
					managerStar3[i].SetActive(true);
					managerStar4[i].SetActive(true);
					managerStar5[i].SetActive(true);
				}

				else if (managers.managerLevel[i] == 5)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(true);
					managerStar2[i].SetActive(true);
					managerStar3[i].SetActive(true);
					managerStar4[i].SetActive(true);
					managerStar5[i].SetActive(false);
				}

				else if (managers.managerLevel[i] == 4)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(true);
					managerStar2[i].SetActive(true);
					managerStar3[i].SetActive(true);
					managerStar4[i].SetActive(false);
					managerStar5[i].SetActive(false);
				}

				else if (managers.managerLevel[i] == 3)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(true);
					managerStar2[i].SetActive(true);
					managerStar3[i].SetActive(false);
					managerStar4[i].SetActive(false);
					managerStar5[i].SetActive(false);
				}

				else if (managers.managerLevel[i] == 2)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(true);
					managerStar2[i].SetActive(false);
					managerStar3[i].SetActive(false);
					managerStar4[i].SetActive(false);
					managerStar5[i].SetActive(false);
				}

				else if (managers.managerLevel[i] == 1)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(false);
					managerStar2[i].SetActive(false);
					managerStar3[i].SetActive(false);
					managerStar4[i].SetActive(false);
					managerStar5[i].SetActive(false);
				}
			}
		}
	}


	/// <summary>
	/// Clears both "opened from" flags so the next detail view starts with the plain Assign label.
	/// It refreshes the planet's manager and upgrade readouts only if planetPanelOpenBool is set,
	/// then calls PlanetPanelOpen in every case.
	/// </summary>
	public void ManagerPanelClose()					// Manager Panel
	{
		sounds.Sound1();
		managerPanel.SetActive(false);						// Turns the manager panel off
		managerPanelOpenBool = false;						// Shows the manager panel is not open
		managerAssignedButton.interactable = true;
		managers.managerDetailPanelOpenedFromAssignedManager = false;
		managers.managerDetailPanelOpenedFromNewManager = false;

		if (planetPanelOpenBool == true)
		{
			PlanetManagerInfoUpdate();
			MiningSpeedUpgradeUpdate();
			TravelSpeedUpgradeUpdate();
			CargoUpgradeUpdate();
		}

		PlanetPanelOpen();
	}

	/// <summary>
	/// When promote mode is on, the call goes to ManagerPromoteDiscardSelect, which toggles the
	/// card at managerSelectInt as a discard pick. Otherwise the detail view for that manager opens
	/// and the list and recruit panels close.
	/// </summary>
	public void ManagerDetailPanelOpen()
	{
		if (managerPromotePanelOpenBool == false)
		{
			sounds.Sound0();
			managerDetailPanel.SetActive(true);
			managerDetailPanelOpenBool = true;
			managerDetailPromoteButtonObject.SetActive(true);
			managerDetailDiscardButtonObject.SetActive(true);
			managerDetailAssignButtonObject.SetActive(true);
			managers.managerDetailPanelManagerObject.SetActive(true);
			managers.backsideObject.SetActive(false);					// Turns the manager on the backside panel off
			managers.backsidePanelOpenBool = false;
			managerPanel.SetActive(false);								// Turns the manager panel off
			managerPanelOpenBool = false;								// Shows the manager panel is not open
			managerAssignedButton.interactable = true;
			managerRecruitPanel.SetActive(false);		// Turns the manager recruit panel off
			managerRecruitPanelOpenBool = false;

			// This local managerInt hides the class field of the same name, so the field set in
			// ManagerPanelOpen is left unchanged.
			int managerInt = IntSelect.managerSelectInt;
			managerDetailNameText.text = managers.managerName[managerInt];

			// Stars
			for (int i = 0; i < managers.managerLevel[managerInt]; i++) 
			{
					managerDetailStar[i].SetActive(true);
			}

			// Unlike the list view, this hide loop runs to managerDetailStar.Length, so any star
			// objects past level are cleared however many there are.
			for (int i = managers.managerLevel[IntSelect.managerSelectInt]; i < managerDetailStar.Length; i++)
			{
				managerDetailStar[i].SetActive(false);
			}

			// Stats
			managerDetailBaseStatText[0].text = managers.managerStatString0[managerInt];
			managerDetailBaseStatText[1].text = managers.managerStatString1[managerInt];

			// Manager Close Up

			// Face
			managers.managerDetailFaceImage.sprite = managers.headSprite[managers.managerFaceInt[IntSelect.managerSelectInt]];

			// Head
			managers.managerDetailHeadImage.sprite = managers.hatSprite[managers.managerHeadInt[IntSelect.managerSelectInt]];

			// Clothes
			managers.managerDetailClothesImage.sprite = managers.clothesSprite[managers.managerClothesInt[IntSelect.managerSelectInt]];
			
			// Glow 
			managerDetailPromoteButton.interactable = true;
			// The promote button is enabled just before this chain, and only the last branch
			// (level 6 or above) disables it again, so a maxed manager cannot be promoted.
			if (managers.managerLevel[IntSelect.managerSelectInt] < 3)
			{
				managers.managerDetailGlowObject.SetActive(false);
			}

			else if (managers.managerLevel[IntSelect.managerSelectInt] == 3)
			{
				managers.managerDetailGlowObject.SetActive(true);
				managers.managerDetailGlowImage.color = managers.whiteColor;
			}

			else if (managers.managerLevel[IntSelect.managerSelectInt] == 4)
			{
				managers.managerDetailGlowObject.SetActive(true);
				managers.managerDetailGlowImage.color = managers.blueColor;
			}

			else if (managers.managerLevel[IntSelect.managerSelectInt] == 5)
			{
				managers.managerDetailGlowObject.SetActive(true);
				managers.managerDetailGlowImage.color = managers.purpleColor;
			}

			else 
			{
				managers.managerDetailGlowObject.SetActive(true);
				managers.managerDetailGlowImage.color = managers.orangeColor;
				managerDetailPromoteButton.interactable = false;
			}

			// Assign Button
			if (managers.managerDetailPanelOpenedFromAssignedManager == true)
			{
				managerDetailAssignButtonObject.SetActive(true);
				managerDetailPromoteButtonObject.SetActive(true);
				managerDetailDiscardButtonObject.SetActive(true);
				// Only this label differs between the branches. Opening from the assigned tile
				// says Unassign, opening from a new manager keeps whatever text was last set, and
				// any other opening says Assign.
				managerDetailAssignButtonText.text = "Unassign";
			}

			else if (managers.managerDetailPanelOpenedFromNewManager == true)
			{
				managerDetailAssignButtonObject.SetActive(true);
				managerDetailPromoteButtonObject.SetActive(true);
				managerDetailDiscardButtonObject.SetActive(true);
			}

			else 
			{
				managerDetailAssignButtonObject.SetActive(true);
				managerDetailPromoteButtonObject.SetActive(true);
				managerDetailDiscardButtonObject.SetActive(true);
				managerDetailAssignButtonText.text = "Assign";
			}

			// Only turn off assign button is manager slots are full
			if (managers.currentSlots >= managers.maxSlots && planets.managerAssignedBool[IntSelect.planetSelectInt] == false)
			{
				// Assigning is blocked when every slot is in use and the selected planet has no
				// manager, which is the same rule as the list's no-free-slots notice.
				managerDetailAssignButton.interactable = false;
			}

			else 
			{
				managerDetailAssignButton.interactable = true;
			}

			// The manager that came with a purchased manager pack cannot be discarded; any other
			// manager can, and so can that manager while the pack is unbought.
			if (IntSelect.managerSelectInt == managers.managerPackManagerInt && managers.managerPackPurchasedBool == true)
			{
				managerDiscardButton.interactable = false;
			}

			else 
			{
				managerDiscardButton.interactable = true;
			}
		}
		
		else 
		{
			// In the promote-mode path, managerSelectInt is the card just chosen and the detail
			// panel stays closed.
			ManagerPromoteDiscardSelect();
		}
	}

	/// <summary>
	/// Closing detail calls PlanetPanelOpen and then ManagerPanelOpen. ManagerPanelOpen calls
	/// PlanetPanelClose again, so the manager list ends up on screen, rebuilt from current data.
	/// </summary>
	public void ManagerDetailPanelClose()			// Manager Detail Panel
	{
		sounds.Sound1();
		managerDetailPanel.SetActive(false);			// Turns the manager detail panel off
		managerDetailPanelOpenBool = false;				// Shows the manager detail panel is off
		managers.managerDetailPanelOpenedFromAssignedManager = false;
		managers.managerDetailPanelOpenedFromNewManager = false;
		// ManagerDetailPanelOpen never touches the promoted message, so it is hidden here to keep
		// it from appearing on the next opening.
		managerPromotedTextObject.SetActive(false);
		PlanetPanelOpen();
		ManagerPanelOpen();
	}

	public void ManagerRecruitPanelOpen()			// Manager Recruit Panel
	{
		sounds.Sound0();
		managerRecruitPanel.SetActive(true);		// Turns the manager recruit panel on
		managerRecruitPanelOpenBool = true;			// Shows the manager recruit panel is on
		managers.managerTutorialArrow[1].SetActive(false);		// Turns off tutorial

		// Below the cap, hire button i is enabled if dark matter covers its price tier (50, 300 or
		// 500) or if freeManagers[i] is at least one.
		if (managers.managersOwned < 50)			// If you own fewer than 50 managers, you can hire
		{
			managerRecruitManagerLimitReached.SetActive(false);

			if (homebase.darkMatter >= 50)
			{
				managerRecruitHireButton[0].interactable = true;
			}

			else
			{
				managerRecruitHireButton[0].interactable = false;
			}

			if (homebase.darkMatter >= 300)
			{
				managerRecruitHireButton[1].interactable = true;
			}

			else
			{
				managerRecruitHireButton[1].interactable = false;
			}

			if (homebase.darkMatter >= 500)
			{
				managerRecruitHireButton[2].interactable = true;
			}

			else
			{
				managerRecruitHireButton[2].interactable = false;
			}

			// Free hires override the price check. For example, with 320 dark matter and
			// freeManagers {0, 0, 1}, buttons 0 and 1 are enabled by price and button 2 by its
			// free hire, which shows "Free (1)" in place of its cost tile.
			for (int i = 0; i < 3; i++)
			{
				if (managers.freeManagers[i] >= 1)
				{
					managerRecruitHireButton[i].interactable = true;
					managerRecruitFreeTextObject[i].SetActive(true);
					managerRecruitFreeText[i].text = "Free (" + managers.freeManagers[i] + ")";
					managerRecruitCostTile[i].SetActive(false);
				}

				else 
				{
					// The free text object is switched on and then off in this branch, so the net
					// result is a hidden free text with the cost tile shown.
					managerRecruitFreeTextObject[i].SetActive(true);
					managerRecruitCostTile[i].SetActive(true);
					managerRecruitFreeTextObject[i].SetActive(false);
				}
			}
		}

		else
		{
			// At the cap, the free text and cost tiles keep whatever state they had from the last
			// time the panel opened.
			managerRecruitManagerLimitReached.SetActive(true);
			
			for (int i = 0; i < 3; i++)
			{
				managerRecruitHireButton[i].interactable = false;
			}
		}
		

		managerPanel.SetActive(false);				// Turns the manager panel off
		managerPanelOpenBool = false;				// Shows the manager panel is off
		managerAssignedButton.interactable = true;

		// The manager pack offer appears only while it is unbought and once bestPlanetUnlockedEver
		// is above 7 or galaxiesSold is above 0. For example, a best planet of 7 with no galaxies
		// sold still hides it.
		if (managers.managerPackPurchasedBool == false)
		{
			if (planets.bestPlanetUnlockedEver > 7 || prestige.galaxiesSold > 0)
			{
				managers.recruitPanelManagerPackObject.SetActive(true);
				managers.recruitPanelManagerPackGlowObject.SetActive(true);
			}

			else 
			{
				managers.recruitPanelManagerPackObject.SetActive(false);
				managers.recruitPanelManagerPackGlowObject.SetActive(false);
			}
		}

		else 
		{
			managers.recruitPanelManagerPackObject.SetActive(false);
			managers.recruitPanelManagerPackGlowObject.SetActive(false);
		}
	}

	public void ManagerRecruitPanelClose()			// Manager recruit Panel
	{
		sounds.Sound1();
		managerRecruitPanel.SetActive(false);		// Turns the manager recruit panel off
		managerRecruitPanelOpenBool = false;		// Shows the manager recruit panel is off
		ManagerPanelOpen();
	}

	public void ManagerSlotPanelOpen()
	{
		sounds.Sound0();
		managerSlotsPanel.SetActive(true);		// Turns the manager slots panel on
		managerSlotPanelOpenBool = true;		// Shows the manager slot panel is on

		// SlotsIncreasePriceCalc runs before slotIncreasePrice is read, so the label and the
		// affordability check both use the current price.
		managers.SlotsIncreasePriceCalc();
		managerSlotsPrice.text = "x " + managers.slotIncreasePrice;

		// An equal amount is enough: 200 dark matter against a price of 200 enables the button.
		if (homebase.darkMatter >= managers.slotIncreasePrice)
		{
			managerSlotsIncreaseButton.interactable = true;
		}

		else
		{
			managerSlotsIncreaseButton.interactable = false;
		}
	}

	public void ManagerSlotPanelClose()				// Manager Slot Panel
	{
		sounds.Sound1();
		managerSlotsPanel.SetActive(false);			// Turns the manager slots panel off
		managerSlotPanelOpenBool = false;			// Shows the manager slot panel is off
	}

	public void ManagerPromotePanelOpen()			// Promote mode works with manager to 2nd panel and detail panel
	{
		// Promote mode reuses the manager list panel under new titles. The target is copied into
		// managerPromoteSelectInt because ManagerPromoteDiscardSelect reads managerSelectInt as
		// the card being picked. All discard flags are then cleared so picks from an earlier
		// session do not carry over.
		sounds.Sound0();
		managerPromotePanelOpenBool = true;
		managerDetailPanel.SetActive(false);		// Turns the manager detail panel off
		managerDetailPanelOpenBool = false;			// Shows the manager detail panel is off
		managerPanel.SetActive(true);				// Turns the manager panel on
		IntSelect.managerPromoteSelectInt = IntSelect.managerSelectInt;
		managerNoFreeManagerSlotsTextObject.SetActive(false);

		for (int i = 0; i < managers.promoteManagerSelectBool.Length; i++)
		{
			managers.promoteManagerSelectBool[i] = false;
		}

		managerPromoteStuffTile.SetActive(true);
		managerAssignedButton.interactable = false;
		managerMenuTitleText.text = "PROMOTE";			// Displays texts for Manager Panel
		managerPanelTopCardsTitleText.text = "Manager To Promote";
		managerPanelBottomCardsTitleText.text = "Available To Discard";
		managerPanelRecruitButtonObject.SetActive(false);
		managerPanelSlotsObject.SetActive(false);
		// For example, a level-2 manager named X gives "Discard other 2 star managers to promote
		// X".
		managerPromoteDiscardRulesText.text = "Discard other " + managers.managerLevel[IntSelect.managerSelectInt] + " star managers to promote " + managers.managerName[IntSelect.managerSelectInt];
		
		// Set up manager in promote manager tile
		managerAssignedTile.SetActive(true);
		managerAssignedNameText.text = managers.managerName[IntSelect.managerSelectInt];
		managerAssignedStat0.text = managers.managerStatString0[IntSelect.managerSelectInt];
		managerAssignedStat1.text = managers.managerStatString1[IntSelect.managerSelectInt];

		for (int i = 0; i < managers.managerLevel[IntSelect.managerSelectInt]; i++) 
		{
				managerAssignedStar[i].SetActive(true);
		}

		for (int i = managers.managerLevel[IntSelect.managerSelectInt]; i < 6; i++)
		{
			managerAssignedStar[i].SetActive(false);
		}

		// Face
		managers.managerPanelAssignedFaceImage.sprite = managers.headSprite[managers.managerFaceInt[IntSelect.managerSelectInt]];

		// Head
		managers.managerPanelAssignedHeadImage.sprite = managers.hatSprite[managers.managerHeadInt[IntSelect.managerSelectInt]];

		// Clothes
		managers.managerPanelAssignedClothesImage.sprite = managers.clothesSprite[managers.managerClothesInt[IntSelect.managerSelectInt]];

		// Glow 
		if (managers.managerLevel[IntSelect.managerSelectInt] < 3)
		{
			managers.managerPanelAssignedGlowObject.SetActive(false);
		}

		else if (managers.managerLevel[IntSelect.managerSelectInt] == 3)
		{
			managers.managerPanelAssignedGlowObject.SetActive(true);
			managers.managerPanelAssignedGlowImage.color = managers.whiteColor;
		}

		else if (managers.managerLevel[IntSelect.managerSelectInt] == 4)
		{
			managers.managerPanelAssignedGlowObject.SetActive(true);
			managers.managerPanelAssignedGlowImage.color = managers.blueColor;
		}

		else if (managers.managerLevel[IntSelect.managerSelectInt] == 5)
		{
			managers.managerPanelAssignedGlowObject.SetActive(true);
			managers.managerPanelAssignedGlowImage.color = managers.purpleColor;
		}

		else 
		{
			managers.managerPanelAssignedGlowObject.SetActive(true);
			managers.managerPanelAssignedGlowImage.color = managers.orangeColor;
		}

		// Promoting needs exactly three discards, so the button starts disabled with the counter
		// at "0 / 3", and only ManagerPromoteDiscardSelect enables it.
		managerPromotePanelPromoteButton.interactable = false;
		managers.promoteManagerDiscardCount = 0;
		managerPromoteDiscardCountText.text = managers.promoteManagerDiscardCount + " / 3";

		// Set up other manager tiles
		for (int i = 0; i < managerTile.Length; i++)
		{
			// A card is offered for discard only if its manager is owned, not active, at the same
			// level as the target and not the target itself. For example, promoting a 3-star
			// manager lists only the other idle 3-star managers.
			if (managers.managerOwnedBool[i] == true && managers.managerActiveBool[i] == false && managers.managerLevel[i] == managers.managerLevel[IntSelect.managerPromoteSelectInt] && i != IntSelect.managerPromoteSelectInt)
			{
				managerTile[i].SetActive(true);
				managerNameText[i].text = managers.managerName[i];
				managerStatText0[i].text = managers.managerStatString0[i];
				managerStatText1[i].text = managers.managerStatString1[i];

				if (managers.managerLevel[i] == 6)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(true);
					managerStar2[i].SetActive(true);
					managerStar3[i].SetActive(true);
					managerStar4[i].SetActive(true);
					managerStar5[i].SetActive(true);
				}

				else if (managers.managerLevel[i] == 5)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(true);
					managerStar2[i].SetActive(true);
					managerStar3[i].SetActive(true);
					managerStar4[i].SetActive(true);
					managerStar5[i].SetActive(false);
				}

				else if (managers.managerLevel[i] == 4)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(true);
					managerStar2[i].SetActive(true);
					managerStar3[i].SetActive(true);
					managerStar4[i].SetActive(false);
					managerStar5[i].SetActive(false);
				}

				else if (managers.managerLevel[i] == 3)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(true);
					managerStar2[i].SetActive(true);
					managerStar3[i].SetActive(false);
					managerStar4[i].SetActive(false);
					managerStar5[i].SetActive(false);
				}

				else if (managers.managerLevel[i] == 2)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(true);
					managerStar2[i].SetActive(false);
					managerStar3[i].SetActive(false);
					managerStar4[i].SetActive(false);
					managerStar5[i].SetActive(false);
				}

				else if (managers.managerLevel[i] == 1)
				{
					managerStar0[i].SetActive(true);
					managerStar1[i].SetActive(false);
					managerStar2[i].SetActive(false);
					managerStar3[i].SetActive(false);
					managerStar4[i].SetActive(false);
					managerStar5[i].SetActive(false);
				}

				managerCardImage[i].color = whiteColor;
				managers.promoteManagerSelectBool[i] = false;
			}

			else 
			{
				managerTile[i].SetActive(false);	// Turns tile off if manager not owned or active
			}
		}

		// Turn off the manager pack manager
		if (managers.managerPackPurchasedBool == true)
		{
			// The pack manager's tile is hidden after the filter, so once the pack is bought it
			// can never be picked as a discard, even when its level matches.
			managerTile[managers.managerPackManagerInt].SetActive(false);
		}
	}

	public void AssignedManagerPromotePanelOpen()			// Opens the promote panel for the assigned manager
	{
		sounds.Sound0();
		// Points the selection at the manager assigned to the current planet, so
		// ManagerPromotePanelOpen builds promote mode for that manager; that call plays its own
		// sound as well.
		IntSelect.managerSelectInt = planets.managerAssignedInt[IntSelect.planetSelectInt];
		ManagerPromotePanelOpen();
	}

	/// <summary>
	/// Leaving promote mode clears managerPromotePanelOpenBool first, so later detail openings show
	/// the detail panel again, and ManagerPanelOpen restores the assign-mode titles and cards.
	/// </summary>
	public void ManagerPromotePanelClose()
	{
		sounds.Sound1();
		managerAssignedButton.interactable = true;
		managerPromotePanelOpenBool = false;
		ManagerPanelOpen();
	}

	/// <summary>
	/// Toggles the card at managerSelectInt as a discard pick, turning it red when picked and white
	/// when released. A picked card can always be released, but a new pick is ignored while three
	/// are held. For example, with 2 picked a third enables Promote, a fourth tap on an unpicked
	/// card changes nothing, and releasing one drops back to "2 / 3" and disables it.
	/// </summary>
	public void ManagerPromoteDiscardSelect()
	{
		sounds.Sound0();
		if (managers.promoteManagerSelectBool[IntSelect.managerSelectInt] == true)
		{
			managers.promoteManagerSelectBool[IntSelect.managerSelectInt] = false;
			managers.promoteManagerDiscardCount--;
			managerCardImage[IntSelect.managerSelectInt].color = whiteColor;
		}

		else if (managers.promoteManagerDiscardCount < 3)
		{
			managers.promoteManagerSelectBool[IntSelect.managerSelectInt] = true;
			managers.promoteManagerDiscardCount++;
			managerCardImage[IntSelect.managerSelectInt].color = redColor;
		}

		// The button is enabled only at exactly three, matching the fixed 3 shown in the counter
		// text.
		if (managers.promoteManagerDiscardCount == 3)
		{
			managerPromotePanelPromoteButton.interactable = true;
		}

		else 
		{
			managerPromotePanelPromoteButton.interactable = false;
		}

		managerPromoteDiscardCountText.text = managers.promoteManagerDiscardCount + " / 3";
	}

	/// <summary>
	/// Only shows the discard panel and sets its flag; no manager data is changed here.
	/// </summary>
	public void ManagerDiscardOpen()
	{
		sounds.Sound0();
		managerDiscardPanel.SetActive(true);			// Turns the manager discard panel on.
		managerDiscardPanelOpenBool = true;				// Saves the manager discard panel is on.
	}

	public void ManagerDiscardClose()
	{
		sounds.Sound1();
		managerDiscardPanel.SetActive(false);			// Turns the manager discard panel off.
		managerDiscardPanelOpenBool = false;			// Saves the manager discard panel is off.
	}



//---Colonize---

	public void ColonizePanelOpen()
	{
		sounds.Sound0();
		// CloseAll runs first so this panel opens on its own. Resource counts are rounded before
		// ColonizePanelUpdate reads them, and the refresh coroutine is started by its string name,
		// which lets StopCoroutine stop it with the same string.
		CloseAll();
		colonize.colonizePanel.SetActive(true);
		colonize.colonizePanelOpenBool = true;
		homebase.RoundAllResourceCounts();
		ColonizePanelUpdate();
		StartCoroutine("ColonizePanelRefresh");
	}
}
