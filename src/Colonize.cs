/*
 * Runs the per-planet colony request system. Once a planet's total level passes set thresholds,
 * the code builds a request for a random set of resources. The amounts are scaled from that
 * planet's mining upgrade cost. The player pays the request and then picks one of three bonuses
 * (mine, ship speed or cargo), and the sum of those bonuses is the planet's colony level. Most
 * methods read the shared planet index p, so callers set p first, while the pay and reward buttons
 * work on IntSelect.planetSelectInt. A coroutine rechecks the inventory every three seconds to
 * colour planet icons and enable the colonize button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Colonize : MonoBehaviour
{
	#region Variables
	public Homebase homebase;
	public Planets planets;
	public Smelting smelting;
	public Crafting crafting;
	public Projects projects;
	public Sounds sounds;
	public Boosts boosts;
	public Shipments shipments;
	public Achievements achievements;
	public SaveLoad saveLoad;
	public Rovers rovers;
	public Managers managers;
	public UIManager uiManager;
	public Prestige prestige;

	/// <summary>
	/// Per planet, the sum of the three bonus counts, recomputed by ColonyLevelCalc.
	/// </summary>
	public int[] planetColonyLevel;
	/// <summary>
	/// Highest colony level the planet's total level currently allows, set by
	/// ColonizeAvailableCheck; a request is only made while planetColonyLevel is below it.
	/// </summary>
	public int[] planetColonyLevelAvailable;
	/// <summary>
	/// Each of these three counts is raised by one when the player picks the matching reward.
	/// </summary>
	public int[] mineBonusCount;
	public int[] speedBonusCount;
	public int[] cargoBonusCount;

	/// <summary>
	/// Values are resource indices into homebase arrays; only the first ingredientsRequired[p]
	/// slots belong to the current request.
	/// </summary>
	public int[,] ingredient = new int[60,4]; // planetIndex, ingredientIndex
	/// <summary>
	/// Stored as float so the reductions can scale it; NewRequest rounds the used slots back to
	/// whole numbers.
	/// </summary>
	public float[,] ingredientCountRequired = new float[60,4]; // planetIndex, ingredientIndex
	/// <summary>
	/// Number of ingredients in the planet's current request, from 2 to 4.
	/// </summary>
	public int[] ingredientsRequired; // planetIndex

	/// <summary>
	/// Per-planet bounds on which alloy and item indices a request may ask for, filled in
	/// ColonizeInitialization and clamped by the unlocked maximums in IngredientsPicker.
	/// </summary>
	int[] colonyMinRequestAlloy = new int[60];
	int[] colonyMinRequestItem = new int[60];
	int[] colonyMaxRequestAlloy = new int[60];
	int[] colonyMaxRequestItem = new int[60];

	/// <summary>
	/// requestReady marks a request waiting for payment; rewardReady marks one that is paid but
	/// whose bonus is not yet chosen. Both count as an open request.
	/// </summary>
	public bool[] requestReady;
	public bool[] rewardReady;
	public int colonizeUpgradeThisGalaxyCount;
	public int colonizeUpgradeTotalCount;

	/// <summary>
	/// Total value a new request should cost, split evenly across its ingredients.
	/// </summary>
	public float resourceValueTarget;
	public float[] resourceValueActual;
	/// <summary>
	/// One instance is reused by the polling coroutine on every pass instead of allocating a new
	/// wait each loop.
	/// </summary>
	public WaitForSeconds timer = new WaitForSeconds(3);
	/// <summary>
	/// Shared planet index read by ColonyLevelCalc, ColonizeAvailableCheck, NewRequest,
	/// IngredientsPicker and ColonyResourceRequirementCheck; it must be set before calling them.
	/// </summary>
	public int p;

	/// <summary>
	/// Count of planets with an open request or unclaimed reward, capped by
	/// colonizeAvailableRequestsMax when new requests are made.
	/// </summary>
	public int colonizeAvailableRequests;
	public int colonizeAvailableRequestsMax;
	public GameObject colonizePanel;
	public bool colonizePanelOpenBool;
	public Image colonizePlanetImage;
	public Text colonizePlanetName;
	public Text colonizePlanetLevel;
	public GameObject[] colonizeResourceTile;
	public Text[] colonizeResourceText;
	public Image[] colonizeResourceImage;
	public Button colonizeButton;
	public GameObject colonizeResourcePanel;
	public GameObject colonizeRewardPanel;
	public GameObject colonizeNotReadyTextObject;
	public Text colonizePlanetLevelRequirementText;
	public GameObject[] colonizePlanetIconObject;
	public Image[] colonizePlanetIconImage;

    public Text colonizePanelMineSpeedBonusText;
    public Text colonizeShipSpeedBonusText;
    public Text colonizeCargoBonusText;
    public GameObject planetPanelColonizeButtonObject;

    /// <summary>
    /// Set when the colonize panel is opened through the planet panel rather than directly.
    /// </summary>
    public bool colonizePanelOpenFromPlanetPanelBool;

	#endregion

	// ========== COLONIZATION SYSTEM INITIALIZATION ==========

	public void ColonizeInitialization ()
	{
		//COLONY MINIMUMS AND MAXIMUMS
		//MOON
        colonyMinRequestAlloy[0] = 31;
        // The first ten planets get hand-set ranges. For example, planet 0 may ask for alloys up
        // to 34 and items up to 73, and its minimums 31 and 70 only matter when the player has
        // unlocked less than that.
        colonyMinRequestItem[0] = 70;
        colonyMaxRequestAlloy[0] = 34;
        colonyMaxRequestItem[0] = 73;
        //VENUS
        colonyMinRequestAlloy[1] = 31;
        colonyMinRequestItem[1] = 71;
        colonyMaxRequestAlloy[1] = 35;
        colonyMaxRequestItem[1] = 74;
        //MARS
        colonyMinRequestAlloy[2] = 32;
        colonyMinRequestItem[2] = 72;
        colonyMaxRequestAlloy[2] = 35;
        colonyMaxRequestItem[2] = 75;
        //CERES
        colonyMinRequestAlloy[3] = 32;
        colonyMinRequestItem[3] = 73;
        colonyMaxRequestAlloy[3] = 36;
        colonyMaxRequestItem[3] = 76;
        //JUPITER
        colonyMinRequestAlloy[4] = 33;
        colonyMinRequestItem[4] = 74;
        colonyMaxRequestAlloy[4] = 36;
        colonyMaxRequestItem[4] = 77;
        //SATURN
        colonyMinRequestAlloy[5] = 33;
        colonyMinRequestItem[5] = 75;
        colonyMaxRequestAlloy[5] = 37;
        colonyMaxRequestItem[5] = 77;
        //URANUS
        colonyMinRequestAlloy[6] = 34;
        colonyMinRequestItem[6] = 75;
        colonyMaxRequestAlloy[6] = 38;
        colonyMaxRequestItem[6] = 78;
        //NEPTUNE
        colonyMinRequestAlloy[7] = 34;
        colonyMinRequestItem[7] = 75;
        colonyMaxRequestAlloy[7] = 38;
        colonyMaxRequestItem[7] = 78;
        //PLUTO
        colonyMinRequestAlloy[8] = 35;
        colonyMinRequestItem[8] = 75;
        colonyMaxRequestAlloy[8] = 39;
        colonyMaxRequestItem[8] = 79;
        //SILUS
        colonyMinRequestAlloy[9] = 35;
        colonyMinRequestItem[9] = 75;
        colonyMaxRequestAlloy[9] = 40;
        colonyMaxRequestItem[9] = 80;
		// Every planet from index 10 to 59 shares one wider range: alloy indices up to 69 and
		// items up to 119.
		for (int i = 10; i < colonyMinRequestAlloy.Length; i ++)
		{
			colonyMinRequestAlloy[i] = 36;
			colonyMinRequestItem[i] = 76;
			colonyMaxRequestAlloy[i] = 69;
			colonyMaxRequestItem[i] = 119;
		}


		//COLONYRANKCHECK
		if(projects.projectUnlockedBool[5] == true)
		{
			// Projects are tested from the largest bonus down, so the first unlocked one wins:
			// project 5 gives 6 slots, 31 gives 5 and 30 gives 4.
			colonizeAvailableRequestsMax = 6; // 3 base+3
		}
		else if(projects.projectUnlockedBool[31] == true)
		{
			colonizeAvailableRequestsMax = 5; // 3 base+2
		}		
		else if(projects.projectUnlockedBool[30] == true)
		{
			colonizeAvailableRequestsMax = 4; // 3 base+1
		}
		else
		{
			colonizeAvailableRequestsMax = 3; // 3 base+0
		}	

		//// PLANET LEVEL CHECK
		if(projects.projectUnlockedBool[21] == true)
		{
			// Nothing below runs unless project 21 is unlocked. The steps recompute every colony
			// level, rebuild the open request count from the saved flags, top up requests and then
			// start polling.
			for(int i = 0; i <= planets.bestPlanetUnlocked; i++)
			{				
				// ColonyLevelCalc reads p, so it is set for each planet in turn.
				p = i;
				ColonyLevelCalc();
			}
			CalculateColonyRequests();
			// The threshold here is a literal 3, not the max; with a max of 6 and 4 open requests,
			// no new requests are created at startup.
			if(colonizeAvailableRequests < 3)
			{
				ColonizeAvailableCheckAll();
			}
			// Started by name so ColonyResourceRequirementCheckFunctionStopper can stop it with
			// the same string.
			StartCoroutine("ColonyResourceRequirementCheckFunction");
		}
	}
	/// <summary>
	/// Calls ColonizeAvailableCheck for planets 0 to planetsUnlocked−1 by moving the shared p.
	/// Afterwards p is left at the last planet checked, not at the caller's value.
	/// </summary>
	public void ColonizeAvailableCheckAll ()
	{
		for(int i = 0; i < homebase.planetsUnlocked; i++)
		{
			p = i;
			ColonizeAvailableCheck();
		}		
	}
	// ========== COLONY REQUEST MANAGEMENT ==========

	public void ColonizeAvailableCheck()
	{
		// The total level maps to an allowed colony level. Levels 5, 50, 75, 100 and 125 give 1 to
		// 5, then each step of 20 up to 225 gives one more, to a maximum of 10; below 5 gives 0.
		// For example, a total level of 130 gives 5.
		if(projects.projectUnlockedBool[21] == true && planets.planetUnlocked[p] == true)
		{
			// Refreshes the colony level first so the comparison below uses the current bonus
			// counts.
			ColonyLevelCalc();

			//PLANETS
			if(planets.planetTotalLevel[p] >= 5 && planets.planetTotalLevel[p] < 50)
			{
				planetColonyLevelAvailable[p] = 1;
			}
			else if(planets.planetTotalLevel[p] >= 50 && planets.planetTotalLevel[p] < 75)
			{
				planetColonyLevelAvailable[p] = 2;
			}
			else if(planets.planetTotalLevel[p] >= 75 && planets.planetTotalLevel[p] < 100)
			{
				planetColonyLevelAvailable[p] = 3;
			}
			else if(planets.planetTotalLevel[p] >= 100 && planets.planetTotalLevel[p] < 125)
			{
				planetColonyLevelAvailable[p] = 4;
			}		
			else if(planets.planetTotalLevel[p] >= 125 && planets.planetTotalLevel[p] < 145)
			{
				planetColonyLevelAvailable[p] = 5;
			}		
			else if(planets.planetTotalLevel[p] >= 145 && planets.planetTotalLevel[p] < 165)
			{
				planetColonyLevelAvailable[p] = 6;
			}		
			else if(planets.planetTotalLevel[p] >= 165 && planets.planetTotalLevel[p] < 185)
			{
				planetColonyLevelAvailable[p] = 7;
			}		
			else if(planets.planetTotalLevel[p] >= 185 && planets.planetTotalLevel[p] < 205)
			{
				planetColonyLevelAvailable[p] = 8;
			}
			else if(planets.planetTotalLevel[p] >= 205 && planets.planetTotalLevel[p] < 225)
			{
				planetColonyLevelAvailable[p] = 9;
			}
			else if(planets.planetTotalLevel[p] >= 225)
			{
				planetColonyLevelAvailable[p] = 10;
			}		
			else
			{
				planetColonyLevelAvailable[p] = 0;
			}

			// The pending flags stop a second request on a planet that already has one, and the
			// count check keeps the number of open requests within the project-based limit.
			if(planetColonyLevel[p] < planetColonyLevelAvailable[p] && !requestReady[p] && !rewardReady[p] && colonizeAvailableRequests < colonizeAvailableRequestsMax)
			{
				NewRequest();
				// NewRequest has already raised the request count; this flag makes the planet
				// count as open in CalculateColonyRequests and in the polling loop.
				requestReady[p] = true;
			}
		}
	}

	/// <summary>
	/// Builds the request for planet p in four steps: a target value, a random ingredient set, an
	/// equal share of value per ingredient converted to counts, then bracket reductions and
	/// rounding. The caller sets requestReady afterwards.
	/// </summary>
	public void NewRequest()
	{
		//TARGET TOTAL VALUE OF REQUEST
		homebase.CalculateGalaxyTotalValue();
		// For example, a base cost of 10 at colony level 2 gives 10 × 14000 × (1 + 4.9) = 826,000;
		// at level 0 it gives 140,000, which the next step lowers to 126,000.
		resourceValueTarget = planets.miningSpeedUpgradeCostBase[p] * 14000 * (1f + planetColonyLevel[p] * 2.45f); 
		//if it's the first ever mine or ship bonus for this planet
		if(planetColonyLevel[p] == 0)
		{
			resourceValueTarget *= .9f;
		}
		// Projects 25, 59 and 13 each multiply by 0.8, so all three together leave 0.512 of the
		// target.
		if(projects.projectUnlockedBool[25] == true)
		{
			resourceValueTarget *= .8f; //20% reduction
		}		
		if(projects.projectUnlockedBool[59] == true)
		{
			resourceValueTarget *= .8f; //20% reduction
		}
		if(projects.projectUnlockedBool[13] == true)
		{
			resourceValueTarget *= .8f; //20% reduction
		}
		if(prestige.prestigeRewardUnlockedBool[10] == true)
		{
			resourceValueTarget *= prestige.prestigeRewardBenefit[10];
		}
		//PICK WHAT INGREDIENTS ARE REQUIRED
		IngredientsPicker();

		//CALCULATE HOW MUCH OF EACH INGREDIENT IS NEEDED
		ingredientCountRequired[p,0] = Mathf.Round(resourceValueTarget/ingredientsRequired[p]/homebase.resourceBaseValue[ingredient[p,0]]);
		ingredientCountRequired[p,1] = Mathf.Round(resourceValueTarget/ingredientsRequired[p]/homebase.resourceBaseValue[ingredient[p,1]]);
		if(ingredientCountRequired[p,0] == 0)
		{
			ingredientCountRequired[p,0] = 1;
		}
		if(ingredientCountRequired[p,1] == 0)
		{
			ingredientCountRequired[p,1] = 1;
		}
		if(ingredientsRequired[p] > 2)
		{
			ingredientCountRequired[p,2] = Mathf.Round(resourceValueTarget/ingredientsRequired[p]/homebase.resourceBaseValue[ingredient[p,2]]);
			if(ingredientCountRequired[p,2] == 0)
			{
				ingredientCountRequired[p,2] = 1;
			}
			if(ingredientsRequired[p] > 3)
			{
				ingredientCountRequired[p,3] = Mathf.Round(resourceValueTarget/ingredientsRequired[p]/homebase.resourceBaseValue[ingredient[p,3]]);
				if(ingredientCountRequired[p,3] == 0)
				{
					ingredientCountRequired[p,3] = 1;
				}
			}
		}

		// The reductions stack, and each bracket tests the already reduced amount. For example, an
		// item needing 1,260 is halved to 630 by the general bracket, then cut by 0.6 to 378 by
		// the item bracket.
		for(int i = 0; i < 4; i++)
		{
			//LARGE AMOUNT REDUCTION FOR RESOURCES 0 AND 1
			if(ingredient[p,i] < 2)
			{
				if(ingredientCountRequired[p,i] > 12000 && ingredientCountRequired[p,i] <= 18000) //35% REDUCTION 12,000-18,000
				{
					ingredientCountRequired[p,i] *= .65f;
				}
				else if(ingredientCountRequired[p,i] > 18000) //50% REDUCTION OVER 18,000
				{
					ingredientCountRequired[p,i] *= .5f;
				}
			} 
			//AMOUNT REDUCTION
			if(ingredientCountRequired[p,i] < 100){} // <100
			else if(ingredientCountRequired[p,i] >= 100 && ingredientCountRequired[p,i] < 250) // 100-250
			{
				ingredientCountRequired[p,i] *= .9f;
			}
			else if(ingredientCountRequired[p,i] >= 250 && ingredientCountRequired[p,i] < 500) // 250-500
			{
				ingredientCountRequired[p,i] *= .75f;
			}
			else if(ingredientCountRequired[p,i] >= 500 && ingredientCountRequired[p,i] < 1000) // 500-1000
			{
				ingredientCountRequired[p,i] *= .6f;
			}
			else // >1000
			{
				ingredientCountRequired[p,i] *= .5f;
			}

			//SMALL ITEM AMOUNT REDUCTION
			if(ingredient[p,i] >= 70)
			{
				if(ingredientCountRequired[p,i] < 100){} // <100
				else if(ingredientCountRequired[p,i] >= 100 && ingredientCountRequired[p,i] < 250) // 100-250
				{
					ingredientCountRequired[p,i] *= .9f;
				}
				else if(ingredientCountRequired[p,i] >= 250 && ingredientCountRequired[p,i] < 500) // 250-500
				{
					ingredientCountRequired[p,i] *= .75f;
				}
				else if(ingredientCountRequired[p,i] >= 500 && ingredientCountRequired[p,i] < 1000) // 500-1000
				{
					ingredientCountRequired[p,i] *= .6f;
				}
				else // >1000
				{
					ingredientCountRequired[p,i] *= .5f;
				}
			}
		}	

		//NEW PLAYER DIFFICULTY REDUCTION
		if(p < 3 && prestige.galaxiesSold == 0)
		{
			for(int i = 0; i < 2; i++)
			{
				ingredientCountRequired[p,i] *= .8f;
			}
		}
		
		// Only the used slots are rounded, so the amounts shown and subtracted are whole numbers.
		for(int i = 0; i < ingredientsRequired[p]; i++)
		{
			ingredientCountRequired[p,i] = Mathf.Round(ingredientCountRequired[p,i]);
		}
		// Shows the planet's request icon and counts the new request as open.
		colonizePlanetIconObject[p].SetActive(true);
		colonizeAvailableRequests++;
	}

	//////////////////////
	public void IngredientsPicker()
	{
		// Random.Range with int arguments excludes its upper bound, so each max is one past the
		// highest allowed index. For example, a planet alloy max of 34 with maxAlloyUnlocked 32
		// gives alloyMax 33, and picks fall in 30 to 32.
		int alloyMax = 0;
		int itemMax = 0;

		// Calculate the available range of ingredients
		if (colonyMaxRequestAlloy[p] < (homebase.maxAlloyUnlocked + 1))
			alloyMax = colonyMaxRequestAlloy[p] + 1;
		else
			alloyMax = homebase.maxAlloyUnlocked + 1;

		// Same clamp for items: the smaller of the planet's item max and the highest unlocked
		// item, plus one.
		if (colonyMaxRequestItem[p] < (homebase.maxItemUnlocked + 1))
			itemMax = colonyMaxRequestItem[p] + 1;
		else
			itemMax = homebase.maxItemUnlocked + 1;

		// Adjust the range based on the minimum requirement
		if (colonyMinRequestAlloy[p] >= (homebase.maxAlloyUnlocked + 1))
			alloyMax = colonyMinRequestAlloy[p] + 1;
		if (colonyMinRequestItem[p] >= (homebase.maxItemUnlocked + 1))
			itemMax = colonyMinRequestItem[p] + 1;

		// Ensure item ingredients are not below a certain threshold
		if (itemMax <= 71 && planetColonyLevel[p] > 1)
			itemMax = 72;

		// Determine the number of required ingredients based on planet colony level
		if (planetColonyLevel[p] == 0)
		{
			ingredientsRequired[p] = 2;
			
			// Select ingredients based on planet projects and available materials
			if (projects.projectUnlockedBool[2] == true)
			{
				// Project affects ingredient selection
				ingredient[p, 0] = Random.Range(30, alloyMax);
				ingredient[p, 1] = Random.Range(70, itemMax);
			}
			else
			{
				ingredient[p, 0] = Random.Range(0, (homebase.maxOreUnlocked + 1));
				ingredient[p, 1] = Random.Range(30, alloyMax);
			}
		}
		else if (planetColonyLevel[p] >= 1 && planetColonyLevel[p] < 3)
		{
			if (projects.projectUnlockedBool[2] == true)
			{
				// Project allows for varying ingredient requirements
				ingredientsRequired[p] = (homebase.maxItemUnlocked >= 71) ? Random.Range(2, 4) : 2;

				if (ingredientsRequired[p] == 2)
				{
					ingredient[p, 0] = Random.Range(30, alloyMax);
					ingredient[p, 1] = Random.Range(70, itemMax);
				}
				else
				{
					// Select from three different ingredient types
					ingredient[p, 0] = Random.Range(30, alloyMax);
					ingredient[p, 1] = Random.Range(70, itemMax);
					ingredient[p, 2] = Random.Range(70, itemMax);

					while (ingredient[p, 1] == ingredient[p, 2])
						ingredient[p, 2] = Random.Range(70, itemMax);
				}
			}
			else
			{
				ingredientsRequired[p] = 3;
				ingredient[p, 0] = Random.Range(0, (homebase.maxOreUnlocked + 1));
				ingredient[p, 1] = Random.Range(30, alloyMax);
				ingredient[p, 2] = Random.Range(30, alloyMax);

				// alloyMax is always at least 32 here, so indices 30 and 31 are both possible and
				// this reroll can end.
				while (ingredient[p, 1] == ingredient[p, 2])
					ingredient[p, 2] = Random.Range(30, alloyMax);
			}
		}
		else
		{
			if (projects.projectUnlockedBool[2] == true)
			{
				// Project affects ingredient selection for advanced planet levels
				ingredientsRequired[p] = (homebase.maxItemUnlocked >= 72) ? Random.Range(3, 5) : 3;

				ingredient[p, 0] = Random.Range(30, alloyMax);
				ingredient[p, 1] = Random.Range(30, alloyMax);
				ingredient[p, 2] = Random.Range(70, itemMax);
				ingredient[p, 3] = Random.Range(70, itemMax);

				// Rerolls give two different alloys and two different items.
				while (ingredient[p, 0] == ingredient[p, 1])
					ingredient[p, 1] = Random.Range(30, alloyMax);

				while (ingredient[p, 2] == ingredient[p, 3])
					ingredient[p, 3] = Random.Range(70, itemMax);
			}
			else
			{
				// Without project 2, higher colony levels ask for one alloy and two different
				// items. The 72 floor above ensures two items exist.
				ingredientsRequired[p] = 3;
				ingredient[p, 0] = Random.Range(30, alloyMax);
				ingredient[p, 1] = Random.Range(70, itemMax);
				ingredient[p, 2] = Random.Range(70, itemMax);

				while (ingredient[p, 1] == ingredient[p, 2])
					ingredient[p, 2] = Random.Range(70, itemMax);
			}
		}
	}
	//////////////////////

	// ========== COLONY UPGRADE SYSTEM ==========

	public void ColonyUpgradeButtonFunction ()
	{
		// Pays the selected planet's request and switches to the reward choice. requestReady stays
		// true until a bonus is picked, so both flags are set in between.
		colonizeResourcePanel.SetActive(false);
		colonizeRewardPanel.SetActive(true);
		rewardReady[IntSelect.planetSelectInt] = true;
		RemoveResources();
		sounds.Sound0();
	}
	/// <summary>
	/// Applies the mine reward to the selected planet and frees its request slot before rescanning
	/// all planets. That order lets the rescan fill the freed slot at once, including a new request
	/// for this same planet if its allowed level is still higher.
	/// </summary>
	public void ColonyMineUpgrade ()
	{
		p = IntSelect.planetSelectInt;
		colonizeRewardPanel.SetActive(false);
		colonizeAvailableRequests -= 1;
		mineBonusCount[p] += 1;
		ColonyLevelCalc();
		requestReady[IntSelect.planetSelectInt] = false;
		rewardReady[p] = false;
		ColonizeAvailableCheckAll();
        uiManager.ColonizePanelUpdate();
		planets.SinglePlanetCalc ();
		colonizePlanetIconObject[IntSelect.planetSelectInt].SetActive(false);
		colonizeUpgradeTotalCount += 1;
		colonizeUpgradeThisGalaxyCount +=1;
        sounds.Sound0();
        StartCoroutine("UpgradeMineTextColorFlash"); ///--> GREEN TEXT FLASH
	}
	/// <summary>
	/// Same steps as ColonyMineUpgrade, but raises the ship speed bonus.
	/// </summary>
	public void ColonySpeedUpgrade ()
	{
		p = IntSelect.planetSelectInt;
		colonizeRewardPanel.SetActive(false);
		colonizeAvailableRequests -= 1;
		speedBonusCount[p] += 1;
		ColonyLevelCalc();
		requestReady[IntSelect.planetSelectInt] = false;
		rewardReady[p] = false;
		ColonizeAvailableCheckAll();
		uiManager.ColonizePanelUpdate();
		planets.SinglePlanetCalc ();
		colonizePlanetIconObject[IntSelect.planetSelectInt].SetActive(false);
		colonizeUpgradeTotalCount += 1;
		colonizeUpgradeThisGalaxyCount +=1;
        sounds.Sound0();
        StartCoroutine("UpgradeShipSpeedTextColorFlash"); ///--> GREEN TEXT FLASH
    }
	/// <summary>
	/// Same steps as ColonyMineUpgrade, but raises the cargo bonus.
	/// </summary>
	public void ColonyCargoUpgrade ()
	{
		p = IntSelect.planetSelectInt;
		colonizeRewardPanel.SetActive(false);
		colonizeAvailableRequests -= 1;
		cargoBonusCount[p] += 1;
		ColonyLevelCalc();
		requestReady[IntSelect.planetSelectInt] = false;
		rewardReady[p] = false;
		ColonizeAvailableCheckAll();
		uiManager.ColonizePanelUpdate();
		planets.SinglePlanetCalc ();
		colonizePlanetIconObject[IntSelect.planetSelectInt].SetActive(false);
		colonizeUpgradeTotalCount += 1;
		colonizeUpgradeThisGalaxyCount +=1;
        sounds.Sound0();
        StartCoroutine("UpgradeCargoTextColorFlash"); ///--> GREEN TEXT FLASH
    }
	/// <summary>
	/// Turns the mine bonus text green for one second, then restores the normal colour.
	/// </summary>
	public IEnumerator UpgradeMineTextColorFlash()
	{
		colonizePanelMineSpeedBonusText.color = uiManager.greenColor;
		yield return new WaitForSeconds(1);
		colonizePanelMineSpeedBonusText.color = uiManager.planetUpgradeButtonEnabledColor;
	}
	public IEnumerator UpgradeShipSpeedTextColorFlash()
	{
		colonizeShipSpeedBonusText.color = uiManager.greenColor;
		yield return new WaitForSeconds(1);
		colonizeShipSpeedBonusText.color = uiManager.planetUpgradeButtonEnabledColor;
	}
	public IEnumerator UpgradeCargoTextColorFlash()
	{
		colonizeCargoBonusText.color = uiManager.greenColor;
		yield return new WaitForSeconds(1);
		colonizeCargoBonusText.color = uiManager.planetUpgradeButtonEnabledColor;
	}

	/// <summary>
	/// For example, 2 mine, 1 speed and 0 cargo bonuses give colony level 3.
	/// </summary>
	public void ColonyLevelCalc ()
	{
		planetColonyLevel[p] = mineBonusCount[p] + speedBonusCount[p] + cargoBonusCount[p];
	}

	public void ColonyResourceRequirementCheckFunctionStarter()
	{
		StartCoroutine("ColonyResourceRequirementCheckFunction");
	}
	public void ColonyResourceRequirementCheckFunctionStopper()
	{
		StopCoroutine("ColonyResourceRequirementCheckFunction");
	}
	/// <summary>
	/// Every three seconds, shows the icon for each unlocked planet with an open request or reward
	/// and rechecks its inventory. The loop exits once project 21 is not unlocked and has to be
	/// started again.
	/// </summary>
	public IEnumerator ColonyResourceRequirementCheckFunction ()
	{
		while(projects.projectUnlockedBool[21] == true)
		{
			
			for(int i = 0; i < homebase.planetsUnlocked; i++)
			{
				if(planets.planetUnlocked[i] == true)
				{				
					if(requestReady[i] == true || rewardReady[i] == true)
					{
						colonizePlanetIconObject[i].SetActive(true);
						p = i;
						ColonyResourceRequirementCheck();
					}
				}
			}
			yield return timer;
		}
	}
	/// <summary>
	/// Text colours and the colonize button are only touched while the panel shows planet p. The
	/// icon colour is updated for every pending planet.
	/// </summary>
	public void ColonyResourceRequirementCheck ()
	{
		if(colonizePanelOpenBool && IntSelect.planetSelectInt == p)
		{
			//FIRST UPDATE RESOURCE TEXT COLORS
			for(int i = 0; i < ingredientsRequired[p]; i++)
			{
				if(homebase.resourceCount[ingredient[p,i]] >= ingredientCountRequired[p,i])
				{
					colonizeResourceText[i].color = uiManager.greenColor;
				}
				else
				{
					colonizeResourceText[i].color = uiManager.redColor;
				}
			}
		}
		//IF ALL REQUIRED RESOURCES EXIST IN INVENTORY -->
		//TURN BUTTON INTERACTABLE, AND SET ICON COLOR TO GREEN
		if(ingredientsRequired[p] == 2)
		{
			if(homebase.resourceCount[ingredient[p,0]] >= ingredientCountRequired[p,0] && homebase.resourceCount[ingredient[p,1]] >= ingredientCountRequired[p,1])
			{
				if(colonizePanelOpenBool &&  IntSelect.planetSelectInt == p)
				{
					colonizeButton.interactable = true;
				}
				colonizePlanetIconImage[p].color = uiManager.greenColor;
			}
			else
			{
				if(colonizePanelOpenBool && IntSelect.planetSelectInt == p)
				{
					colonizeButton.interactable = false;
				}
				colonizePlanetIconImage[p].color = uiManager.whiteWithLittleGray;
			}
		}
		else if(ingredientsRequired[p] == 3)
		{
			if(homebase.resourceCount[ingredient[p,0]] >= ingredientCountRequired[p,0] && homebase.resourceCount[ingredient[p,1]] >= ingredientCountRequired[p,1] && homebase.resourceCount[ingredient[p,2]] >= ingredientCountRequired[p,2])
			{
				if(colonizePanelOpenBool && IntSelect.planetSelectInt == p)
				{
					colonizeButton.interactable = true;
				}
				colonizePlanetIconImage[p].color = uiManager.greenColor;
			}
			else
			{
				if(colonizePanelOpenBool && IntSelect.planetSelectInt == p)
				{
					colonizeButton.interactable = false;	
				}
				colonizePlanetIconImage[p].color = uiManager.whiteWithLittleGray;
			}
		}
		else
		{
			if(homebase.resourceCount[ingredient[p,0]] >= ingredientCountRequired[p,0] && homebase.resourceCount[ingredient[p,1]] >= ingredientCountRequired[p,1] && homebase.resourceCount[ingredient[p,2]] >= ingredientCountRequired[p,2] && homebase.resourceCount[ingredient[p,3]] >= ingredientCountRequired[p,3])
			{
				if(colonizePanelOpenBool && IntSelect.planetSelectInt == p)
				{
					colonizeButton.interactable = true;
				}
				colonizePlanetIconImage[p].color = uiManager.greenColor;
			}
			else
			{
				if(colonizePanelOpenBool && IntSelect.planetSelectInt == p)
				{
					colonizeButton.interactable = false;
				}
				colonizePlanetIconImage[p].color = uiManager.whiteWithLittleGray;
			}
		}
	}

	/// <summary>
	/// Rebuilds the open count from the flags rather than trusting the stored number.
	/// </summary>
	public void CalculateColonyRequests()
	{
		colonizeAvailableRequests = 0;
		for(int i = 0; i < homebase.planetsUnlocked; i++)
		{
			if(requestReady[i] == true || rewardReady[i] == true)
			{
				colonizeAvailableRequests += 1;
			}
		}
	}

	/// <summary>
	/// Subtracts the selected planet's required amounts without checking stock itself; it depends
	/// on the button having been enabled only when all amounts were available.
	/// </summary>
	public void RemoveResources ()
	{
		homebase.resourceCount[ingredient[IntSelect.planetSelectInt,0]] -= ingredientCountRequired[IntSelect.planetSelectInt,0];
		homebase.resourceCount[ingredient[IntSelect.planetSelectInt,1]] -= ingredientCountRequired[IntSelect.planetSelectInt,1];
		if(ingredientsRequired[IntSelect.planetSelectInt] > 2)
		{
			homebase.resourceCount[ingredient[IntSelect.planetSelectInt,2]] -= ingredientCountRequired[IntSelect.planetSelectInt,2];
			if(ingredientsRequired[IntSelect.planetSelectInt] > 3)
			{
				homebase.resourceCount[ingredient[IntSelect.planetSelectInt,3]] -= ingredientCountRequired[IntSelect.planetSelectInt,3];
			}
		}
		//IF ANY RESOURCE VALUE IS ZERO OR BELOW, RESET IT TO ITS BASE VALUE, THEN ADD TO THE COLONIZATION TOTAL
		for(int i = 0; i < ingredientsRequired[IntSelect.planetSelectInt]; i++)
		{
			// A non-positive actual value is replaced by the base value in homebase before use.
			// For example, 378 units at an actual value of 40 add 15,120 to the galaxy's
			// colonization total.
			if(homebase.resourceActualValue[ingredient[IntSelect.planetSelectInt,i]] <= 0)
			{
				homebase.resourceActualValue[ingredient[IntSelect.planetSelectInt,i]] = homebase.resourceBaseValue[ingredient[IntSelect.planetSelectInt,i]];
			}
			homebase.colonizationValueTotalThisGalaxy += ingredientCountRequired[IntSelect.planetSelectInt,i] * homebase.resourceActualValue[ingredient[IntSelect.planetSelectInt,i]];
		}		
	}
	/// <summary>
	/// Cuts every pending request's amounts by 20%. The results are not rounded again, so they can
	/// be fractional.
	/// </summary>
	public void ColonizationEfficiencyUnlock()
	{
		for(int i = 0; i < homebase.planetsUnlocked; i++)
		{
			if(requestReady[i])
			{
				for(int j = 0; j < ingredientsRequired[i]; j++)
				{
					ingredientCountRequired[i,j] *= .8f;
				}	
			}
		}
	}
	/// <summary>
	/// Cuts pending request amounts by 10%, without rounding again.
	/// </summary>
	public void PrestigePriceDecreaseUnlockedCalc()
	{
		for(int i = 0; i < homebase.planetsUnlocked; i++)
		{
			if(requestReady[i])
			{
				for(int j = 0; j < ingredientsRequired[i]; j++)
				{
					ingredientCountRequired[i,j] *= .9f;
				}	
			}
		}
	}
	/// <summary>
	/// Cuts pending request amounts by 4%, without rounding again.
	/// </summary>
	public void PrestigePriceDecreaseUpgradedCalc()
	{
		for(int i = 0; i < homebase.planetsUnlocked; i++)
		{
			if(requestReady[i])
			{
				for(int j = 0; j < ingredientsRequired[i]; j++)
				{
					ingredientCountRequired[i,j] *= .96f;
				}	
			}
		}
	}
	/// <summary>
	/// With more than one open request, steps forward and wraps from bestPlanetUnlocked to 0 until
	/// reaching a planet with requestReady. For example, from planet 2 with best 4 and requests on
	/// 1 and 2, it visits 3, 4, 0 and stops at 1.
	/// </summary>
	public void ColonizeRightButton()
	{
        sounds.Sound0();
        bool ready = false;
		if(colonizeAvailableRequests > 1)
		{
	        while(ready == false)
	        {
	        	if(IntSelect.planetSelectInt == planets.bestPlanetUnlocked)
		        {
		            IntSelect.planetSelectInt = 0;
		        }
		        else
		        {
		            IntSelect.planetSelectInt+=1;
		        }
	        	if(requestReady[IntSelect.planetSelectInt] == true)
		        {
		            ready = true;
		        }
	        }
	        uiManager.ColonizePanelUpdate();
		}
    }
    /// <summary>
    /// Mirror of ColonizeRightButton: steps backward and wraps from 0 to bestPlanetUnlocked.
    /// </summary>
    public void ColonizeLeftButton()
    {
        sounds.Sound0();
        bool ready = false;
        if(colonizeAvailableRequests > 1)
		{
	        while(ready == false)
	        {
	        	if(IntSelect.planetSelectInt == 0)
		        {
		            IntSelect.planetSelectInt = planets.bestPlanetUnlocked;
		        }
		        else
		        {
		            IntSelect.planetSelectInt-=1;
		        }
	        	if(requestReady[IntSelect.planetSelectInt] == true)
		        {
		            ready = true;
		        }
	        }
	        uiManager.ColonizePanelUpdate();
    	}
    }

    /// <summary>
    /// The flag is set before opening, so the panel code can tell this route from a direct open.
    /// </summary>
    public void ColonizePanelOpenFromPlanetPanel()
    {
        colonizePanelOpenFromPlanetPanelBool = true;
        uiManager.ColonizePanelOpen();
    }
}
