/*
 * Holds the player's currencies and the per-resource arrays (counts, values, discovery, gathered
 * and sold statistics), which are indexed by resource id in three bands: ores 0-29, alloys 30-69
 * and items from 70 up. When the game resumes, ResourceBalanceCalc uses saveLoad's
 * secondsSinceClose, idleNumberOfPlanetShipments and idleReducerFraction to credit planet
 * shipments, run smelters and crafters through the missed cycles, and replay the rest of a planet
 * boost that was running at close. Resource prices come from CalculateResourceActualValue, which
 * takes its resource index from the shared tempInt field, so every caller sets tempInt first.
 * CalculateGalaxyTotalValue turns held resources and recorded spending into one galaxy value that
 * unlocks a task and dialogues. The remaining members open store, rating and consent panels, grant
 * bundle rewards, animate ships teleporting in, and run a once-a-second auto-sell loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Homebase : MonoBehaviour
{

	

	/// <summary>
	/// Public references to the other game components. Nothing in this class assigns them, and its
	/// methods read and write their state directly.
	/// </summary>
	public Planets planets;
	public UIManager uimanager;
	public SaveLoad saveLoad;
	public Smelting smelting;
	public Crafting crafting;
	public Projects projects;
	public Boosts boosts;
	public Market market;
	public Prestige prestige;
	public Dialogue dialogue;
	public Managers managers;
	public Tasks tasks;
	public Sounds sounds;
	public Challenge challenge;
	public Beacon beacon;



	/// <summary>
	/// Part of galaxyTotalValue. Start resets it to 199 if it is NaN.
	/// </summary>
	public float cash;
	public int darkMatter;
	public int prestigeCurrency;

	/// <summary>
	/// Only indices 0-19, 30-50 and 70-92 get names in HomebaseInitialization, and the other slots
	/// are left as they are. Start reads the first 120 entries of several of these arrays, so they
	/// must hold at least 120 elements.
	/// </summary>
	public string[] resourceName;
	/// <summary>
	/// Written by CalculateResourceActualValue as base value times the badge, market, project and
	/// prestige multipliers. CalculateGalaxyTotalValue and the auto-sell loop read it.
	/// </summary>
	public float[] resourceCount;
	public float[] resourceActualValue;
	public float[] resourceBaseValue;
	/// <summary>
	/// The max-unlocked scans take the highest true index in each band, so a gap below a discovered
	/// resource does not lower the max.
	/// </summary>
	public bool[] resourceDiscovered;

	public float[] resourcePerSecUp;
	public float[] resourcePerSecDown;
	public float[] resourcePerSecTotal;
	public float tempAmount;
	/// <summary>
	/// Indexed by smelter or crafter slot. The smelting and crafting passes of ResourceBalanceCalc
	/// both use these arrays, and each slot is reset to 0 after its product is credited.
	/// </summary>
	public float[] idleSmeltsCompletedMax;
	public float[] idleSmeltsCompletedActual;
	public float[] idleCraftsCompletedMax;
	public float[] idleSmeltSecondsRemainder;
	public float maxIdleTime;
	/// <summary>
	/// Holds the three ingredient resource ids of the recipe being processed in the offline passes.
	/// </summary>
	public int[] tempResourceInt;
	/// <summary>
	/// Upper bound (exclusive) for both planet loops in ResourceBalanceCalc.
	/// </summary>
	public int planetsUnlocked;
	/// <summary>
	/// Highest discovered index in each band. The alloy and item values have floors of 30 and 70
	/// even when nothing in the band is discovered. The Once variants are only ever raised within
	/// this class, so they act as high-water marks.
	/// </summary>
	public int maxOreUnlocked;
	public int maxAlloyUnlocked;
	public int maxItemUnlocked;
	public int maxOreUnlockedOnce;
	public int maxAlloyUnlockedOnce;
	public int maxItemUnlockedOnce;
	/// <summary>
	/// Reset only by CalculateMaxOre. The alloy and item scans add to it, so the three scans must
	/// run in the order CalculateMaxResources uses.
	/// </summary>
	public int totalResourcesUnlocked;
	public float galaxyTotalValue;
	public float allOresValue;
	public float allAlloysValue;
	public float allItemsValue;
	public float allResourcesValue;

	/// <summary>
	/// Recomputed from zero on each CalculateGalaxyTotalValue call. The two ThisGalaxy values below
	/// are not reset there and are only added to the total.
	/// </summary>
	public float cashSpentOnPlanetUpgradesTotal;
	public float cashSpentUnlockingPlanets;
	public float cashSpentUnlockingSmelters;
	public float cashSpentUnlockingCrafters;
	public float cashSpentUnlockingAlloyRecipes;
	public float cashSpentUnlockingCraftingRecipes;
	public float projectsUnlockedValueTotalThisGalaxy;
	public float colonizationValueTotalThisGalaxy;

	/// <summary>
	/// Offline gathering adds to the gathered arrays. Start replaces NaN entries in the gathered
	/// and sold-value arrays with 0.
	/// </summary>
	public float[] resourceGatheredTotal;
	public float[] resourceGatheredThisGalaxy;
	public float[] resourceSoldTotal;
	public float[] resourceSoldThisGalaxy;
	public float[] resourceSoldValueTotal;
	public float[] resourceSoldValueThisGalaxy;
	public float oresSoldValueTotal;
	public float alloysSoldValueTotal;
	public float itemsSoldValueTotal;
	public float oresSoldValueTotalThisGalaxy;
	public float alloysSoldValueTotalThisGalaxy;
	public float itemsSoldValueTotalThisGalaxy;


	/// <summary>
	/// ResourceInOutCalc fills the Temp arrays first and copies them here at the end, so these
	/// arrays change in one step.
	/// </summary>
	public float[] resourceInPerSec;
	public float[] resourceOutPerSec;
	public float[] resourceInMinusOutPerSec;
	public float[] resourceInPerSecTemp;
	public float[] resourceOutPerSecTemp;
	public float[] idleResourceToHome;
	public float[] idleResourceSpentForCrafting;
	public float[] idleResourceCrafted;
	public float[] idleResourceDelta;
    public bool[] idlePlanetMineLimitedBool;
    /// <summary>
    /// Set on every CalculateResourceActualValue call before they are used, so no value carries
    /// over between resources.
    /// </summary>
    private float resourceBonusFromProjects;
    private float resourceBonusFromPrestige;

	public GameObject ratePanel;
	public bool ratedGameBool;

	public GameObject gdprPanel;
	/// <summary>
	/// The accept button is interactable only while this checkbox flag is true.
	/// </summary>
	public bool gdprCheckboxBool;
	public bool gdprAcceptedBool;
	public GameObject gdprCheckObject;
	public Button gdprAcceptButton;
	
	

	public GameObject greyBGPanel;

	public int gemPurchaseCount1;
	public int gemPurchaseCount2;
	public int gemPurchaseCount3;
	public int gemPurchaseCount4;

	/// <summary>
	/// Set by the bundle unlock methods and read by PurchasesInitialization to decide which ship
	/// objects are visible.
	/// </summary>
	public bool starterBundleUnlockedBool;
	public bool epicBundleUnlockedBool;
	public bool exodusBundleUnlockedBool;
	public bool disableAdsUnlockedBool;
	/// <summary>
	/// Set to true by the matching unlock method once the bundle is granted.
	/// </summary>
	public bool daughtershipTeleportInReadyBool;
	public bool eldershipTeleportInReadyBool;
	public bool exodusTeleportInReadyBool;

	public GameObject disableAdsBoughtPanel;

	public GameObject starterPackSpecificPanel;
	public bool starterPackSpecificPanelOpenBool = false;
	public GameObject startPackAdvertisementObject;
	public bool starterPackFromAdBool = false;

	public GameObject epicPackSpecificPanel;
	public bool epicPackSpecificPanelOpenBool = false;
	public bool epicPackFromAdBool;

	public GameObject exodusPackSpecificPanel;
	public bool exodusPackSpecificPanelOpenBool = false;
	public bool exodusPackFromAdBool;

	public GameObject daughtershipObject;
	public GameObject eldershipObject;
	public GameObject motherShipObject;
	public GameObject exodusObject;

	public GameObject daughtershipLineObject;
	public GameObject eldershipLineObject;
	public GameObject mothershipLineObject;
	public GameObject exodusLineObject;

	public Transform eldershipEndLocation;
	public Transform daughtershipEndLocation;
	public Transform mothershipEndLocation;
	public Transform exodusEndLocation;

	public Transform eldershipStartLocation;
	public Transform daughtershipStartLocation;
	public Transform mothershipStartLocation;
	public Transform exodusStartLocation;

	public GameObject mothershipGlowObject;
	public GameObject daughtershipDetailPanel;
	public GameObject eldershipDetailPanel;
	public GameObject exodusDetailPanel;
	public bool daughtershipDetailPanelOpenBool = false;
	public bool eldershipDetailPanelOpenBool = false;
	public bool exodusDetailPanelOpenBool;

	/// <summary>
	/// While true, the unlock methods skip the dark matter or token grant and still set the
	/// unlocked flags, so a restored purchase does not pay out its currency a second time.
	/// </summary>
	public bool restorePurchaseBool;



	/// <summary>
	/// Toggled by ChangeFrameRate. True means the target frame rate is 30.
	/// </summary>
	public bool batterySaverBool;
	public GameObject batterySaverCheckObject;

	public GameObject topCenterTextObject;
	public Text topCenterText;
	public Image topCenterTextImage;
	public Image topCenterTextImageObject;

	/// <summary>
	/// One flag per resource id. The auto-sell loop sells a resource only while its flag is set and
	/// its count is above 0.
	/// </summary>
	public bool[] resourceAutoSellActive;
	public bool resourceAutoSellBoolTemp;
	/// <summary>
	/// Tells uimanager.SellResources which resource the auto-sell loop is selling.
	/// </summary>
	public int resourceAutoSellInt;
	public Button resourceSellButton;

	public GameObject resourceSliderObject;
	public GameObject autoSellActiveTextObject;
	public bool autoSellResourceCompletedOnceBool;
	/// <summary>
	/// Planet index by resource slot (0-2), filled in ResourceBalanceCalc. A slot that the shipping
	/// limit leaves out keeps the 0 written at the start of each planet's pass.
	/// </summary>
	public float[,] resourceRemovedFromPlanet = new float[60, 3];
	public float[,] resourceCountPerShipment = new float[60, 3];
	public System.DateTime[] galaxyFoundedDate = new System.DateTime[400];
	public float[,] idlePlanetResourceDelta = new float[60, 3];
	/// <summary>
	/// i is used as the planet index in the boost replay of ResourceBalanceCalc. The for loops
	/// elsewhere declare their own local i and j. tempInt is the index that
	/// CalculateResourceActualValue prices.
	/// </summary>
	public int i;
	public int j;
	public int tempInt;
	public int tempInt2;

	/// <summary>
	/// Unity calls this before the first frame. NaN spreads through every sum and product it
	/// enters, so cash, resource counts, gathered and sold totals, and planet stock are set back to
	/// safe values before any calculation uses them.
	/// </summary>
	void Start()
	{
		if (float.IsNaN(cash))
		{
			cash = 199;
			Debug.Log("Cash detected NaN, reset");
		}
		for (int i = 0; i < 120; i++)
		{
			if (float.IsNaN(resourceCount[i]))
			{
				resourceCount[i] = 0;
				Debug.Log("Resource detected NaN, reset");
			}
			if (float.IsNaN(resourceGatheredThisGalaxy[i]))
			{
				resourceGatheredThisGalaxy[i] = 0;
			}
			if (float.IsNaN(resourceGatheredTotal[i]))
			{
				resourceGatheredTotal[i] = 0;
			}
			if (float.IsNaN(resourceSoldValueThisGalaxy[i]))
			{
				resourceSoldValueThisGalaxy[i] = 0;
			}
			if (float.IsNaN(resourceSoldValueTotal[i]))
			{
				resourceSoldValueTotal[i] = 0;
			}
		}
		// Covers each planet up to bestPlanetUnlocked inclusive, and only the resource slots each
		// planet actually has.
		for (int i = 0; i <= planets.bestPlanetUnlocked; i++)
		{
			for (int j = 0; j < planets.planetResourcesAvailable[i]; j++)
			{
				if (float.IsNaN(planets.planetResourceCount[i, j]))
				{
					planets.planetResourceCount[i, j] = 0;
					Debug.Log("Planet resource detected NaN, reset");
				}
			}
		}
		// Bottom bar buttons 2 and 3 become interactable once bestPlanetUnlockedEver reaches 4.
		if (planets.bestPlanetUnlockedEver >= 4)
		{
			uimanager.bottomBarButton[2].interactable = true;
			uimanager.bottomBarButton[3].interactable = true;
		}
	}

	/// <summary>
	/// Runs CalculateMaxResources first so the band maxima match the discovery flags. It then
	/// writes fixed names and base values and rounds the held counts. The gaps in the indices
	/// (20-29, 51-69, 93 and up) are left as they were.
	/// </summary>
	public void HomebaseInitialization()
	{
		CalculateMaxResources();
		//Ore Names
		resourceName[0] = "Copper";
		resourceName[1] = "Iron";
		resourceName[2] = "Lead";
		resourceName[3] = "Silica";
		resourceName[4] = "Aluminum";
		resourceName[5] = "Silver";
		resourceName[6] = "Gold";
		resourceName[7] = "Diamond";
		resourceName[8] = "Platinum";
		resourceName[9] = "Titanium";
		resourceName[10] = "Iridium";
		resourceName[11] = "Paladium";
		resourceName[12] = "Osmium";
		resourceName[13] = "Rhodium";
		resourceName[14] = "Inerton";
		resourceName[15] = "Quadium";
		resourceName[16] = "Scrith";
		resourceName[17] = "Uru";
		resourceName[18] = "Vibranium";
		resourceName[19] = "Aether";

		//Alloy Names
		resourceName[30] = "Copper Bar";
		resourceName[31] = "Iron Bar";
		resourceName[32] = "Lead Bar";
		resourceName[33] = "Silicon Bar";
		resourceName[34] = "Aluminum Bar";
		resourceName[35] = "Silver Bar";
		resourceName[36] = "Gold Bar";
		resourceName[37] = "Bronze Bar";
		resourceName[38] = "Steel Bar";
		resourceName[39] = "Platinum Bar";
		resourceName[40] = "Titanium Bar";
		resourceName[41] = "Iridium Bar";
		resourceName[42] = "Paladium Bar";
		resourceName[43] = "Osmium Bar";
		resourceName[44] = "Rhodium Bar";
		resourceName[45] = "Inerton Bar";
		resourceName[46] = "Quadium Bar";
		resourceName[47] = "Scrith Bar";
		resourceName[48] = "Uru Bar";
		resourceName[49] = "Vibranium Bar";
		resourceName[50] = "Aether Bar";


		//Item Names
		resourceName[70] = "Copper Wire";   //Earth
		resourceName[71] = "Iron Nail";     //Earth
		resourceName[72] = "Battery";   //Earth
		resourceName[73] = "Hammer";    //Earth
		resourceName[74] = "Glass";     //Earth
		resourceName[75] = "Circuit";   //Earth
		resourceName[76] = "Lense";     //Earth
		resourceName[77] = "Laser";     //Earth
		resourceName[78] = "Basic Computer";    //Earth
		resourceName[79] = "Solar Panel";   //Earth
		resourceName[80] = "Laser Torch";   //Earth
		resourceName[81] = "Advanced Battery";  //Earth
		resourceName[82] = "Thermal Scanner";   //Earth
		resourceName[83] = "Advanced Computer";     //Earth
		resourceName[84] = "Navigation Module";     //Earth
		resourceName[85] = "Plasma Torch";    //Earth
		resourceName[86] = "Radio Tower";   //Earth
		resourceName[87] = "Telescope"; //Earth
		resourceName[88] = "Satellite Dish";    //Earth
		resourceName[89] = "Motor"; //Earth
		resourceName[90] = "Accumulator";   //Earth
		resourceName[91] = "Nuclear Capsule";   //Earth
		resourceName[92] = "Wind Turbine";  //Earth

		//Ore Base Values
		resourceBaseValue[0] = 1; //Copper
		resourceBaseValue[1] = 2;   //Iron
		resourceBaseValue[2] = 4;   //Lead
		resourceBaseValue[3] = 8;   //Silica
		resourceBaseValue[4] = 17;  //Aluminum
		resourceBaseValue[5] = 36;  //Silver
		resourceBaseValue[6] = 75;  //Gold
		resourceBaseValue[7] = 160; //Diamond
		resourceBaseValue[8] = 340; //Platinum
		resourceBaseValue[9] = 730; //Titanium
		resourceBaseValue[10] = 1600;   //Iridium
		resourceBaseValue[11] = 3500;   //Paladium
		resourceBaseValue[12] = 7800;   //Osmium
		resourceBaseValue[13] = 17500;  //Rhodium
		resourceBaseValue[14] = 40000;  //Inerton
		resourceBaseValue[15] = 92000;  //Quadium
		resourceBaseValue[16] = 215000; //Scrith
		resourceBaseValue[17] = 510000; //Uru
		resourceBaseValue[18] = 1250000;    //Vibranium
		resourceBaseValue[19] = 3200000;    //Aether

		//Alloy Base Values
		resourceBaseValue[30] = 1450;    //Copper Bar
		resourceBaseValue[31] = 3000;  //Iron Bar
		resourceBaseValue[32] = 6100;  //Lead Bar
		resourceBaseValue[33] = 12500;    //Silica Bar
		resourceBaseValue[34] = 27600;    //Aluminum Bar
		resourceBaseValue[35] = 60000;    //Silver Bar
		resourceBaseValue[36] = 120000;    //Gold Bar
		resourceBaseValue[37] = 234000;    //Bronze Bar
		resourceBaseValue[38] = 340000;    //Steel Bar
		resourceBaseValue[39] = 780000;    //Plat Bar
		resourceBaseValue[40] = 1625000;    //Titanium Bar
		resourceBaseValue[41] = 3105000;    //Iridium Bar
		resourceBaseValue[42] = 7000000;    //Paladium Bar
		resourceBaseValue[43] = 14500000;    //Osmium Bar
		resourceBaseValue[44] = 31000000;    //Rhodium Bar
		resourceBaseValue[45] = 68000000;    //Inerton Bar
		resourceBaseValue[46] = 152000000;    //Quadium Bar
		resourceBaseValue[47] = 352000000;    //Scrith Bar
		resourceBaseValue[48] = 832000000;    //Uru Bar
		resourceBaseValue[49] = 2048000000;    //Vibranium Bar
		resourceBaseValue[50] = 5120000000;    //Aether Bar

		//Item Base Values
		resourceBaseValue[70] = 10000; //Copper Wire   //Earth
		resourceBaseValue[71] = 20000;  //Iron Nail     //Earth
		resourceBaseValue[72] = 70000;  //Battery   //Earth
		resourceBaseValue[73] = 135000; //Hammer    //Earth
		resourceBaseValue[74] = 215000; //Glass     //Earth
		resourceBaseValue[75] = 620000; //Circuit   //Earth
		resourceBaseValue[76] = 1050000;    //Lense     //Earth
		resourceBaseValue[77] = 3000000;    //Laser     //Earth
		resourceBaseValue[78] = 7450000;    //Basic Computer    //Earth
		resourceBaseValue[79] = 12500000;   //Solar Panel   //Earth
		resourceBaseValue[80] = 30000000;   //Laser Torch   //Earth
		resourceBaseValue[81] = 35000000;  //Advanced Battery  //Earth
		resourceBaseValue[82] = 71500000;  //Thermal Scanner   //Earth
		resourceBaseValue[83] = 180000000;  //Advanced Computer //Earth
		resourceBaseValue[84] = 960000000;  //Navigation Module //Earth
		resourceBaseValue[85] = 1080000000;  //Plasma Torch    //Earth
		resourceBaseValue[86] = 1450000000;  //Radio Tower   //Earth
		resourceBaseValue[87] = 2500000000;  //Telescope   //Earth
		resourceBaseValue[88] = 3400000000;  //Satellite Dish    //Earth
		resourceBaseValue[89] = 7000000000;  //Motor    //Earth
		resourceBaseValue[90] = 10000000000;  //Accumulator   //Earth
		resourceBaseValue[91] = 23000000000;  //Nuclear Capsule   //Earth
		resourceBaseValue[92] = 66500000000;  //Wind Turbine  //Earth

		// Removes fractional counts before play continues.
		RoundAllResourceCounts();

	}

	/// <summary>
	/// Mathf.Round sends a value halfway between two integers to the even one, so 2.5 becomes 2 and
	/// 3.5 becomes 4.
	/// </summary>
	public void RoundAllResourceCounts()
	{
		for (int i = 0; i < resourceCount.Length; i++)
		{
			resourceCount[i] = Mathf.Round(resourceCount[i]);
		}
	}

	/// <summary>
	/// Applies the time away to game state. It has five steps: credit planet shipments, leave the
	/// unshipped remainder on each planet, run smelters, run crafters, and replay any planet boost
	/// that was cut off at close. The steps run in that order, so smelters consume ore that has
	/// just been shipped and crafters consume alloys that have just been smelted. Negative counts
	/// are clamped at the end.
	/// </summary>
	public void ResourceBalanceCalc()
	{
		for (int i = 0; i < planetsUnlocked; i++)
        {
            // Only planets whose current trip would have finished during the time away ship
            // anything in this pass.
            if (planets.planetUnlocked[i] && saveLoad.secondsSinceClose >= (float)planets.timespanToCompleteTripCurrent[i].TotalSeconds) //Calculates resources removed from planet if shipping speed not limited
            {
				// Cleared so that a slot the shipping limit leaves out adds 0 below instead of an
				// earlier value.
				resourceRemovedFromPlanet[i, 0] = 0;
				resourceRemovedFromPlanet[i, 1] = 0;
				resourceRemovedFromPlanet[i, 2] = 0;
				// Resources fill a shipment in priority order. When the priority-1 mining rate
				// fits within planetShippingValuePerSec, a full shipment of it is trip seconds
				// times rate.
				if (planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
				{
					resourceCountPerShipment[i, planets.planetResourcePriority1[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]];
					resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] = resourceCountPerShipment[i, planets.planetResourcePriority1[i]] * saveLoad.idleNumberOfPlanetShipments[i];
					if (planets.planetResourcesAvailable[i] > 1)
					{
						// Priority 2 is capped by whatever capacity priority 1 leaves. rate2 × (1
						// - (rate1 + rate2 - cap) / rate2) equals cap - rate1. Example: rate1 4,
						// rate2 5, cap 6, trip 30 s gives 30 × 5 × (1 - 3/5) = 60 per shipment,
						// which is 30 × 2.
						if (planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
						{
							resourceCountPerShipment[i, planets.planetResourcePriority2[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]];
							resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] = resourceCountPerShipment[i, planets.planetResourcePriority2[i]] * saveLoad.idleNumberOfPlanetShipments[i];
							if (planets.planetResourcesAvailable[i] > 2)
							{
								if (planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
								{
									resourceCountPerShipment[i, planets.planetResourcePriority3[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]];
									resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] = resourceCountPerShipment[i, planets.planetResourcePriority3[i]] * saveLoad.idleNumberOfPlanetShipments[i];
								}
								else
                                {
                                    // The same cap applied to the third slot. Per shipment this
                                    // gives trip seconds × (cap - rate1 - rate2), which is never
                                    // negative here because rate1 + rate2 fit within cap.
                                    resourceCountPerShipment[i, planets.planetResourcePriority3[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / (planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]])));
                                    resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] = resourceCountPerShipment[i, planets.planetResourcePriority3[i]] * saveLoad.idleNumberOfPlanetShipments[i];
                                }
							}
						}
						else
						{
							resourceCountPerShipment[i, planets.planetResourcePriority2[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / (planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]])));
							resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] = resourceCountPerShipment[i, planets.planetResourcePriority2[i]] * saveLoad.idleNumberOfPlanetShipments[i];
						}
					}
				}
				else
				{

                    // Priority 1 alone exceeds the cap, so rate × (1 - (rate - cap) / rate)
                    // reduces to cap. Example: rate 10, cap 6, trip 30 s gives 30 × 10 × 0.4 =
                    // 120, which is 30 × 6... that is 180 before rounding? No: 10 - 6 = 4, 4/10 =
                    // 0.4, 1 - 0.4 = 0.6, and 30 × 10 × 0.6 = 180 = 30 × 6. Priorities 2 and 3
                    // stay at 0.
                    resourceCountPerShipment[i, planets.planetResourcePriority1[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / (planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]])));
					resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] = resourceCountPerShipment[i, planets.planetResourcePriority1[i]] * saveLoad.idleNumberOfPlanetShipments[i];
				}

				// planetResource maps a planet slot to a global resource id. The shipped amount is
				// scaled by idleReducerFraction and rounded, and the same amount is added to the
				// count and to both gathered statistics.
				resourceCount[planets.planetResource[i, planets.planetResourcePriority1[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] * saveLoad.idleReducerFraction);
				resourceGatheredThisGalaxy[planets.planetResource[i, planets.planetResourcePriority1[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] * saveLoad.idleReducerFraction);
				resourceGatheredTotal[planets.planetResource[i, planets.planetResourcePriority1[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] * saveLoad.idleReducerFraction);
				if (planets.planetResourcesAvailable[i] > 1)
				{
					resourceCount[planets.planetResource[i, planets.planetResourcePriority2[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] * saveLoad.idleReducerFraction);
					resourceGatheredThisGalaxy[planets.planetResource[i, planets.planetResourcePriority2[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] * saveLoad.idleReducerFraction);
					resourceGatheredTotal[planets.planetResource[i, planets.planetResourcePriority2[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] * saveLoad.idleReducerFraction);
					if (planets.planetResourcesAvailable[i] > 2)
					{
						resourceCount[planets.planetResource[i, planets.planetResourcePriority3[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] * saveLoad.idleReducerFraction);
						resourceGatheredThisGalaxy[planets.planetResource[i, planets.planetResourcePriority3[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] * saveLoad.idleReducerFraction);
						resourceGatheredTotal[planets.planetResource[i, planets.planetResourcePriority3[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] * saveLoad.idleReducerFraction);
					}
				}
			}
		}
		// Second pass, for what stays on the planet. The mined amount minus the shipped amount is
		// scaled, rounded and added to the planet's stock, and the stock is clamped at 0.
		for (int i = 0; i < planetsUnlocked; i++)
        {
			if (planets.planetUnlocked[i])
            {
				if (saveLoad.secondsSinceClose >= (float)planets.timespanToCompleteTripCurrent[i].TotalSeconds)
				{
					// Example: rate 2/s, 1000 s away, 1500 shipped, fraction 1 gives (2000 - 1500)
					// × 1 = 500 added to the planet's stock.
					idlePlanetResourceDelta[i, planets.planetResourcePriority1[i]] = Mathf.Round((planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] * saveLoad.secondsSinceClose - resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]]) * saveLoad.idleReducerFraction);
					planets.planetResourceCount[i, planets.planetResourcePriority1[i]] += idlePlanetResourceDelta[i, planets.planetResourcePriority1[i]];
					if (planets.planetResourceCount[i, planets.planetResourcePriority1[i]] <= 0)
                    {
						planets.planetResourceCount[i, planets.planetResourcePriority1[i]] = 0;
                    }
					if (planets.planetResourcesAvailable[i] > 1)
					{
						idlePlanetResourceDelta[i, planets.planetResourcePriority2[i]] = Mathf.Round((planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] * saveLoad.secondsSinceClose - resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]]) * saveLoad.idleReducerFraction);
						planets.planetResourceCount[i, planets.planetResourcePriority2[i]] += idlePlanetResourceDelta[i, planets.planetResourcePriority2[i]];
						if (planets.planetResourceCount[i, planets.planetResourcePriority2[i]] <= 0)
						{
							planets.planetResourceCount[i, planets.planetResourcePriority2[i]] = 0;
						}
						if (planets.planetResourcesAvailable[i] > 2)
						{
							idlePlanetResourceDelta[i, planets.planetResourcePriority3[i]] = Mathf.Round((planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] * saveLoad.secondsSinceClose - resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]]) * saveLoad.idleReducerFraction);
							planets.planetResourceCount[i, planets.planetResourcePriority3[i]] += idlePlanetResourceDelta[i, planets.planetResourcePriority3[i]];
							if (planets.planetResourceCount[i, planets.planetResourcePriority3[i]] <= 0)
							{
								planets.planetResourceCount[i, planets.planetResourcePriority3[i]] = 0;
							}
						}
					}
				}
				else
				{
					// The trip never finished, so everything mined while away, rate × seconds
					// rounded, stays on the planet. This branch goes by slot index 0-2 rather than
					// by priority.
					planets.planetResourceCount[i, 0] += Mathf.Round(planets.planetResourcePerSec[i, 0] * saveLoad.secondsSinceClose);
					if (planets.planetResourcesAvailable[i] > 1)
					{
						planets.planetResourceCount[i, 1] += Mathf.Round(planets.planetResourcePerSec[i, 1] * saveLoad.secondsSinceClose);
						if (planets.planetResourcesAvailable[i] > 2)
						{
							planets.planetResourceCount[i, 2] += Mathf.Round(planets.planetResourcePerSec[i, 2] * saveLoad.secondsSinceClose);
						}
					}
				}
            }
        }

		

		// Smelters run offline only when project 0 is unlocked. SmelterSpeedBonusTotalCalc is
		// called before the loop, which reads smelting's smeltSpeedBonusTotal and
		// secondsRequiredAfterBonus.
		if (projects.projectUnlockedBool[0])
		{
			smelting.SmelterSpeedBonusTotalCalc();
			for (int i = 0; i < smelting.smeltersUnlocked; i++)
			{
				// Only slots with a recipe whose running smelt ended during the time away take
				// part.
				if (smelting.recipeSelectedBool[i] && saveLoad.secondsSinceClose >= (float)smelting.timespanLeft[i].TotalSeconds)
				{
					tempResourceInt[0] = smelting.ingredient[smelting.recipeNumber[i], 0];
					tempResourceInt[1] = smelting.ingredient[smelting.recipeNumber[i], 1];
					tempResourceInt[2] = smelting.ingredient[smelting.recipeNumber[i], 2];
					// Whole cycles that fit into the time away. Example: 250 s away and a 60 s
					// cycle give 4.
					idleSmeltsCompletedMax[i] = Mathf.Floor(saveLoad.secondsSinceClose / smelting.secondsRequiredAfterBonus[smelting.recipeNumber[i]]);
					float tempBlastMultiplier;
					// With overdrive on, slot 0 uses 1.5 times each ingredient per cycle. The
					// product credited per cycle does not change.
					if (smelting.overdriveBool && i == 0)
					{
						tempBlastMultiplier = 1.5f;
					}
					else
					{
						tempBlastMultiplier = 1;
					}
					// Each cycle consumes its ingredients only if all of them are on hand. Counts
					// only fall inside this loop, so once one cycle can't be paid, no later cycle
					// can, and the last j stored is the number of cycles completed.
					for (int j = 1; j <= idleSmeltsCompletedMax[i]; j++)
					{
						if (smelting.ingredientsRequired[smelting.recipeNumber[i]] == 1)
						{
							if (resourceCount[tempResourceInt[0]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0] * tempBlastMultiplier)
							{
								resourceCount[tempResourceInt[0]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0] * tempBlastMultiplier;
								idleSmeltsCompletedActual[i] = j;
							}
						}
						else if (smelting.ingredientsRequired[smelting.recipeNumber[i]] == 2)
						{
							if (resourceCount[tempResourceInt[0]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0] * tempBlastMultiplier && resourceCount[tempResourceInt[1]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1] * tempBlastMultiplier)
							{
								resourceCount[tempResourceInt[0]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0] * tempBlastMultiplier;
								resourceCount[tempResourceInt[1]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1] * tempBlastMultiplier;
								idleSmeltsCompletedActual[i] = j;
							}
						}
						else if (smelting.ingredientsRequired[smelting.recipeNumber[i]] == 3)
						{
							if (resourceCount[tempResourceInt[0]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0] * tempBlastMultiplier && resourceCount[tempResourceInt[1]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1] * tempBlastMultiplier && resourceCount[tempResourceInt[2]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 2] * tempBlastMultiplier)
							{
								resourceCount[tempResourceInt[0]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0] * tempBlastMultiplier;
								resourceCount[tempResourceInt[1]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1] * tempBlastMultiplier;
								resourceCount[tempResourceInt[2]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 2] * tempBlastMultiplier;
								idleSmeltsCompletedActual[i] = j;
							}
						}
					}
					// A smelter that was running at close adds one more product for the smelt it
					// already had under way.
					if (smelting.smelterOn[i])
					{
						idleSmeltsCompletedActual[i] += 1;
					}
					resourceCount[smelting.product[smelting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];
					resourceGatheredTotal[smelting.product[smelting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];
					resourceGatheredThisGalaxy[smelting.product[smelting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];
					// Cleared because the crafting pass reuses the same slot array.
					idleSmeltsCompletedActual[i] = 0;
					// If another cycle's ingredients remain, a new smelt is placed partway through
					// its cycle and paid for now. Otherwise the slot is switched off.
					if (resourceCount[tempResourceInt[0]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0] * tempBlastMultiplier && resourceCount[tempResourceInt[1]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1] * tempBlastMultiplier && resourceCount[tempResourceInt[2]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 2] * tempBlastMultiplier)
					{
						// The idle time after the smelt running at close is folded into one cycle,
						// and what is left of that cycle is the time left on the next smelt.
						// Example: cycle 60 s, 250 s away, 20 s left at close gives 60 - 230 % 60 =
						// 10, so the smelt started 50 s ago and ends in 10 s.
						idleSmeltSecondsRemainder[i] = ((smelting.secondsRequired[smelting.recipeNumber[i]]) / (smelting.smeltSpeedBonusTotal)) - (saveLoad.secondsSinceClose - (float)smelting.timespanLeft[i].TotalSeconds) % ((smelting.secondsRequired[smelting.recipeNumber[i]]) / (smelting.smeltSpeedBonusTotal));
						// The start date is set back by the part of the cycle already done, and
						// the end date is set forward by the remainder, so the progress shown
						// matches the time away.
						smelting.smelterStartDate[i] = System.DateTime.Now.AddSeconds((((smelting.secondsRequired[smelting.recipeNumber[i]]) / smelting.smeltSpeedBonusTotal) - idleSmeltSecondsRemainder[i]) * (-1));
						smelting.smelterEndDate[i] = System.DateTime.Now.AddSeconds(idleSmeltSecondsRemainder[i]);
						smelting.timespanLeft[i] = smelting.smelterEndDate[i] - System.DateTime.Now;
						resourceCount[tempResourceInt[0]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0] * tempBlastMultiplier;
						resourceCount[tempResourceInt[1]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1] * tempBlastMultiplier;
						resourceCount[tempResourceInt[2]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 2] * tempBlastMultiplier;
						smelting.smelterOn[i] = true;
					}
					else
					{
						smelting.smelterOn[i] = false;
					}
				}
			}
			// Called once, after every slot is settled.
			smelting.StartSmeltFunctionTimer();
		}

		// Crafters follow the smelter steps, gated by project 2 and without the overdrive
		// multiplier. They share tempResourceInt and the idle slot arrays with the smelter pass.
		if (projects.projectUnlockedBool[2])
		{
			crafting.SmelterSpeedBonusTotalCalc();
			for (int i = 0; i < crafting.smeltersUnlocked; i++)
			{
				if (crafting.recipeSelectedBool[i] && saveLoad.secondsSinceClose >= (float)crafting.timespanLeft[i].TotalSeconds)
				{
					tempResourceInt[0] = crafting.ingredient[crafting.recipeNumber[i], 0];
					tempResourceInt[1] = crafting.ingredient[crafting.recipeNumber[i], 1];
					tempResourceInt[2] = crafting.ingredient[crafting.recipeNumber[i], 2];
					idleSmeltsCompletedMax[i] = Mathf.Floor(saveLoad.secondsSinceClose / crafting.secondsRequiredAfterBonus[crafting.recipeNumber[i]]);
					for (int j = 1; j <= idleSmeltsCompletedMax[i]; j++)
					{
						if (crafting.ingredientsRequired[crafting.recipeNumber[i]] == 1)
						{
							if (resourceCount[tempResourceInt[0]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0])
							{
								resourceCount[tempResourceInt[0]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0];
								idleSmeltsCompletedActual[i] = j;
							}
						}
						else if (crafting.ingredientsRequired[crafting.recipeNumber[i]] == 2)
						{
							if (resourceCount[tempResourceInt[0]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0] && resourceCount[tempResourceInt[1]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1])
							{
								resourceCount[tempResourceInt[0]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0];
								resourceCount[tempResourceInt[1]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1];
								idleSmeltsCompletedActual[i] = j;
							}
						}
						else if (crafting.ingredientsRequired[crafting.recipeNumber[i]] == 3)
						{
							if (resourceCount[tempResourceInt[0]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0] && resourceCount[tempResourceInt[1]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1] && resourceCount[tempResourceInt[2]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 2])
							{
								resourceCount[tempResourceInt[0]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0];
								resourceCount[tempResourceInt[1]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1];
								resourceCount[tempResourceInt[2]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 2];
								idleSmeltsCompletedActual[i] = j;
							}
						}
					}
					if (crafting.smelterOn[i])
					{
						idleSmeltsCompletedActual[i] += 1;
					}
					resourceCount[crafting.product[crafting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];
					resourceGatheredTotal[crafting.product[crafting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];
					resourceGatheredThisGalaxy[crafting.product[crafting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];
					idleSmeltsCompletedActual[i] = 0;
					if (resourceCount[tempResourceInt[0]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0] && resourceCount[tempResourceInt[1]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1] && resourceCount[tempResourceInt[2]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 2])
					{
						// Same fold as the smelter remainder. The time past the running craft's
						// end is taken modulo one cycle, and the rest of that cycle is the time
						// left on the next craft.
						idleSmeltSecondsRemainder[i] = ((crafting.secondsRequired[crafting.recipeNumber[i]]) / (crafting.smeltSpeedBonusTotal)) - (saveLoad.secondsSinceClose - (float)crafting.timespanLeft[i].TotalSeconds) % ((crafting.secondsRequired[crafting.recipeNumber[i]]) / (crafting.smeltSpeedBonusTotal));
						Debug.Log("Idle smelt sec remainder = " + idleSmeltSecondsRemainder[i]);
						crafting.smelterStartDate[i] = System.DateTime.Now.AddSeconds((((crafting.secondsRequired[crafting.recipeNumber[i]]) / crafting.smeltSpeedBonusTotal) - idleSmeltSecondsRemainder[i]) * (-1));
						Debug.Log("Idle smelt start date = " + smelting.smelterStartDate[i]);
						crafting.smelterEndDate[i] = System.DateTime.Now.AddSeconds(idleSmeltSecondsRemainder[i]);
						Debug.Log("Idle smelt end date = " + smelting.smelterEndDate[i]);
						crafting.timespanLeft[i] = crafting.smelterEndDate[i] - System.DateTime.Now;
						resourceCount[tempResourceInt[0]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0];
						resourceCount[tempResourceInt[1]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1];
						resourceCount[tempResourceInt[2]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 2];
						crafting.smelterOn[i] = true;
					}
					else
					{
						crafting.smelterOn[i] = false;
					}
				}
			}
			crafting.StartSmeltFunctionTimer();
		}

		// PlanetBoostPartialCalcCheck sets planetBoostPartialCalcRequired. The block below credits
		// the boosted shipments of the boost time that was still left when the game closed.
		boosts.PlanetBoostPartialCalcCheck();
		if (boosts.planetBoostPartialCalcRequired)
		{
			boosts.planetBoostSecUsed = saveLoad.oldDate - boosts.planetBoostStartDate;
			// Remaining seconds are the full boost length minus the time between the boost start
			// and saveLoad.oldDate.
			boosts.planetBoostSecRemainingBeforeClosed = Boosts.planetBoostSeconds - (float)boosts.planetBoostSecUsed.TotalSeconds;
			// Boost multipliers are set to 8, 4 and 4 only while the boosted planet is
			// recalculated, and they are put back to 1 further down.
			boosts.boostMiningSpeedBonus[boosts.planetBoostedInt] = 8;
			boosts.boostShipSpeedBonus[boosts.planetBoostedInt] = 4;
			boosts.boostCargoBonus[boosts.planetBoostedInt] = 4;




			// Example: 300 s of boost left and a 40 s trip give 7.5 shipments, which Mathf.Round
			// takes to 8, the even neighbour.
			saveLoad.idleNumberOfPlanetShipments[boosts.planetBoostedInt] = Mathf.Round(boosts.planetBoostSecRemainingBeforeClosed / planets.secondsToCompleteTripTotal[boosts.planetBoostedInt]);
			// Points IntSelect.planetSelectInt at the boosted planet before the single-planet
			// recalculations, so those calls work on boosted rates.
			IntSelect.planetSelectInt = boosts.planetBoostedInt;
			planets.SinglePlanetCalc();
			planets.SinglePlanetValuePerSec();






			// The shipping split of the first pass is repeated here for this one planet, using the
			// class field i.
			i = boosts.planetBoostedInt;
			// Set to 1 so boosted shipments are credited in full. This value stays in saveLoad
			// after the method returns.
			saveLoad.idleReducerFraction = 1;
			resourceRemovedFromPlanet[i, 0] = 0;
			resourceRemovedFromPlanet[i, 1] = 0;
			resourceRemovedFromPlanet[i, 2] = 0;
			if (planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
			{
				resourceCountPerShipment[i, planets.planetResourcePriority1[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]];
				resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] = resourceCountPerShipment[i, planets.planetResourcePriority1[i]] * saveLoad.idleNumberOfPlanetShipments[i];
				if (planets.planetResourcesAvailable[i] > 1)
				{
					if (planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
					{
						resourceCountPerShipment[i, planets.planetResourcePriority2[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]];
						resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] = resourceCountPerShipment[i, planets.planetResourcePriority2[i]] * saveLoad.idleNumberOfPlanetShipments[i];
						if (planets.planetResourcesAvailable[i] > 2)
						{
							if (planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
							{
								resourceCountPerShipment[i, planets.planetResourcePriority3[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]];
								resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] = resourceCountPerShipment[i, planets.planetResourcePriority3[i]] * saveLoad.idleNumberOfPlanetShipments[i];
							}
							else
							{
								resourceCountPerShipment[i, planets.planetResourcePriority3[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / (planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]])));
								resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] = resourceCountPerShipment[i, planets.planetResourcePriority3[i]] * saveLoad.idleNumberOfPlanetShipments[i];
							}
						}
					}
					else
					{
						resourceCountPerShipment[i, planets.planetResourcePriority2[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / (planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]])));

						resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] = resourceCountPerShipment[i, planets.planetResourcePriority2[i]] * saveLoad.idleNumberOfPlanetShipments[i];
					}
				}
			}
			else
			{
				resourceCountPerShipment[i, planets.planetResourcePriority1[i]] = planets.secondsToCompleteTripTotal[i] * planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / (planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]])));
				resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] = resourceCountPerShipment[i, planets.planetResourcePriority1[i]] * saveLoad.idleNumberOfPlanetShipments[i];
			}

			// Only resourceCount receives the boosted shipments. The gathered statistics are not
			// touched here.
			resourceCount[planets.planetResource[i, planets.planetResourcePriority1[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] * saveLoad.idleReducerFraction);
			if (planets.planetResourcesAvailable[i] > 1)
			{
				resourceCount[planets.planetResource[i, planets.planetResourcePriority2[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] * saveLoad.idleReducerFraction);
				if (planets.planetResourcesAvailable[i] > 2)
				{
					resourceCount[planets.planetResource[i, planets.planetResourcePriority3[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] * saveLoad.idleReducerFraction);
				}
			}

			// Multipliers go back to 1 before StartPlanetBoostFunction, so later planet
			// calculations are unboosted until the boost logic applies them again.
			boosts.boostMiningSpeedBonus[boosts.planetBoostedInt] = 1;
			boosts.boostShipSpeedBonus[boosts.planetBoostedInt] = 1;
			boosts.boostCargoBonus[boosts.planetBoostedInt] = 1;
			boosts.StartPlanetBoostFunction();
			
		}
		// Clamps negative counts to 0 for ids below maxItemUnlocked, which is an index of at least
		// 70, so all ores, all alloys and the items below that index are covered.
		for (int i = 0; i < maxItemUnlocked; i++)
		{
			if (resourceCount[i] < 0)
			{
				resourceCount[i] = 0;
			}
		}
	}


	//Gross Value of All Galaxies
	public void CalculateGalaxyTotalValue()            //Actual total galaxy value accurately
	{
		// Recomputes the galaxy value from zero. The parts are held resources at current actual
		// values, recorded spending on planets, upgrades, smelters, crafters and recipes, the
		// project and colonization totals, and cash. Call CalculateResourceActualValueAllActive
		// first so the prices used are current.
		allResourcesValue = 0;
		allOresValue = 0;
		allAlloysValue = 0;
		allItemsValue = 0;
		cashSpentOnPlanetUpgradesTotal = 0;
		cashSpentUnlockingPlanets = 0;
		cashSpentUnlockingSmelters = 0;
		cashSpentUnlockingCrafters = 0;
		cashSpentUnlockingAlloyRecipes = 0;
		cashSpentUnlockingCraftingRecipes = 0;
		// Ores are summed over the whole band 0-29. Alloys and items are summed only up to their
		// max unlocked index, inclusive.
		for (int i = 0; i < 30; i++)
		{
			allOresValue += resourceActualValue[i] * resourceCount[i];

		}
		for (int i = 30; i <= maxAlloyUnlocked; i++)
		{
			allAlloysValue += resourceActualValue[i] * resourceCount[i];

		}
		for (int i = 70; i <= maxItemUnlocked; i++)
		{
			allItemsValue += resourceActualValue[i] * resourceCount[i];

		}
		allResourcesValue = allOresValue + allAlloysValue + allItemsValue;

		// Upgrade spending is counted for every planet, and unlock prices only for planets
		// currently unlocked.
		for (int i = 0; i < planets.planetUnlocked.Length; i++)
		{
			cashSpentOnPlanetUpgradesTotal += planets.cashSpentOnPlanetUpgrades[i];
			if (planets.planetUnlocked[i])
			{
				cashSpentUnlockingPlanets += planets.planetUnlockPrice[i];
			}
		}

		// Unlocked counts are clamped to 10, and the clamp is written back to smelting and
		// crafting before their price lists are read.
		if (smelting.smeltersUnlocked > 10)
		{
			smelting.smeltersUnlocked = 10;
		}
		if (crafting.smeltersUnlocked > 10)
		{
			crafting.smeltersUnlocked = 10;
		}
		smelting.CalculateSmelterUnlockCosts();
		if (projects.projectUnlockedBool[0])
		{
			for (int i = 0; i < smelting.smeltersUnlocked; i++)
			{
				cashSpentUnlockingSmelters += smelting.smelterUnlockPrice[i];
			}
		}
		crafting.CalculateSmelterUnlockCosts();
		if (projects.projectUnlockedBool[2])
		{
			for (int i = 0; i < crafting.smeltersUnlocked; i++)
			{
				cashSpentUnlockingCrafters += crafting.smelterUnlockPrice[i];
			}
		}
		//cashSpentUnlockingAlloyRecipes
		for (int i = 0; i <= maxAlloyUnlocked - 30; i++)
		{
			cashSpentUnlockingAlloyRecipes += smelting.recipeUnlockPrice[i];
		}
		if (!projects.projectUnlockedBool[0])
		{
			cashSpentUnlockingAlloyRecipes -= 1000;
		}
		//cashSpentUnlockingCrafts
		for (int i = 0; i <= maxItemUnlocked - 70; i++)
		{
			cashSpentUnlockingCraftingRecipes += crafting.recipeUnlockPrice[i];
		}
		if (!projects.projectUnlockedBool[2])
		{
			cashSpentUnlockingCraftingRecipes -= 10000;
		}










		galaxyTotalValue = allResourcesValue + cashSpentOnPlanetUpgradesTotal + cashSpentUnlockingPlanets + cash + cashSpentUnlockingSmelters + cashSpentUnlockingCrafters + projectsUnlockedValueTotalThisGalaxy + colonizationValueTotalThisGalaxy + cashSpentUnlockingAlloyRecipes + cashSpentUnlockingCraftingRecipes;
		// Task 60 is raised once, when the value passes 2,500,000, the task is neither ready nor
		// complete, and the previous new task has been acknowledged. The acknowledged flag is then
		// cleared, the new-task text is shown, and bottom bar button 4 with its arrow is enabled.
		if (galaxyTotalValue > 2500000 && !tasks.taskReady[60] && !tasks.taskComplete[60] && tasks.newTaskAcknowledgedBool)
		{
			tasks.taskReady[60] = true;
			tasks.newTaskAcknowledgedBool = false;
			tasks.newTaskTextObject.SetActive(true);
			uimanager.bottomBarButton[4].interactable = true;
			uimanager.bottomBarButtonArrowObject[4].SetActive(true);


		}
		// Dialogue 14 plays above 10,000,000 while no galaxy has been sold, and only if it has not
		// been shown before.
		if (galaxyTotalValue > 10000000 && prestige.galaxiesSold == 0)
		{
			if (!dialogue.dialogueShownSaveBool[14])
			{
				dialogue.currentTextInt = 14;
				dialogue.AnimateTextStart();
			}
		}
		// Dialogue 15 needs a value above 1,000,000,000, no galaxy sold, and dialogue 14 already
		// shown, so the two always appear in order.
		if (galaxyTotalValue > 1000000000 && prestige.galaxiesSold == 0)
		{
			if (!dialogue.dialogueShownSaveBool[15] && dialogue.dialogueShownSaveBool[14])
			{
				dialogue.currentTextInt = 15;
				dialogue.AnimateTextStart();
			}
		}


	}

	#region Max Ore, Max Alloy, Max Item Checks
	/// <summary>
	/// The scan runs upward, so the last discovered index wins. Example: ores 0, 1 and 5 discovered
	/// give maxOreUnlocked 5 and totalResourcesUnlocked 3. With no ore discovered the result is
	/// still 0.
	/// </summary>
	public void CalculateMaxOre()
	{
		totalResourcesUnlocked = 0;
		maxOreUnlocked = 0;
		for (int i = 0; i < 30; i++)
		{
			if (resourceDiscovered[i])
			{
				maxOreUnlocked = i;
				totalResourcesUnlocked += 1;
			}
		}
		if (maxOreUnlockedOnce < maxOreUnlocked)
        {
			maxOreUnlockedOnce = maxOreUnlocked;
        }
	}
	/// <summary>
	/// Starts at the band floor 30 and adds to totalResourcesUnlocked without resetting it.
	/// </summary>
	public void CalculateMaxAlloy()
	{
		maxAlloyUnlocked = 30;
		for (int i = 30; i < 70; i++)
		{
			if (resourceDiscovered[i])
			{
				maxAlloyUnlocked = i;
				totalResourcesUnlocked += 1;
			}
		}
		if (maxAlloyUnlockedOnce < maxAlloyUnlocked)
		{
			maxAlloyUnlockedOnce = maxAlloyUnlocked;
		}
	}
	/// <summary>
	/// Scans from 70 to the end of resourceDiscovered with a floor of 70, so item discovery has no
	/// fixed upper index.
	/// </summary>
	public void CalculateMaxItem()
	{
		maxItemUnlocked = 70;
		for (int i = 70; i < resourceDiscovered.Length; i++)
		{
			if (resourceDiscovered[i])
			{
				maxItemUnlocked = i;
				totalResourcesUnlocked += 1;
			}
		}
		if (maxItemUnlockedOnce < maxItemUnlocked)
		{
			maxItemUnlockedOnce = maxItemUnlocked;
		}
	}
	/// <summary>
	/// Ore runs first because it resets totalResourcesUnlocked, and the alloy and item scans add to
	/// it.
	/// </summary>
	public void CalculateMaxResources()
	{
		CalculateMaxOre();
		CalculateMaxAlloy();
		CalculateMaxItem();
	}
	#endregion

	/// <summary>
	/// Prices every index from each band's start to its current max, inclusive, by writing tempInt
	/// before each call.
	/// </summary>
	public void CalculateResourceActualValueAllActive()
	{
		for (int i = 0; i <= maxOreUnlocked; i++)
		{
			tempInt = i;
			CalculateResourceActualValue();
		}
		for (int i = 30; i <= maxAlloyUnlocked; i++)
		{
			tempInt = i;
			CalculateResourceActualValue();
		}
		for (int i = 70; i <= maxItemUnlocked; i++)
		{
			tempInt = i;
			CalculateResourceActualValue();
		}
	}

	/// <summary>
	/// Same as above but bounded by the Once high-water marks, so indices above the current max but
	/// at or below the highest max reached are priced too.
	/// </summary>
	public void CalculateResourceActualValueAllActiveEver()
	{
		for (int i = 0; i <= maxOreUnlockedOnce; i++)
		{
			tempInt = i;
			CalculateResourceActualValue();
		}
		for (int i = 30; i <= maxAlloyUnlockedOnce; i++)
		{
			tempInt = i;
			CalculateResourceActualValue();
		}
		for (int i = 70; i <= maxItemUnlockedOnce; i++)
		{
			tempInt = i;
			CalculateResourceActualValue();
		}
	}

	/// <summary>
	/// Prices resource tempInt as base × (1 + 0.2 × badges) × market bonus × project bonus ×
	/// prestige bonus. Example: base 1450, 2 badges, no market change, project bonus 1.15, prestige
	/// 1 gives 1450 × 1.4 × 1.15 = 2334.5.
	/// </summary>
	public void CalculateResourceActualValue()
	{
		#region Seperated Resource Value Bonus
		// Alloys (30-69) and items (70 and up) each have their own project bonus: 1.15 for one
		// level and 1.3225 = 1.15 squared for both. Ores have none.
		if (tempInt >= 30 && tempInt < 70)
		{
			if (projects.projectUnlockedBool[51] && projects.projectUnlockedBool[63])
			{
				resourceBonusFromProjects = 1.3225f;
			}
			else if (projects.projectUnlockedBool[51] && !projects.projectUnlockedBool[63])
			{
				resourceBonusFromProjects = 1.15f; // 15% at level 1
			}
			else
			{
				resourceBonusFromProjects = 1f;
			}
		}
		else if (tempInt >= 70)
		{
			if (projects.projectUnlockedBool[52] && projects.projectUnlockedBool[64])
			{
				resourceBonusFromProjects = 1.3225f;
			}
			else if (projects.projectUnlockedBool[52] && !projects.projectUnlockedBool[64])
			{
				resourceBonusFromProjects = 1.15f; // 15% at level 1
			}
			else
			{
				resourceBonusFromProjects = 1f;
			}

		}
		else
		{
			resourceBonusFromProjects = 1f;
		}
		#endregion

		#region Prestige Resource Value Bonus
		// Prestige reward 13 raises alloys and items only. Ores keep a multiplier of 1.
		if (prestige.prestigeRewardUnlockedBool[13] && tempInt >= 30)
		{
			resourceBonusFromPrestige = prestige.prestigeRewardBenefit[13];
		}
		else
		{
			resourceBonusFromPrestige = 1;
		}
		#endregion

		// The market slot is the first of four whose resource id equals tempInt and whose index is
		// below marketChangesInt[0]. When no slot matches, the slot stays 0.
		if (market.marketResourceChangeBool[tempInt])
		{
			int marketSlot = 0;
			if (tempInt == market.marketResourceInt[0, 0] && market.marketChangesInt[0] > 0)
			{
				marketSlot = 0;
			}
			else if (tempInt == market.marketResourceInt[1, 0] && market.marketChangesInt[0] > 1)
			{
				marketSlot = 1;
			}
			else if (tempInt == market.marketResourceInt[2, 0] && market.marketChangesInt[0] > 2)
			{
				marketSlot = 2;
			}
			else if (tempInt == market.marketResourceInt[3, 0] && market.marketChangesInt[0] > 3)
			{
				marketSlot = 3;
			}
			resourceActualValue[tempInt] = ((resourceBaseValue[tempInt] * (1 + (0.2f * challenge.resourceBadges[tempInt]))) * market.marketResourceBonusAmount[marketSlot, 0]) * resourceBonusFromProjects * resourceBonusFromPrestige;


			// A product of 0, as with a market bonus of 0, falls back to the plain base value
			// without badges or bonuses.
			if (resourceActualValue[tempInt] == 0)
			{
				resourceActualValue[tempInt] = resourceBaseValue[tempInt];
			}
		}
		else
		{
			resourceActualValue[tempInt] = (resourceBaseValue[tempInt] * (1 + (0.2f * challenge.resourceBadges[tempInt]))) * resourceBonusFromProjects * resourceBonusFromPrestige;

		}
	}

	/// <summary>
	/// Marks the game as rated in all cases, but opens the store listing only on Android. The panel
	/// is closed either way.
	/// </summary>
	public void RateGameYes()
	{
		ratedGameBool = true;
		
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("market://details?id=com.DorlaNex.IdlePlanetMiner");
		}
		ratePanel.SetActive(false);
	}
	public void RateGameNo()
	{
		// Stopping by name works because RateGamePanelFunctionStart started the coroutine by the
		// same string. This cancels a pending panel that has not appeared yet.
		StopCoroutine("RateGamePanelFunction");
		ratePanel.SetActive(false);
	}

	public void RateGamePanelFunctionStart()
	{
		// Clears uimanager's request flag so the prompt is scheduled once per request.
		uimanager.rateGameOnNextCloseBool = false;
		StartCoroutine("RateGamePanelFunction");
	}
	public IEnumerator RateGamePanelFunction()
	{
		// The panel appears only if fewer than 6 galaxies have been sold and the game is not
		// rated, 7 seconds after the start.
		if (prestige.galaxiesSold < 6 && !ratedGameBool)
        {
			yield return new WaitForSeconds(7f);
			ratePanel.SetActive(true);
		}
		
	}
	public void GDPRPanelOpen()
    {
		gdprPanel.SetActive(true);
		greyBGPanel.SetActive(true);
    }

	/// <summary>
	/// Toggles the checkbox, its check mark and whether the accept button can be pressed, all
	/// together.
	/// </summary>
	public void GDPRCheckBoxClick()
    {
		if (!gdprCheckboxBool)
        {
			gdprCheckboxBool = true;
			gdprCheckObject.SetActive(true);
			gdprAcceptButton.interactable = true;
        }
        else
        {
			gdprCheckboxBool = false;
			gdprCheckObject.SetActive(false);
			gdprAcceptButton.interactable = false;
		}
	}

	/// <summary>
	/// Dialogue is initialized before the mothership arrives and the first tutorial step begins.
	/// </summary>
	public void GDPRAccept()
    {
		gdprPanel.SetActive(false);
		gdprAcceptedBool = true;
		dialogue.DialogueInitialization();
		greyBGPanel.SetActive(false);
		MothershipTeleportIn();
		dialogue.Tutorial1();
	}

	/// <summary>
	/// Opens the license terms page in the browser.
	/// </summary>
	public void EULAOpen()
    {
		Application.OpenURL("https://www.cytetec.example/eula");
	}

	/// <summary>
	/// Opens the privacy policy page in the browser.
	/// </summary>
	public void PrivacyPolicyOpen()
    {
		Application.OpenURL("https://www.cytetec.example/privacy-policy");
	}

	/// <summary>
	/// Grants 150 dark matter unless a purchase is being restored. It then shows the ship, records
	/// the bundle, saves, recalculates all planets, refreshes an open store panel, flags the
	/// teleport-in, hides the starter-pack ad and closes the pack panel if it is open.
	/// </summary>
	public void StarterPackUnlock()
	{
		if (!restorePurchaseBool)
		{
			darkMatter += 150;
			uimanager.DarkMatterUpdate();
		}
		daughtershipObject.SetActive(true);
		starterBundleUnlockedBool = true;
		saveLoad.Save();
		planets.AllPlanetCalcs();
		if (uimanager.storePanelOpenBool)
		{
			uimanager.StorePanelUpdate();
		}
		daughtershipTeleportInReadyBool = true;
		startPackAdvertisementObject.SetActive(false);
		if (starterPackSpecificPanelOpenBool)
		{
			StarterPackPanelClose();
		}
	}
	/// <summary>
	/// Same steps as the starter pack with 750 dark matter and the elder ship. The starter-pack ad
	/// is not touched.
	/// </summary>
	public void EpicBundleUnlock()
	{
		if (!restorePurchaseBool)
		{
			darkMatter += 750;
			uimanager.DarkMatterUpdate();
		}
		eldershipObject.SetActive(true);
		epicBundleUnlockedBool = true;
		saveLoad.Save();
		planets.AllPlanetCalcs();
		if (uimanager.storePanelOpenBool)
		{
			uimanager.StorePanelUpdate();
		}
		if (epicPackSpecificPanelOpenBool)
		{
			EpicPackDetailPanelClose();
		}
		eldershipTeleportInReadyBool = true;
	}

	/// <summary>
	/// Same steps as the epic bundle, with the exodus ship and its panel.
	/// </summary>
	public void ExodusBundleUnlock()
	{
		if (!restorePurchaseBool)
		{
			darkMatter += 750;
			uimanager.DarkMatterUpdate();
		}
		exodusObject.SetActive(true);
		exodusBundleUnlockedBool = true;
		saveLoad.Save();
		planets.AllPlanetCalcs();
		if (uimanager.storePanelOpenBool)
		{
			uimanager.StorePanelUpdate();
		}
		if (exodusPackSpecificPanelOpenBool)
		{
			ExodusPackDetailPanelClose();
		}
		exodusTeleportInReadyBool = true;
	}

	/// <summary>
	/// Grants 25 beacon tokens unless restoring. If the ad boost is running, AdBoostFunctionStop is
	/// called. Otherwise the ad boost is switched on, planets are recalculated and its top-right
	/// button is shown.
	/// </summary>
	public void DisableAds()
	{
		disableAdsUnlockedBool = true;
		if (!restorePurchaseBool)
		{
			beacon.tokens += 25;
			beacon.TokenEarnedAnimationStart();
		}
		saveLoad.Save();
		if (uimanager.storePanelOpenBool)
		{
			uimanager.StorePanelUpdate();
		}
		if (boosts.adBoostActive)
		{
			boosts.AdBoostFunctionStop();
		}
		else
        {
			boosts.adBoostActive = true;
			planets.AllPlanetCalcs();
			boosts.adBoostTopRightButtonObject.SetActive(true);
        }
		disableAdsBoughtPanel.SetActive(true);
	}

	/// <summary>
	/// Each bundle ship's visibility follows its unlocked flag, so a ship that is not owned is
	/// hidden as well as an owned one shown.
	/// </summary>
	public void PurchasesInitialization()
	{
		if (starterBundleUnlockedBool)
		{
			daughtershipObject.SetActive(true);
		}
		else
		{
			daughtershipObject.SetActive(false);
		}
		if (epicBundleUnlockedBool)
		{
			eldershipObject.SetActive(true);
		}
		else
		{
			eldershipObject.SetActive(false);
		}
		if (exodusBundleUnlockedBool)
		{
			exodusObject.SetActive(true);
		}
		else
		{
			exodusObject.SetActive(false);
		}


	}

	public void StarterPackPanelOpen()
	{
		// Closes every other panel first so the pack panel is the only one shown.
		uimanager.CloseAll();
		starterPackSpecificPanel.SetActive(true);
		starterPackSpecificPanelOpenBool = true;
		starterPackFromAdBool = true;
		sounds.Sound0();
	}
	public void StarterPackPanelClose()
	{
		starterPackSpecificPanel.SetActive(false);
		starterPackSpecificPanelOpenBool = false;
		starterPackFromAdBool = false;
	}
	public void StarterPackAdActivate()
	{
		// The starter-pack ad appears 2 seconds after this call.
		StartCoroutine("StarterPackAdActivateDelay");
	}

	public IEnumerator StarterPackAdActivateDelay()
	{
		yield return new WaitForSeconds(2f);
		startPackAdvertisementObject.SetActive(true);
	}

	/// <summary>
	/// Starts the flight and the line flash as two coroutines that run side by side.
	/// </summary>
	public void MothershipTeleportIn()
	{
		StartCoroutine("MothershipTeleportInFunction");
		StartCoroutine("MothershipLineFunction");
	}
	/// <summary>
	/// The glow is hidden until arrival. Each step moves up to 150 units toward the end point.
	/// MoveTowards lands exactly on the target once it is within that distance, so the equality
	/// test ends the loop and turns the glow on. WaitForSeconds resumes no sooner than the next
	/// frame, so each step takes at least one frame.
	/// </summary>
	public IEnumerator MothershipTeleportInFunction()
	{
		mothershipGlowObject.SetActive(false);
		motherShipObject.SetActive(true);
		motherShipObject.transform.localPosition = new Vector2(mothershipStartLocation.localPosition.x, mothershipStartLocation.localPosition.y);
		yield return new WaitForSeconds(.3f);
		sounds.Sound3();
		while (true)
		{
			motherShipObject.transform.localPosition = Vector2.MoveTowards(motherShipObject.transform.localPosition, mothershipEndLocation.localPosition, 150f);
			if (motherShipObject.transform.localPosition == mothershipEndLocation.localPosition)
			{
				mothershipGlowObject.SetActive(true);
				break;
			}
			yield return new WaitForSeconds(.002f);


		}
	}
	/// <summary>
	/// The line appears 0.5 s after the start and stays for 0.9 s.
	/// </summary>
	public IEnumerator MothershipLineFunction()
	{
		yield return new WaitForSeconds(.5f);
		mothershipLineObject.SetActive(true);
		yield return new WaitForSeconds(.9f);
		mothershipLineObject.SetActive(false);
	}

	public void DaughtershipTeleportIn()
	{
		StartCoroutine("DaughtershipTeleportInFunction");
		StartCoroutine("DaughtershipLineFunction");
	}
	/// <summary>
	/// Same flight as the mothership, without a glow object.
	/// </summary>
	public IEnumerator DaughtershipTeleportInFunction()
	{
		daughtershipObject.SetActive(true);
		daughtershipObject.transform.localPosition = new Vector2(daughtershipStartLocation.localPosition.x, daughtershipStartLocation.localPosition.y);
		yield return new WaitForSeconds(.3f);
		sounds.Sound3();
		while (true)
		{
			daughtershipObject.transform.localPosition = Vector2.MoveTowards(daughtershipObject.transform.localPosition, daughtershipEndLocation.localPosition, 150f);
			if (daughtershipObject.transform.localPosition == daughtershipEndLocation.localPosition)
			{
				break;
			}
			yield return new WaitForSeconds(.002f);


		}
	}
	public IEnumerator DaughtershipLineFunction()
	{
		yield return new WaitForSeconds(.5f);
		daughtershipLineObject.SetActive(true);
		yield return new WaitForSeconds(.9f);
		daughtershipLineObject.SetActive(false);
	}


	public void EldershipTeleportIn()
	{
		StartCoroutine("EldershipTeleportInFunction");
		StartCoroutine("EldershipLineFunction");
	}
	/// <summary>
	/// Same flight as the daughter ship, for the elder ship.
	/// </summary>
	public IEnumerator EldershipTeleportInFunction()
	{
		eldershipObject.SetActive(true);
		eldershipObject.transform.localPosition = new Vector2(eldershipStartLocation.localPosition.x, eldershipStartLocation.localPosition.y);
		yield return new WaitForSeconds(.3f);
		sounds.Sound3();
		while (true)
		{
			eldershipObject.transform.localPosition = Vector2.MoveTowards(eldershipObject.transform.localPosition, eldershipEndLocation.localPosition, 150f);
			if (eldershipObject.transform.localPosition == eldershipEndLocation.localPosition)
			{
				break;
			}
			yield return new WaitForSeconds(.002f);


		}
	}
	public IEnumerator EldershipLineFunction()
	{
		yield return new WaitForSeconds(.5f);
		eldershipLineObject.SetActive(true);
		yield return new WaitForSeconds(.9f);
		eldershipLineObject.SetActive(false);
	}

	public void ExodusTeleportIn()
	{
		StartCoroutine("ExodusTeleportInFunction");
		StartCoroutine("ExodusLineFunction");
	}
	/// <summary>
	/// Same flight as the daughter ship, for the exodus ship.
	/// </summary>
	public IEnumerator ExodusTeleportInFunction()
	{
		exodusObject.SetActive(true);
		exodusObject.transform.localPosition = new Vector2(exodusStartLocation.localPosition.x, exodusStartLocation.localPosition.y);
		yield return new WaitForSeconds(.3f);
		sounds.Sound3();
		while (true)
		{
			exodusObject.transform.localPosition = Vector2.MoveTowards(exodusObject.transform.localPosition, exodusEndLocation.localPosition, 150f);
			if (exodusObject.transform.localPosition == exodusEndLocation.localPosition)
			{
				break;
			}
			yield return new WaitForSeconds(.002f);


		}
	}
	public IEnumerator ExodusLineFunction()
	{
		yield return new WaitForSeconds(.5f);
		exodusLineObject.SetActive(true);
		yield return new WaitForSeconds(.9f);
		exodusLineObject.SetActive(false);
	}


	/// <summary>
	/// Per resource id, inflow is the sum of planets' resourceInPerSecPlanet over unlocked planets
	/// up to bestPlanetUnlocked inclusive. Outflow is each smelter recipe's ingredient count
	/// divided by its boosted cycle time. Only smelting slots count as consumers. Example: 5 copper
	/// per 20 s cycle adds 0.25/s out.
	/// </summary>
	public void ResourceInOutCalc()
	{
		for (int i = 0; i < resourceInPerSec.Length; i++)
		{
			resourceInPerSecTemp[i] = 0;
			resourceOutPerSecTemp[i] = 0;
		}
		for (int j = 0; j < planets.bestPlanetUnlocked + 1; j++)
		{
			if (planets.planetUnlocked[j])
			{
				for (int i = 0; i < planets.planetResourcesAvailable[j]; i++)
				{
					resourceInPerSecTemp[planets.planetResource[j, i]] += planets.resourceInPerSecPlanet[j, i];
				}
			}
		}


		for (int j = 0; j < smelting.smeltersUnlocked; j++)
		{
			if (smelting.recipeSelectedBool[j])
			{
				for (int i = 0; i < smelting.ingredientsRequired[smelting.recipeNumber[j]]; i++)
				{
					resourceOutPerSecTemp[smelting.ingredient[smelting.recipeNumber[j], i]] += (smelting.ingredientCountRequired[smelting.recipeNumber[j], i]) / (smelting.secondsRequiredAfterBonus[smelting.recipeNumber[j]]);
				}
			}
		}
		for (int i = 0; i < resourceInPerSec.Length; i++)
		{
			resourceInPerSec[i] = resourceInPerSecTemp[i];
			resourceOutPerSec[i] = resourceOutPerSecTemp[i];
			resourceInMinusOutPerSec[i] = resourceInPerSec[i] - resourceOutPerSec[i];
		}
	}

	public void TopCenterTextEvent()
	{
		StartCoroutine("TopCenterTextEventFunction");
	}

	public IEnumerator TopCenterTextEventFunction()
	{
		yield return new WaitForSeconds(1f);
	}

	public void CalculateMaxIdleTime()
    {
		// The prestige reward 9 benefit is added to the base value, not multiplied with it.
		maxIdleTime = 7200 + prestige.prestigeRewardBenefit[9];
    }


	/// <summary>
	/// Opens the game's community page in the browser.
	/// </summary>
	public void Subreddit()
	{
		Application.OpenURL("https://www.reddit.com/r/IdlePlanetMiner/");
	}

	/// <summary>
	/// Toggles between a 30 and a 60 target frame rate and keeps the checkbox in step with
	/// batterySaverBool.
	/// </summary>
	public void ChangeFrameRate()
    {
        if (!batterySaverBool)
        {
			Application.targetFrameRate = 30;
			batterySaverBool = true;
			batterySaverCheckObject.SetActive(true);
        }
        else
        {
			Application.targetFrameRate = 60;
			batterySaverBool = false;
			batterySaverCheckObject.SetActive(false);
        }
    }

	public void DaughtershipDetailPanelOpen()
    {
		// Unlike the elder and exodus detail panels, this one closes all other UI before it opens.
		uimanager.CloseAll();
		sounds.Sound0();
		daughtershipDetailPanel.SetActive(true);
		daughtershipDetailPanelOpenBool = true;
    }
	public void DaughtershipDetailPanelClose()
	{
		sounds.Sound1();
		daughtershipDetailPanel.SetActive(false);
		daughtershipDetailPanelOpenBool = false;
	}

	public void EpicPackDetailPanelClose()
	{
		
		sounds.Sound1();
		epicPackSpecificPanel.SetActive(false);
		epicPackSpecificPanelOpenBool = false;
		epicPackFromAdBool = false;
	}

	public void ExodusPackDetailPanelClose()
	{

		sounds.Sound1();
		exodusPackSpecificPanel.SetActive(false);
		exodusPackSpecificPanelOpenBool = false;
		exodusPackFromAdBool = false;
	}

	public void EldershipDetailPanelOpen()
	{
		sounds.Sound0();
		eldershipDetailPanel.SetActive(true);
		eldershipDetailPanelOpenBool = true;
	}
	public void EldershipDetailPanelClose()
	{
		sounds.Sound1();
		eldershipDetailPanel.SetActive(false);
		eldershipDetailPanelOpenBool = false;
	}

	public void ExodusDetailPanelOpen()
	{
		sounds.Sound0();
		exodusDetailPanel.SetActive(true);
		exodusDetailPanelOpenBool = true;
	}
	public void ExodusDetailPanelClose()
	{
		sounds.Sound1();
		exodusDetailPanel.SetActive(false);
		exodusDetailPanelOpenBool = false;
	}

	/// <summary>
	/// Toggles auto-sell for the resource chosen by a long hold and refreshes the resource panel.
	/// Turning it on also records that auto-sell has been used at least once.
	/// </summary>
	public void ResourceAutoSellChange()
    {
        if (!resourceAutoSellActive[IntSelect.resourceSelectLongHoldInt])
        {
			resourceAutoSellActive[IntSelect.resourceSelectLongHoldInt] = true;
			uimanager.ResourcePanelUpdate();
			autoSellResourceCompletedOnceBool = true;
		}
		else
        {
			resourceAutoSellActive[IntSelect.resourceSelectLongHoldInt] = false;
			uimanager.ResourcePanelUpdate();
		}
	}

	public void ResourceAutoSellFunctionStart()
    {
		StartCoroutine("ResourceAutoSellFunction");
    }

	/// <summary>
	/// Once a second, each resource in the three bands up to its high-water mark that has auto-sell
	/// on and a positive count is repriced first and then sold. The loop never ends by itself, and
	/// Unity stops it only with StopCoroutine or when this object is deactivated.
	/// </summary>
	public IEnumerator ResourceAutoSellFunction()
	{
		while (true)
		{

			for (int i = 0; i <= maxOreUnlockedOnce; i++)
			{
				if (resourceAutoSellActive[i] && resourceCount[i] > 0)
				{
					// Repricing before the sale makes SellResources use the current value. The
					// resource index and the auto-sell flag are handed over through the shared
					// fields.
					tempInt = i;
					CalculateResourceActualValue();
					resourceAutoSellBoolTemp = true;
					resourceAutoSellInt = i;
					uimanager.SellResources();
				}
			}
			for (int i = 30; i <= maxAlloyUnlockedOnce; i++)
			{
				if (resourceAutoSellActive[i] && resourceCount[i] > 0)
				{
					tempInt = i;
					CalculateResourceActualValue();
					resourceAutoSellBoolTemp = true;
					resourceAutoSellInt = i;
					uimanager.SellResources();
				}
			}
			for (int i = 70; i <= maxItemUnlockedOnce; i++)
			{
				if (resourceAutoSellActive[i] && resourceCount[i] > 0)
				{
					tempInt = i;
					CalculateResourceActualValue();
					resourceAutoSellBoolTemp = true;
					resourceAutoSellInt = i;
					uimanager.SellResources();
				}
			}
			yield return new WaitForSeconds(1f);

		}
	}

	/// <summary>
	/// Opens the community chat invite in the browser.
	/// </summary>
	public void DiscordLink()
	{
		Application.OpenURL("https://discord.gg/78eC9Cy");
	}

}
