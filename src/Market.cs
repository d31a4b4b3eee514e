/*
 * Runs a timed resource market in which, every eight-hour block of the day, a predicted set of up
 * to four resource demand changes becomes the active set and a fresh prediction is rolled. The 4x2
 * arrays hold one event per column: column 0 is the active event and column 1 is the prediction,
 * with marketChangesInt giving each column's slot count. MarketEventCalc fills the column chosen
 * by the field j. MarketEventActivate copies column 1 into column 0, applies the arrows and
 * values, then rolls a new column 1. The MarketChangeChecker coroutine polls the clock and calls
 * MarketEventEnd when the active event's block has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Market : MonoBehaviour {

	//References
	public Homebase homebase;
	public UIManager uiManager;
	public Projects projects;

	// Variables
	public int[] marketChangesInt;
	public System.DateTime marketCurrentEventStartTime;

	/// <summary>
	/// Indexed by resource index; true marks a resource that is part of the active event.
	/// </summary>
	public bool[] marketResourceChangeBool;

	public System.TimeSpan timeUntilNextMarketChange;
	public int timeBlockInt;

	public int tempPreviousTimeBlockInt;

	public string nextMarketChangeTimeString;

	/// <summary>
	/// First index is the slot (0 to 3), second the column (0 active, 1 predicted); holds a
	/// resource index.
	/// </summary>
	public int[,] marketResourceInt = new int[4,2];
	public float[,] marketResourceBonusAmount = new float[4,2];
	public int[,] marketResourceDemandInt = new int[4,2];

	/// <summary>
	/// Scratch value reused by every random roll, including the resource picks.
	/// </summary>
	public int randomInt;
	/// <summary>
	/// Column that MarketEventCalc writes; callers set it to 1 so only the prediction is rolled.
	/// </summary>
	public int j;
	public bool firstMarketEventBool;

	//Timers
	public WaitForSeconds timer0 = new WaitForSeconds(5f);

	//-------------------------------- Start Market ------------------------------------

	public void MarketInitialization () {
		// The market only starts once six planets are unlocked; below that nothing is scheduled or
		// shown.
		if (homebase.planetsUnlocked >= 6) {
			CalculateTimeBlock ();
			CalculateMarketBonusAmounts ();
			ApplyMarketBonuses ();

			MarketChangeCheckerStart ();
			uiManager.upperMarketButtonObject.SetActive (true);
		

			// Rebuilds the per-resource change flags from the active column.
			for (int i = 0; i < marketChangesInt[0]; i++) {
				marketResourceChangeBool [marketResourceInt [i, 0]] = true;
			}
		}
			
	}

	//-------------------------------- Market Recalculations ------------------------------------

	public void FirstMarketEvent() {
		// The first event sets the flag so that, with 3 to 7 resources unlocked, a roll of no
		// changes becomes one change. MarketEventCalc clears it again, so only this first roll is
		// forced.
		j = 1;
		firstMarketEventBool = true;
		CalculateTimeBlock ();
		MarketEventCalc ();
		MarketEventActivate ();
		MarketChangeCheckerStop ();
		MarketChangeCheckerStart ();
		// MarketEventActivate has already rolled a prediction, and this roll replaces it.
		j = 1;
		MarketEventCalc ();
	}

	public void NewMarketPrediction () {
		j = 1;
		CalculateTimeBlock ();
		MarketEventCalc ();
	}
		

	public void MarketEventCalc () {
		
		// Determines the amount of Changes
		randomInt = UnityEngine.Random.Range (0, 100);
		// With 8 or more resources the count is 0 for a roll of 0-9, 1 for 10-29, 2 for 30-64, 3
		// for 65-89 and 4 for 90-99.
		if (homebase.totalResourcesUnlocked >= 8) {
			if (randomInt < 10) {
				marketChangesInt [j] = 0;
			} else if (randomInt >= 10 && randomInt < 30) {
				marketChangesInt [j] = 1;
			} else if (randomInt >= 30 && randomInt < 65) {
				marketChangesInt [j] = 2;
			} else if (randomInt >= 65 && randomInt < 90) {
				marketChangesInt [j] = 3;
			} else {
				marketChangesInt [j] = 4;
			}
		} else if (homebase.totalResourcesUnlocked >= 5) {
			// For example, with 6 resources and a roll of 20 the count is 0, or 1 on the first
			// event.
			if (randomInt < 30) {
				marketChangesInt [j] = 0;
				if (firstMarketEventBool == true) {
					marketChangesInt [j] = 1;
				}
			} else if (randomInt >= 30 && randomInt < 70) {
				marketChangesInt [j] = 1;
			} else {
				marketChangesInt [j] = 2;
			}
		}	else if (homebase.totalResourcesUnlocked >= 3) {
			if (randomInt < 30) {
				marketChangesInt [j] = 0;
				if (firstMarketEventBool == true) {
					marketChangesInt [j] = 1;
				}
			} else {
				marketChangesInt [j] = 1;
			}
		} else {
			marketChangesInt [j] = 0;
		}

		// Determines which resources are affected
		if (marketChangesInt [j] > 0) {
			// The resources are drawn once, before the loop below works out the change for each.
			bool picked = false;
			while(picked == false)
			{
				// Keeps drawing from every resource index until it lands on a discovered one; each
				// later pick also rejects indices already taken in this column.
				randomInt = UnityEngine.Random.Range (0, homebase.resourceName.Length);
				if (homebase.resourceDiscovered [randomInt] == true) {
					picked = true;
				}
			}
			marketResourceInt [0, j] = randomInt;

			picked = false;
			if (marketChangesInt [j] > 1) {
				while (picked == false) {
					randomInt = UnityEngine.Random.Range (0, homebase.resourceName.Length);
					if (homebase.resourceDiscovered [randomInt] == true && randomInt != marketResourceInt [0, j]) {
						picked = true;
					}
				}
				marketResourceInt [1, j] = randomInt;
			
				picked = false;
				if (marketChangesInt [j] > 2) {
					while (picked == false) {
						randomInt = UnityEngine.Random.Range (0, homebase.resourceName.Length);
						if (homebase.resourceDiscovered [randomInt] == true && randomInt != marketResourceInt [0, j] && randomInt != marketResourceInt [1, j]) {
							picked = true;
						}
					}
					marketResourceInt [2, j] = randomInt;

					picked = false;
					if (marketChangesInt [j] > 3) {
						while (picked == false) {
							randomInt = UnityEngine.Random.Range (0, homebase.resourceName.Length);
							if (homebase.resourceDiscovered [randomInt] == true && randomInt != marketResourceInt [0, j] && randomInt != marketResourceInt [1, j] && randomInt != marketResourceInt [2, j]) {
								picked = true;
							}
						}
						marketResourceInt [3, j] = randomInt;

						picked = false;
					}
				}
			}

			for (int i = 0; i < marketChangesInt [j]; i++) {

				/// Then determines the change for each resource
				if (marketChangesInt [j] > i) {
					// Big, Small or Positive or Negative 
					randomInt = UnityEngine.Random.Range (0, 100);

					// Without project 66 each of the four outcomes has a 25 in 100 chance. With
					// it, drops fall to 17 and 18 in 100 and rises grow to 32 and 33, so the
					// market leans upward.
					if (projects.projectUnlockedBool [66] == false) {
						if (randomInt < 25) {
							marketResourceDemandInt [i, j] = -2; /// - Big Drop
							marketResourceBonusAmount [i, j] = 0.33f;
						} else if (randomInt >= 25 && randomInt < 50) {
							marketResourceDemandInt [i, j] = -1; /// - Small Drop
							marketResourceBonusAmount [i, j] = 0.5f;
						} else if (randomInt >= 50 && randomInt < 75) {
							marketResourceDemandInt [i, j] = 1; /// + Small Increase
							marketResourceBonusAmount [i, j] = 1f;
						} else {
							marketResourceDemandInt [i, j] = 2; /// + Big Increase
							marketResourceBonusAmount [i, j] = 2f;
						}
					} else if (projects.projectUnlockedBool [66] == true) {
						if (randomInt < 17) {
							marketResourceDemandInt [i, j] = -2; /// - Big Drop
							marketResourceBonusAmount [i, j] = 0.33f;
						} else if (randomInt >= 17 && randomInt < 35) {
							marketResourceDemandInt [i, j] = -1; /// - Small Drop
							marketResourceBonusAmount [i, j] = 0.5f;
						} else if (randomInt >= 35 && randomInt < 67) {
							marketResourceDemandInt [i, j] = 1; /// + Small Increase
							marketResourceBonusAmount [i, j] = 1f;
						} else {
							marketResourceDemandInt [i, j] = 2; /// + Big Increase
							marketResourceBonusAmount [i, j] = 2f;
						}
					}
				}
				/// Avoid market prediction suggesting drops in rovium demand, which is irrelevant
				if (marketResourceInt [i, j] == 0 && marketResourceDemandInt[i, j] == -2) {
					// Resource 0 never gets a drop: a drop of either size becomes a rise of the
					// same size.
					marketResourceDemandInt [i, j] = 2; 
					marketResourceBonusAmount [i, j] = 2f;
				} else if (marketResourceInt [i, j] == 0 && marketResourceDemandInt[i, j] == -1) {
					marketResourceDemandInt [i, j] = 1;
					marketResourceBonusAmount [i, j] = 1f;
				}
			}
		}

		// Clears the unused slots so that stale values from an earlier, larger event do not
		// remain; a count of 4 clears nothing.
		for (int i = marketChangesInt [j]; i < 4; i ++) {
			marketResourceDemandInt [i, j] = 0;
			marketResourceBonusAmount [i, j] = 0f;
		}
		firstMarketEventBool = false;
	}


	/// <summary>
	/// CalculateTimeBlock must run first, because timeBlockInt decides the start time.
	/// </summary>
	public void MarketEventActivate(){

		//Determines start time of event
		ResourceValuesBackToNormal ();
		// The start is snapped to the start of the current block (midnight, 08:00 or 16:00), not
		// to the present moment.
		if(timeBlockInt == 0){
			marketCurrentEventStartTime = System.DateTime.Now.Date;
		}
		else if(timeBlockInt == 1){
			marketCurrentEventStartTime = System.DateTime.Now.Date.AddHours(8);
		}
		else{
			marketCurrentEventStartTime = System.DateTime.Now.Date.AddHours(16);
		}

		// Actives the Market Event

		for(int i = 0; i < homebase.resourceDiscovered.Length; i++){
			marketResourceChangeBool[i] = false;
		}
		// The prediction becomes the active event, and its resources are flagged as changing.
		marketChangesInt [0] = marketChangesInt [1];

		for (int i = 0; i < marketChangesInt [0]; i++) {
			marketResourceInt [i, 0] = marketResourceInt [i, 1];
			marketResourceDemandInt [i, 0] = marketResourceDemandInt [i,1];
			marketResourceBonusAmount [i, 0] = marketResourceBonusAmount [i,1];	
			marketResourceChangeBool[marketResourceInt[i,0]] = true;
		}
		// Remaps both columns to the multipliers CalculateMarketBonusAmounts uses (a rise of 1
		// becomes 2, a rise of 2 becomes 3), replacing the ones MarketEventCalc wrote.
		CalculateMarketBonusAmounts ();

		if (marketChangesInt [0] > 0) {
			UpdatePrices ();
		}

		CalculateMarketBonusAmounts ();
		// After activation the next event is rolled at once, so a prediction is always ready.
		NewMarketPrediction ();

		if(uiManager.marketPanelOpenBool){
			uiManager.MarketPanelUpdate ();
		}
	}

	public void UpdatePrices () {
		for (int i = 0; i < marketChangesInt [0]; i++) {
			// Leaves the resource index and the slot in homebase.tempInt and tempInt2 before
			// applying the bonuses.
			homebase.tempInt = marketResourceInt [i, 0];
			homebase.tempInt2 = i;
			ApplyMarketBonuses ();
		}
	}




	//-------------------------------- Market Changes ------------------------------------

	public void MarketChangeCheckerStart () {
		// Started by name so that the StopCoroutine calls by the same name can stop it.
		StartCoroutine ("MarketChangeChecker");
	}

	public void MarketChangeCheckerStop () {
		StopCoroutine ("MarketChangeChecker");
	}
		

	public IEnumerator MarketChangeChecker() {	
		while (true)
		{
			// Stops polling when the stored start time is more than five years old.
			if(System.DateTime.Now > marketCurrentEventStartTime.AddYears(5)){
				yield break;
			}

			/// If the current trend has been running for a period of 8 hours, start a new one
			if(System.DateTime.Now > marketCurrentEventStartTime.AddHours(8) && System.DateTime.Now <= marketCurrentEventStartTime.AddHours(16))
			{
				// This rolls only once, since the new start is snapped to the current block.
				MarketEventEnd ();
				yield break;
			}

			/// If the current trend has been running for a period of 16 hours, start a new one
			if(System.DateTime.Now > marketCurrentEventStartTime.AddHours(16))
			{
				// After more than 16 hours the old prediction is rerolled before it becomes
				// active.
				NewMarketPrediction ();
				MarketEventEnd ();
				// MarketEventEnd has already started a new checker, so this instance ends here.
				yield break;
			}

			yield return timer0;
		}		
	}

	public void CalculateTimeBlock () {
		// Hours 0-7 give block 0, 8-15 block 1 and 16-23 block 2; for example, 13:30 gives block
		// 1.
		if (System.DateTime.Now.TimeOfDay.Hours < 8) {
			timeBlockInt = 0;
		} else if (System.DateTime.Now.TimeOfDay.Hours >= 8 && System.DateTime.Now.TimeOfDay.Hours < 16) {
			timeBlockInt = 1;
		} else {
			timeBlockInt = 2;
		}
	}

	public void MarketEventEnd () {
		StopCoroutine ("MarketChangeChecker");
		CalculateTimeBlock ();
		// Zeroes the active slots before the prediction overwrites them.
		for (int i = 0; i < marketChangesInt [0]; i++) {
			marketResourceDemandInt [i, 0] = 0;
			marketResourceBonusAmount [i, 0] = 0f;
		}
		MarketEventActivate ();
		MarketChangeCheckerStart ();
	}
		


	public void CalculateMarketBonusAmounts () {
		// Here the local j is the slot index and shadows the field j. A demand of 0 leaves the
		// stored amount unchanged.
		for (int i = 0; i < 2; i++) {
			for (int j = 0; j < 4; j++) {
				if (marketResourceDemandInt [j, i] == -2) {
					marketResourceBonusAmount [j, i] = 0.33f; /// - Big Drop
				} else if (marketResourceDemandInt [j, i] == -1) {
					marketResourceBonusAmount [j, i] = 0.5f; /// - Small Drop
				} else if (marketResourceDemandInt [j, i] == 1) {
					marketResourceBonusAmount [j, i] = 2f; /// + Small Increase
				} else if (marketResourceDemandInt [j, i] == 2) {
					marketResourceBonusAmount [j, i] = 3f; /// + Big Increase
				}
			}
		}
	}

	/// <summary>
	/// Double arrows stand for a change of size 2 and single arrows for size 1. Drops are red and
	/// turned 180 degrees to point down; rises are green and point up.
	/// </summary>
	public void ApplyMarketBonuses () {
		if (marketChangesInt [0] > 0) {
			for (int i = 0; i < marketChangesInt [0]; i++) {
				if (marketResourceDemandInt [i, 0] == -2) {
					uiManager.resourcePanelArrowObject [marketResourceInt [i, 0]].SetActive (true);
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].sprite = uiManager.simpleArrowDoubleSprite;
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].color = uiManager.redColor;
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].transform.localEulerAngles = new Vector3 (0, 0, 180);
				} else if (marketResourceDemandInt [i, 0] == -1) {
					uiManager.resourcePanelArrowObject [marketResourceInt [i, 0]].SetActive (true);
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].sprite = uiManager.simpleArrowSprite;
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].color = uiManager.redColor;
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].transform.localEulerAngles = new Vector3 (0, 0, 180);
				} else if (marketResourceDemandInt [i, 0] == 1) {
					uiManager.resourcePanelArrowObject [marketResourceInt [i, 0]].SetActive (true);
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].sprite = uiManager.simpleArrowSprite;
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].color = uiManager.greenColor;
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].transform.localEulerAngles = new Vector3 (0, 0, 0);
				} else if (marketResourceDemandInt [i, 0] == 2) {
					uiManager.resourcePanelArrowObject [marketResourceInt [i, 0]].SetActive (true);
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].sprite = uiManager.simpleArrowDoubleSprite;
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].color = uiManager.greenColor;
					uiManager.resourcePanelArrowImage [marketResourceInt [i, 0]].transform.localEulerAngles = new Vector3 (0, 0, 0);
				}
				homebase.CalculateResourceActualValueAllActive ();
			}
		}
	}


	public void ResourceValuesBackToNormal () {
		// Hides the arrow for all four active slots, including slots beyond the active count, and
		// recalculates resource values through homebase.
		for (int i = 0; i < 4; i++) {
			homebase.CalculateResourceActualValueAllActiveEver ();
			uiManager.resourcePanelArrowObject [marketResourceInt [i, 0]].SetActive (false);
		}
	}
}
