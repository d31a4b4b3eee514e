/*
 * Drives two panels of the game UI: the resource panel, whose tabs cover resource indices 0–29,
 * 30–69 and 70–119, and the smelting/crafting panel. Three flags, orePanelOpenBool,
 * alloyPanelOpenBool and itemPanelOpenBool, pick which index range each refresh touches, and each
 * tab-switch method sets one of them and clears the other two. While the resource panel is open,
 * ResourcePanelRoutine redraws counts and the sell slider on a timer until ResourcePanelClose
 * stops it by name. Opening the smelt panel sets the smelting and crafting timer0 waits to 0.05
 * seconds and closing it sets them back to 1 second. The recipe panel and
 * SmeltRecipeSelectUIUpdate read recipe data from smelting or crafting, depending on
 * smeltSpecificPanelOpenBool, and use the shared IntSelect indices for the chosen smelter and
 * recipe.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour
{
	/// <summary>
	/// Full redraw of the resource panel. Only the open tab's index range is visited, and only
	/// discovered resources are touched. Tiles and badges are switched on here but never switched
	/// off, so hiding them is left to other code.
	/// </summary>
	public void ResourcePanelUpdate()
	{
		// Counts are rounded and values recalculated before any text is built, so the labels below
		// show the fresh numbers.
		homebase.RoundAllResourceCounts();
		homebase.CalculateResourceActualValueAllActive();
		if (orePanelOpenBool)
		{
			// Resource 0's count is written before the discovered check. The loop below overwrites
			// it when resource 0 is discovered, for example with "Auto" if it is on auto-sell.
			resourceCountText[0].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[0]);
			for (int i = 0; i <= 29; i++)
			{
				if (homebase.resourceDiscovered[i])
				{
					resourceTile[i].SetActive(true);
					// Manually sold resources show their stock in white. Auto-sold ones show a
					// green label instead of a count.
					if (!homebase.resourceAutoSellActive[i])
					{
						resourceCountText[i].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[i]);
						resourceCountText[i].color = whiteColor;
					}
					else
					{
						// Until project 47 is unlocked the label reads "Auto". After that it shows
						// income per second, which is the rate times the current unit value. For
						// example, 4/s at a value of 2.5 gives "$" plus 10 formatted, then "/s".
						if (!projects.projectUnlockedBool[47])
						{
							resourceCountText[i].text = "Auto";
						}
						else
						{
							resourceCountText[i].text = "$" + Converter.Instance.GetNumberIntoString(homebase.resourceInPerSec[i] * homebase.resourceActualValue[i]) + "/s";
						}
						resourceCountText[i].color = greenColor;
					}
					// A badge appears only when the count is above zero. It is printed with no
					// decimals, so 3 shows as "3".
					if (challenge.resourceBadges[i] > 0)
					{
						challenge.resourceSummaryBadgeObject[i].SetActive(true);
						challenge.resourceSummaryBadgeText[i].text = challenge.resourceBadges[i].ToString("f0");
					}
				}
			}
		}
		else if (alloyPanelOpenBool)
		{
			// Alloys fill indices 30–69 inclusive, which is 40 entries. Unlike ores, auto-sold
			// alloys always read "Auto" and never switch to an income rate.
			for (int j = 30; j <= 69; j++)
			{
				if (homebase.resourceDiscovered[j])
				{
					resourceTile[j].SetActive(true);
					if (!homebase.resourceAutoSellActive[j])
					{
						resourceCountText[j].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[j]);
						resourceCountText[j].color = whiteColor;
					}
					else
					{
						resourceCountText[j].text = "Auto";
						resourceCountText[j].color = greenColor;
					}
					if (challenge.resourceBadges[j] > 0)
					{
						challenge.resourceSummaryBadgeObject[j].SetActive(true);
						challenge.resourceSummaryBadgeText[j].text = challenge.resourceBadges[j].ToString("f0");
					}
				}
			}
		}
		else if (itemPanelOpenBool)
		{
			// Items fill indices 70–119 inclusive, which is 50 entries, and follow the same rules
			// as alloys.
			for (int k = 70; k <= 119; k++)
			{
				if (homebase.resourceDiscovered[k])
				{
					resourceTile[k].SetActive(true);
					if (!homebase.resourceAutoSellActive[k])
					{
						resourceCountText[k].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[k]);
						resourceCountText[k].color = whiteColor;
					}
					else
					{
						resourceCountText[k].text = "Auto";
						resourceCountText[k].color = greenColor;
					}
					if (challenge.resourceBadges[k] > 0)
					{
						challenge.resourceSummaryBadgeObject[k].SetActive(true);
						challenge.resourceSummaryBadgeText[k].text = challenge.resourceBadges[k].ToString("f0");
					}
				}
			}
		}
		// Price labels are redrawn after the counts so both use the values recalculated at the top
		// of this method.
		ResourcePanelValueUpdate();
		// The sell panel stays covered until a tile has been selected through
		// ResourcePanelColorSelect.
		if (!resourceSellSelectedBool)
		{
			resourceSellPanelCoverObject.SetActive(true);
		}
		else
		{
			resourceSellPanelCoverObject.SetActive(false);
		}
	}

	/// <summary>
	/// Writes each discovered resource's unit price in the open tab. The final else also runs when
	/// none of the three tab flags is set, and in that case it fills the item range.
	/// </summary>
	public void ResourcePanelValueUpdate()
	{
		if (orePanelOpenBool)
		{
			for (int i = 0; i < 30; i++)
			{
				if (homebase.resourceDiscovered[i])
				{
					// For the first three ores, a badge together with a value under 10 switches to
					// the overload of GetNumberIntoString called with true.
					if (i < 3 && challenge.resourceBadges[i] > 0 && homebase.resourceActualValue[i] < 10f)
					{
						resourceValueText[i].text = "$" + Converter.Instance.GetNumberIntoString(homebase.resourceActualValue[i], true);
					}
					else
					{
						resourceValueText[i].text = "$" + Converter.Instance.GetNumberIntoString(homebase.resourceActualValue[i]);
					}
					// Any ore worth less than 1 also uses the true overload. This runs after the
					// branch above and replaces whatever it wrote, so a value of 0.5 always ends
					// in that form.
					if (homebase.resourceActualValue[i] < 1f)
					{
						resourceValueText[i].text = "$" + Converter.Instance.GetNumberIntoString(homebase.resourceActualValue[i], true);
					}
				}
			}
		}
		else if (alloyPanelOpenBool)
		{
			// Alloys and items always use the default overload, whatever their value.
			for (int j = 30; j < 70; j++)
			{
				if (homebase.resourceDiscovered[j])
				{
					resourceValueText[j].text = "$" + Converter.Instance.GetNumberIntoString(homebase.resourceActualValue[j]);
				}
			}
		}
		else
		{
			for (int k = 70; k < 120; k++)
			{
				if (homebase.resourceDiscovered[k])
				{
					resourceValueText[k].text = "$" + Converter.Instance.GetNumberIntoString(homebase.resourceActualValue[k]);
				}
			}
		}
	}

	/// <summary>
	/// Closing clears the bottom-bar highlight for slot 0, hides the panel and ends the refresh
	/// loop.
	/// </summary>
	public void ResourcePanelClose()
	{
		sounds.Sound1();
		homebase.autoSellActiveTextObject.SetActive(false);
		bottomBarButtonImage[0].sprite = bottomBarInactiveButtonSprite;
		bottomBarActiveIcon[0].SetActive(false);
		bottomBarInactiveIcon[0].SetActive(true);
		resourcePanel.SetActive(false);
		resourcePanelOpenBool = false;
		// StopCoroutine with a string only stops a coroutine that was started with the string form
		// of StartCoroutine, so the routine has to be launched that way for this line to stop it.
		StopCoroutine("ResourcePanelRoutine");
		resourceDetail.UpdateStop();
	}

	/// <summary>
	/// Endless refresh loop that runs until ResourcePanelClose stops it. Each pass updates counts
	/// and auto-sell labels for the open tab, then waits on refreshTimer1. It never changes tiles,
	/// badges or price labels.
	/// </summary>
	public System.Collections.IEnumerator ResourcePanelRoutine()
	{
		while (true)
		{
			if (orePanelOpenBool)
			{
				for (int i = 0; i <= 29; i++)
				{
					if (homebase.resourceDiscovered[i])
					{
						if (!homebase.resourceAutoSellActive[i])
						{
							resourceCountText[i].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[i]);
							resourceCountText[i].color = whiteColor;
						}
						else
						{
							// The same project-47 rule as in ResourcePanelUpdate: the label reads
							// "Auto" before the unlock and an income rate after it.
							if (!projects.projectUnlockedBool[47])
							{
								resourceCountText[i].text = "Auto";
							}
							else
							{
								resourceCountText[i].text = "$" + Converter.Instance.GetNumberIntoString(homebase.resourceInPerSec[i] * homebase.resourceActualValue[i]) + "/s";
							}
							resourceCountText[i].color = greenColor;
						}
						// This is called once for every discovered resource in each pass. It only
						// reads the selected resource, so each repeat gives the same result as the
						// first.
						ResourceSliderValueChange();
					}
				}
			}
			else if (alloyPanelOpenBool)
			{
				for (int j = 30; j <= 69; j++)
				{
					if (homebase.resourceDiscovered[j])
					{
						if (!homebase.resourceAutoSellActive[j])
						{
							resourceCountText[j].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[j]);
							resourceCountText[j].color = whiteColor;
						}
						else
						{
							resourceCountText[j].text = "Auto";
							resourceCountText[j].color = greenColor;
						}
						ResourceSliderValueChange();
					}
				}
			}
			else if(itemPanelOpenBool)
			{
				for (int k = 70; k <= 119; k++)
				{
					if (homebase.resourceDiscovered[k])
					{
						if (!homebase.resourceAutoSellActive[k])
						{
							resourceCountText[k].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[k]);
							resourceCountText[k].color = whiteColor;
						}
						else
						{
							resourceCountText[k].text = "Auto";
							resourceCountText[k].color = greenColor;
						}
						ResourceSliderValueChange();
					}
				}
			}
			yield return refreshTimer1;
		}
	}

	/// <summary>
	/// Recomputes the sell-slider amount and its cash value for the selected resource. Nothing
	/// happens until a tile has been selected.
	/// </summary>
	public void ResourceSliderValueChange()
	{
		if (resourceSellSelectedBool)
		{
			if (!homebase.resourceAutoSellActive[IntSelect.resourceSelectInt])
			{
				// The slider fraction is scaled by the stock and rounded. Mathf.Round sends halves
				// to the even number, so 0.25 × 10 = 2.5 becomes 2, and 0.35 × 10 = 3.5 becomes 4.
				resourceSliderAmount = Mathf.Round(resourceSlider.value * homebase.resourceCount[IntSelect.resourceSelectInt]);
				// A nonzero stock never yields a zero amount. For example, 0.01 × 10 = 0.1 rounds
				// to 0 and is then raised to 1. A stock of 0 stays at 0.
				if (resourceSliderAmount == 0f && homebase.resourceCount[IntSelect.resourceSelectInt] > 0f)
				{
					resourceSliderAmount = 1f;
				}
				// The sale value is the unit value times the amount. For example, 3 units at 2.5
				// gives 7.5.
				resourceSliderAmountValue = homebase.resourceActualValue[IntSelect.resourceSelectInt] * resourceSliderAmount;
				resourceSliderAmountText.text = string.Empty + Converter.Instance.GetNumberIntoString(resourceSliderAmount);
				resourceSliderAmountValueText.text = "$ " + Converter.Instance.GetNumberIntoString(resourceSliderAmountValue);
				homebase.resourceSellButton.interactable = true;
				homebase.resourceSliderObject.SetActive(true);
				homebase.autoSellActiveTextObject.SetActive(false);
			}
			else
			{
				// When the selected resource is on auto-sell, manual selling is turned off. The
				// labels are blanked, the button is disabled, the slider is hidden and the
				// auto-sell notice is shown.
				resourceSliderAmountText.text = string.Empty;
				resourceSliderAmountValueText.text = string.Empty;
				homebase.resourceSellButton.interactable = false;
				homebase.resourceSliderObject.SetActive(false);
				homebase.autoSellActiveTextObject.SetActive(true);
				// The cover is removed so the auto-sell notice is visible.
				resourceSellPanelCoverObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Uses the current IntSelect.resourceSelectInt, so this has to run before that index changes
	/// to un-highlight the old tile.
	/// </summary>
	public void ResourcePanelColorUnselect()
	{
		resourceTileImage[IntSelect.resourceSelectInt].color = resourceTileUnselectedColor;
	}

	/// <summary>
	/// Called after IntSelect.resourceSelectInt points at the new tile. It marks a selection, which
	/// uncovers the sell panel and lets ResourceSliderValueChange do its work.
	/// </summary>
	public void ResourcePanelColorSelect()
	{
		sounds.Sound0();
		resourceSellSelectedBool = true;
		resourceTileImage[IntSelect.resourceSelectInt].color = brightBlueColor;
		resourceSellPanelCoverObject.SetActive(false);
		resourceDetail.ResourceDetailPanelUpdate();
	}

	/// <summary>
	/// Switching tabs clears the selection and covers the sell panel again. The previously selected
	/// tile loses its highlight, but IntSelect.resourceSelectInt keeps its old value.
	/// </summary>
	public void ResourcePanelSwitchToAlloy()
	{
		sounds.Sound0();
		homebase.autoSellActiveTextObject.SetActive(false);
		resourceSellSelectedBool = false;
		oreSpecificPanel.SetActive(false);
		orePanelOpenBool = false;
		alloySpecificPanel.SetActive(true);
		alloyPanelOpenBool = true;
		itemSpecificPanel.SetActive(false);
		itemPanelOpenBool = false;
		resourcePanelAlloyButtonText.color = brightBlueColor;
		resourcePanelOreButtonText.color = whiteColor;
		// The item tab label is greyed until project 2 is unlocked. The ore label is always white
		// here.
		if (projects.projectUnlockedBool[2])
			resourcePanelItemButtonText.color = whiteColor;
		else resourcePanelItemButtonText.color = greyInactiveTextColor;
		resourceSellPanelCoverObject.SetActive(true);
		resourceTileImage[IntSelect.resourceSelectInt].color = resourceTileUnselectedColor;
		// Only alloy tiles and badges are refreshed, followed by alloy prices through
		// ResourcePanelValueUpdate.
		for (int i = 30; i <= 69; i++)
		{
			if (homebase.resourceDiscovered[i])
			{
				resourceTile[i].SetActive(true);
				if (challenge.resourceBadges[i] > 0)
				{
					challenge.resourceSummaryBadgeObject[i].SetActive(true);
					challenge.resourceSummaryBadgeText[i].text = challenge.resourceBadges[i].ToString("f0");
				}
			}
		}
		ResourcePanelValueUpdate();
		resourcePanelAlloyButtonArrow.SetActive(false);
	}

	/// <summary>
	/// The ore tab follows the same steps as the alloy switch. The alloy label depends on project 0
	/// and the item label on project 2.
	/// </summary>
	public void ResourcePanelSwitchToOre()
	{
		sounds.Sound0();
		homebase.autoSellActiveTextObject.SetActive(false);
		resourceSellSelectedBool = false;
		oreSpecificPanel.SetActive(true);
		orePanelOpenBool = true;
		alloySpecificPanel.SetActive(false);
		alloyPanelOpenBool = false;
		itemSpecificPanel.SetActive(false);
		itemPanelOpenBool = false;
		if (projects.projectUnlockedBool[0])
			resourcePanelAlloyButtonText.color = whiteColor;
		else resourcePanelAlloyButtonText.color = greyInactiveTextColor;
		if (projects.projectUnlockedBool[2])
			resourcePanelItemButtonText.color = whiteColor;
		else resourcePanelItemButtonText.color = greyInactiveTextColor;
		resourcePanelOreButtonText.color = brightBlueColor;
		resourceSellPanelCoverObject.SetActive(true);
		resourceTileImage[IntSelect.resourceSelectInt].color = resourceTileUnselectedColor;
		for (int i = 0; i <= 29; i++)
		{
			if (homebase.resourceDiscovered[i])
			{
				resourceTile[i].SetActive(true);
				if (challenge.resourceBadges[i] > 0)
				{
					challenge.resourceSummaryBadgeObject[i].SetActive(true);
					challenge.resourceSummaryBadgeText[i].text = challenge.resourceBadges[i].ToString("f0");
				}
			}
		}
		ResourcePanelValueUpdate();
	}

	/// <summary>
	/// On the item tab, the ore and alloy labels are set to white without checking any project
	/// unlocks.
	/// </summary>
	public void ResourcePanelSwitchToItem()
	{
		sounds.Sound0();
		homebase.autoSellActiveTextObject.SetActive(false);
		resourceSellSelectedBool = false;
		itemSpecificPanel.SetActive(true);
		itemPanelOpenBool = true;
		alloySpecificPanel.SetActive(false);
		alloyPanelOpenBool = false;
		oreSpecificPanel.SetActive(false);
		orePanelOpenBool = false;
		resourcePanelOreButtonText.color = whiteColor;
		resourcePanelAlloyButtonText.color = whiteColor;
		resourcePanelItemButtonText.color = brightBlueColor;
		resourceSellPanelCoverObject.SetActive(true);
		resourceTileImage[IntSelect.resourceSelectInt].color = resourceTileUnselectedColor;
		for (int i = 70; i <= 119; i++)
		{
			if (homebase.resourceDiscovered[i])
			{
				resourceTile[i].SetActive(true);
				if (challenge.resourceBadges[i] > 0)
				{
					challenge.resourceSummaryBadgeObject[i].SetActive(true);
					challenge.resourceSummaryBadgeText[i].text = challenge.resourceBadges[i].ToString("f0");
				}
			}
		}
		ResourcePanelValueUpdate();
	}

	/// <summary>
	/// Acts as a toggle: a second call while the panel is open closes it instead. CloseAll runs
	/// before the panel is shown.
	/// </summary>
	public void SmeltPanelOpen()
	{
		if (smeltPanelOpenBool)
		{
			SmeltPanelClose();
			return;
		}
		CloseAll();
		sounds.Sound0();
		bottomBarButtonImage[1].sprite = bottomBarActiveButtonSprite;
		bottomBarActiveIcon[1].SetActive(true);
		bottomBarInactiveIcon[1].SetActive(false);
		smeltPanel.SetActive(true);
		smeltPanelOpenBool = true;
		// Smelter unlock costs for both smelting and crafting are recalculated every time the
		// panel opens.
		smelting.CalculateSmelterUnlockCosts();
		crafting.CalculateSmelterUnlockCosts();
		// timer0 is set to a 0.05-second wait while the panel is open. SmeltPanelClose sets it
		// back to 1 second. Each object's timer is then stopped and started again.
		smelting.timer0 = new WaitForSeconds(0.05f);
		crafting.timer0 = new WaitForSeconds(0.05f);
		smelting.StopSmeltFunctionTimer();
		smelting.StartSmeltFunctionTimer();
		crafting.StopSmeltFunctionTimer();
		crafting.StartSmeltFunctionTimer();
		// smeltSpecificPanelOpenBool is kept after a close, so the panel reopens on the smelting
		// or crafting tab that was last shown.
		if (smeltSpecificPanelOpenBool)
		{
			craftSwitchToSmelt();
		}
		else
		{
			SmeltSwitchToCraft();
		}
		CloseAllOtherMainPanels();
		bottomBarButtonArrowObject[1].SetActive(false);
	}

	/// <summary>
	/// The recipe sub-panel is closed first if it is open. Only the coroutine for the current tab
	/// is stopped by name.
	/// </summary>
	public void SmeltPanelClose()
	{
		sounds.Sound1();
		if (smeltRecipePanelOpenBool)
		{
			SmeltRecipePanelClose();
		}
		bottomBarButtonImage[1].sprite = bottomBarInactiveButtonSprite;
		bottomBarActiveIcon[1].SetActive(false);
		bottomBarInactiveIcon[1].SetActive(true);
		smeltPanel.SetActive(false);
		smeltPanelOpenBool = false;
		if (smeltSpecificPanelOpenBool)
		{
			StopCoroutine("SmeltPanelFunction");
		}
		else
		{
			StopCoroutine("CraftPanelFunction");
		}
		smelting.timer0 = new WaitForSeconds(1f);
		crafting.timer0 = new WaitForSeconds(1f);
	}

	/// <summary>
	/// Fills the recipe list for the current tab, then refreshes the crafting times.
	/// </summary>
	public void SmeltRecipePanelOpen()
	{
		sounds.Sound0();
		smeltRecipePanel.SetActive(true);
		smeltRecipePanelOpenBool = true;
		if (smeltSpecificPanelOpenBool)
		{
			recipeSmeltScrollRectObject.SetActive(true);
			recipeCraftScrollRectObject.SetActive(false);
			recipePanelTitleText.text = "SMELTING RECIPES";
			float overdriveFactor;
			// Overdrive applies only to smelter 0. It multiplies the ingredient counts shown by
			// 1.5, so a requirement of 20 shows as "30".
			if (smelting.overdriveBool && IntSelect.smelterSelectInt == 0)
			{
				overdriveFactor = 1.5f;
				smelting.overdriveActiveRecipeTextObject.SetActive(true);
			}
			else
			{
				overdriveFactor = 1f;
				smelting.overdriveActiveRecipeTextObject.SetActive(false);
			}
			// Recipe 0's counts are always written. Its tile is not touched by the loop, which
			// starts at 1.
			recipeSmeltResourceCountRequiredText0[0].text = (smelting.ingredientCountRequired[0, 0] * overdriveFactor).ToString("f0");
			recipeSmeltResourceCountRequiredText1[0].text = (smelting.ingredientCountRequired[0, 1] * overdriveFactor).ToString("f0");
			recipeSmeltResourceCountRequiredText2[0].text = (smelting.ingredientCountRequired[0, 2] * overdriveFactor).ToString("f0");
			for (int i = 1; i < recipeTileObject.Length; i++)
			{
				// A tile is shown only if the recipe before it is unlocked and its index is within
				// smeltMaxResourceInt. The first locked recipe therefore appears with its price.
				// For example, with recipes 0 and 1 unlocked and 2 locked, tile 2 shows a price
				// and tile 3 is hidden.
				if (smelting.recipeUnlocked[i - 1] && i <= smelting.smeltMaxResourceInt)
				{
					recipeTileObject[i].SetActive(true);
					if (smelting.recipeUnlocked[i])
					{
						recipeTileButton[i].interactable = true;
						recipeUnlockObject[i].SetActive(false);
						for (int j = 0; j < smelting.ingredientsRequired[i]; j++)
						{
							recipeSmeltResourceCountRequiredText0[i].text = (smelting.ingredientCountRequired[i, 0] * overdriveFactor).ToString("f0");
							recipeSmeltResourceCountRequiredText1[i].text = (smelting.ingredientCountRequired[i, 1] * overdriveFactor).ToString("f0");
							recipeSmeltResourceCountRequiredText2[i].text = (smelting.ingredientCountRequired[i, 2] * overdriveFactor).ToString("f0");
						}
					}
					else
					{
						recipeTileButton[i].interactable = false;
						recipeUnlockObject[i].SetActive(true);
						// A locked but visible recipe cannot be clicked and shows its unlock
						// price.
						recipeUnlockText[i].text = "$ " + Converter.Instance.GetNumberIntoString(smelting.recipeUnlockPrice[i]);
					}
				}
				else
				{
					// Tiles beyond the reachable range are hidden, and their unlock overlay is
					// turned on.
					recipeUnlockObject[i].SetActive(true);
					recipeTileObject[i].SetActive(false);
				}
			}
		}
		else
		{
			recipeSmeltScrollRectObject.SetActive(false);
			recipeCraftScrollRectObject.SetActive(true);
			recipePanelTitleText.text = "CRAFTING RECIPES";
			// The crafting list never applies overdrive, so the smelting overdrive notice is
			// hidden.
			smelting.overdriveActiveRecipeTextObject.SetActive(false);
			recipeCraftResourceCountRequiredText0[0].text = crafting.ingredientCountRequired[0, 0].ToString("f0");
			recipeCraftResourceCountRequiredText1[0].text = crafting.ingredientCountRequired[0, 1].ToString("f0");
			recipeCraftResourceCountRequiredText2[0].text = crafting.ingredientCountRequired[0, 2].ToString("f0");
			for (int k = 1; k < recipeCraftingTileObject.Length; k++)
			{
				if (crafting.recipeUnlocked[k - 1] && k <= crafting.smeltMaxResourceInt)
				{
					recipeCraftingTileObject[k].SetActive(true);
					if (crafting.recipeUnlocked[k])
					{
						recipeCraftingTileButton[k].interactable = true;
						recipeCraftingUnlockObject[k].SetActive(false);
						for (int l = 0; l < crafting.ingredientsRequired[k]; l++)
						{
							recipeCraftResourceCountRequiredText0[k].text = crafting.ingredientCountRequired[k, 0].ToString("f0");
							recipeCraftResourceCountRequiredText1[k].text = crafting.ingredientCountRequired[k, 1].ToString("f0");
							recipeCraftResourceCountRequiredText2[k].text = crafting.ingredientCountRequired[k, 2].ToString("f0");
						}
					}
					else
					{
						recipeCraftingTileButton[k].interactable = false;
						recipeCraftingUnlockObject[k].SetActive(true);
						recipeCraftingUnlockText[k].text = "$ " + Converter.Instance.GetNumberIntoString(crafting.recipeUnlockPrice[k]);
					}
				}
				else
				{
					recipeCraftingUnlockObject[k].SetActive(true);
					recipeCraftingTileObject[k].SetActive(false);
				}
			}
		}
		// Crafting times are refreshed after the tiles so the time labels match the tab that was
		// just filled.
		SmeltRecipeTimesUpdate();
	}

	/// <summary>
	/// Writes how long each unlocked recipe takes. The speed bonus is totalled before the recipe
	/// times are recalculated, and the times depend on that total.
	/// </summary>
	public void SmeltRecipeTimesUpdate()
	{
		if (smeltSpecificPanelOpenBool)
		{
			smelting.SmelterSpeedBonusTotalCalc();
			smelting.CalculateAllRecipeTimes();
			float overdriveFactor;
			// Overdrive on smelter 0 halves the displayed time, while the ingredient display
			// multiplies counts by 1.5. For example, 90 s shows as "45s".
			if (smelting.overdriveBool && IntSelect.smelterSelectInt == 0)
			{
				overdriveFactor = 2f;
			}
			else
			{
				overdriveFactor = 1f;
			}
			// Recipe 0's time is written before the loop, and this path has no hour format. If
			// recipe 0 is unlocked, the loop writes it again.
			smeltRecipeTimeRequiredTimeSpan = TimeSpan.FromSeconds(smelting.secondsRequiredAfterBonus[0] / overdriveFactor);
			if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 60.0)
			{
				smeltRecipeTimeRequiredText[0].text = smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
			}
			else if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds >= 60.0 && smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 3600.0)
			{
				smeltRecipeTimeRequiredText[0].text = smeltRecipeTimeRequiredTimeSpan.Minutes + "m " + smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
			}
			for (int i = 0; i < smelting.recipeUnlocked.Length; i++)
			{
				if (smelting.recipeUnlocked[i])
				{
					// The format depends on length: under 60 s gives "Ns", under an hour gives "Mm
					// Ss", and otherwise "Hh Mm". For example, 150 s gives "2m 30s" and 4000 s
					// gives "1h 6m".
					smeltRecipeTimeRequiredTimeSpan = TimeSpan.FromSeconds(smelting.secondsRequiredAfterBonus[i] / overdriveFactor);
					if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 60.0)
					{
						smeltRecipeTimeRequiredText[i].text = smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
					}
					else if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds >= 60.0 && smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 3600.0)
					{
						smeltRecipeTimeRequiredText[i].text = smeltRecipeTimeRequiredTimeSpan.Minutes + "m " + smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
					}
					else
					{
						smeltRecipeTimeRequiredText[i].text = smeltRecipeTimeRequiredTimeSpan.Hours + "h " + smeltRecipeTimeRequiredTimeSpan.Minutes + "m";
					}
				}
			}
			return;
		}
		// The crafting path has no overdrive and writes its times into
		// craftRecipeTimeRequiredText.
		crafting.SmelterSpeedBonusTotalCalc();
		crafting.CalculateAllRecipeTimes();
		for (int j = 0; j < crafting.recipeUnlocked.Length; j++)
		{
			if (crafting.recipeUnlocked[j])
			{
				smeltRecipeTimeRequiredTimeSpan = TimeSpan.FromSeconds(crafting.secondsRequiredAfterBonus[j]);
				if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 60.0)
				{
					craftRecipeTimeRequiredText[j].text = smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
				}
				else if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds >= 60.0 && smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 3600.0)
				{
					craftRecipeTimeRequiredText[j].text = smeltRecipeTimeRequiredTimeSpan.Minutes + "m " + smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
				}
				else
				{
					craftRecipeTimeRequiredText[j].text = smeltRecipeTimeRequiredTimeSpan.Hours + "h " + smeltRecipeTimeRequiredTimeSpan.Minutes + "m";
				}
			}
		}
	}

	public void SmeltRecipePanelClose()
	{
		sounds.Sound1();
		smeltRecipePanel.SetActive(false);
		smeltRecipePanelOpenBool = false;
	}

	/// <summary>
	/// Fills the selected smelter's slot with the ingredient and product sprites and "have/need"
	/// counts for the selected recipe. The field k keeps the smelter index for later use.
	/// </summary>
	public void SmeltRecipeSelectUIUpdate()
	{
		k = IntSelect.smelterSelectInt;
		if (smeltSpecificPanelOpenBool)
		{
			// The number of ingredients, from 1 to 3, decides how many ingredient boxes stay
			// visible. Boxes 1 and 2 are hidden for one ingredient, and only box 2 is hidden for
			// two.
			if (smelting.ingredientsRequired[IntSelect.recipeSelectInt] == 1)
			{
				smeltIngredientBoxObject1[k].SetActive(false);
				smeltIngredientBoxObject2[k].SetActive(false);
				smeltIngredientImage0[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 0]];
			}
			if (smelting.ingredientsRequired[IntSelect.recipeSelectInt] == 2)
			{
				smeltIngredientBoxObject1[k].SetActive(true);
				smeltIngredientBoxObject2[k].SetActive(false);
				smeltIngredientImage0[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 0]];
				smeltIngredientImage1[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 1]];
			}
			if (smelting.ingredientsRequired[IntSelect.recipeSelectInt] == 3)
			{
				smeltIngredientBoxObject1[k].SetActive(true);
				smeltIngredientBoxObject2[k].SetActive(true);
				smeltIngredientImage0[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 0]];
				smeltIngredientImage1[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 1]];
				smeltIngredientImage2[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 2]];
			}
			float overdriveFactor;
			// The same overdrive rule as the recipe list: only smelter 0 uses 1.5. For example, 12
			// in stock against a need of 20 shows as 12/30, each number formatted by
			// GetNumberIntoString.
			if (smelting.overdriveBool && k == 0)
			{
				overdriveFactor = 1.5f;
			}
			else
			{
				overdriveFactor = 1f;
			}
			smeltIngredientCountText0[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[IntSelect.recipeSelectInt, 0]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[IntSelect.recipeSelectInt, 0] * overdriveFactor);
			// The counts for the second and third ingredients are written only when those boxes
			// were shown above.
			if (smelting.ingredientsRequired[IntSelect.recipeSelectInt] >= 2)
			{
				smeltIngredientCountText1[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[IntSelect.recipeSelectInt, 1]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[IntSelect.recipeSelectInt, 1] * overdriveFactor);
				if (smelting.ingredientsRequired[IntSelect.recipeSelectInt] == 3)
				{
					smeltIngredientCountText2[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[IntSelect.recipeSelectInt, 2]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[IntSelect.recipeSelectInt, 2] * overdriveFactor);
				}
			}
			smeltProductImage[IntSelect.smelterSelectInt].sprite = resourceSpriteArray[smelting.product[IntSelect.recipeSelectInt]];
			// The "no recipe" placeholder is replaced by the recipe contents, and the overdrive
			// notice object is hidden.
			smeltNoRecipePanel[IntSelect.smelterSelectInt].SetActive(false);
			smelting.overdriveActiveTextObject.SetActive(false);
			smeltRecipeItemsPanel[IntSelect.smelterSelectInt].SetActive(true);
			return;
		}
		// The crafting path repeats the same layout using crafting's recipe tables and no
		// overdrive factor. It still hides the smelting overdrive notice.
		if (crafting.ingredientsRequired[IntSelect.recipeSelectInt] == 1)
		{
			smeltIngredientBoxObject1[k].SetActive(false);
			smeltIngredientBoxObject2[k].SetActive(false);
			smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 0]];
		}
		if (crafting.ingredientsRequired[IntSelect.recipeSelectInt] == 2)
		{
			smeltIngredientBoxObject1[k].SetActive(true);
			smeltIngredientBoxObject2[k].SetActive(false);
			smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 0]];
			smeltIngredientImage1[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 1]];
		}
		if (crafting.ingredientsRequired[IntSelect.recipeSelectInt] == 3)
		{
			smeltIngredientBoxObject1[k].SetActive(true);
			smeltIngredientBoxObject2[k].SetActive(true);
			smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 0]];
			smeltIngredientImage1[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 1]];
			smeltIngredientImage2[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 2]];
		}
		smeltIngredientCountText0[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[IntSelect.recipeSelectInt, 0]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[IntSelect.recipeSelectInt, 0]);
		if (crafting.ingredientsRequired[IntSelect.recipeSelectInt] >= 2)
		{
			smeltIngredientCountText1[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[IntSelect.recipeSelectInt, 1]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[IntSelect.recipeSelectInt, 1]);
			if (crafting.ingredientsRequired[IntSelect.recipeSelectInt] == 3)
			{
				smeltIngredientCountText2[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[IntSelect.recipeSelectInt, 2]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[IntSelect.recipeSelectInt, 2]);
			}
		}
		smeltProductImage[IntSelect.smelterSelectInt].sprite = resourceSpriteArray[crafting.product[IntSelect.recipeSelectInt]];
		smeltNoRecipePanel[IntSelect.smelterSelectInt].SetActive(false);
		smelting.overdriveActiveTextObject.SetActive(false);
		smeltRecipeItemsPanel[IntSelect.smelterSelectInt].SetActive(true);
	}
}
