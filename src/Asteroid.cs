/*
 * Spawns a clickable asteroid at set intervals and, when it is mined, adds a random amount of a
 * discovered resource to the home base. AsteroidSpawnRoutine waits until nextAsteroidSpawnDate and
 * then calls AsteroidSpawn once and stops. AsteroidSpawn picks one of three slots and sets
 * baseRewardValue from the current income per second. AsteroidMine uses that value to choose a
 * resource and an amount, then schedules the next spawn ten minutes later and restarts the
 * routine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Asteroid : MonoBehaviour {
	public Homebase homebase;
	public Planets planets;
	public UIManager uiManager;
	public Projects projects;
	public Sounds sounds;

	public GameObject[] asteroidObject;
	public Image[] asteroidImage;
	public Sprite[] asteroidSprite;
	public Sprite asteroidSpecialSprite;

	//Resource
	public int resource;
	/// <summary>
	/// Amount given by the latest mining; ResourceAnimation shows it.
	/// </summary>
	public float resourceCount;
	/// <summary>
	/// Total worth of one asteroid, set when it spawns as income per second times 210, or times
	/// 1900 for a special asteroid; it is divided by a resource's base value to get the count.
	/// </summary>
	public float baseRewardValue;
	public bool resourcePicked;

	public DateTime lastAsteroidMinedDate;
	/// <summary>
	/// Set ten minutes ahead on each mining, so the spawn routine waits until then.
	/// </summary>
	public DateTime nextAsteroidSpawnDate;
	/// <summary>
	/// The slot (0 to 2) of the asteroid on screen; the button, fade and resource box all use it.
	/// </summary>
	public int asteroidPicked;
	/// <summary>
	/// Counts every mining; while it is still zero, the first normal asteroid recalculates its
	/// value first.
	/// </summary>
	public int asteroidsMined;

	//Resource Box;
	public GameObject asteroidResourceBoxObject;
	public Text asteroidResourceCountText;
	public Image asteroidResourceImage;

	//For disabling when mined
	public Button[] asteroidButton;

	//Boolean for Special Asteroid Spawn
	public bool specialAsteroidBool;

    //Temp Var for Loop
    public int i;

	/// <summary>
	/// Starts the spawn wait as soon as the object starts.
	/// </summary>
	public void Start() {
		StartCoroutine("AsteroidSpawnRoutine");

	}

    /// <summary>
    /// Does nothing unless project 3 is unlocked; the button is disabled first so the same asteroid
    /// cannot be mined twice.
    /// </summary>
    public void AsteroidMine() {
        //Adding in a check for having the research
        if (projects.projectUnlockedBool[3]) {
            sounds.Sound1();
            asteroidButton[asteroidPicked].interactable = false;
            StartCoroutine("AsteroidFade");

            //Check for recalculating RewardValue
            if (asteroidsMined == 0 && !specialAsteroidBool) {
                RecalculateBaseRewardValue();
            }
            //Finding the resource
            resourcePicked = false;
            // Keeps drawing until it lands on a discovered resource, so at least one index in the
            // drawn range must be discovered.
            while (!resourcePicked) {
                if (!specialAsteroidBool) {
                    // The upper bound of an int Range is exclusive, so the + 1 includes
                    // maxOreUnlocked itself.
                    resource = UnityEngine.Random.Range(0, homebase.maxOreUnlocked + 1);
                } else {
                    if (homebase.resourceDiscovered[30]) {
                        // A special asteroid draws from index 30 up to maxAlloyUnlocked once
                        // resource 30 is discovered, and from the ore range otherwise.
                        resource = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 1);
                    } else {
                        resource = UnityEngine.Random.Range(0, homebase.maxOreUnlocked + 1);
                    }
                }
                if (homebase.resourceDiscovered[resource]) {
                    resourcePicked = true;
                }
            }
            // Example: with income per second of 100 and a normal asteroid, the base value is
            // 21,000; a resource worth 1 gives 21,000, which falls in the 20,000 to 30,000 band,
            // is multiplied by 0.7 to give 14,700, and is rounded.
            resourceCount = Mathf.Round(baseRewardValue / homebase.resourceBaseValue[resource]);
            //Extra Balancing For Mid-Game Large Values
            if (resourceCount > 10000f && resourceCount <= 20000f) {
                resourceCount *= 0.8f;
            } else if (resourceCount > 20000f && resourceCount <= 30000f) {
                resourceCount *= 0.7f;
            } else if (resourceCount > 30000f) {
                resourceCount *= 0.6f;
            }
            resourceCount = Mathf.Round(resourceCount);
            // A very valuable resource can round down to zero, so at least one unit is always
            // given.
            if (resourceCount == 0f) {
                resourceCount = 1f;
            }
            homebase.resourceCount[resource] += resourceCount;
            asteroidsMined++;
            // The next asteroid is scheduled 600 seconds after this mining.
            nextAsteroidSpawnDate = System.DateTime.Now.AddSeconds(600d);
            StartCoroutine("ResourceAnimation");
            // The spawn routine stops itself after each spawn, so it has to be restarted here for
            // the next asteroid.
            StartCoroutine("AsteroidSpawnRoutine");
            specialAsteroidBool = false;
        }
    }

    /// <summary>
    /// Shows the amount and the resource icon at the mined asteroid's position for 0.8 seconds.
    /// </summary>
    public IEnumerator ResourceAnimation() {

        asteroidResourceBoxObject.SetActive(true);
        asteroidResourceBoxObject.transform.localPosition = asteroidObject[asteroidPicked].transform.localPosition;
        asteroidResourceCountText.text = Converter.Instance.GetNumberIntoString(resourceCount, false, false);
        asteroidResourceImage.sprite = uiManager.resourceSpriteArray[resource];
        yield return new WaitForSeconds(0.8f);
        asteroidResourceBoxObject.SetActive(false);
    }

    /// <summary>
    /// Fades the image out over 0.5 seconds, then hides every slot after 0.7 seconds, so no
    /// asteroid stays on screen.
    /// </summary>
    public IEnumerator AsteroidFade() {
        asteroidImage[asteroidPicked].CrossFadeAlpha(0f, 0.5f, false);
        yield return new WaitForSeconds(0.7f);
        asteroidObject[asteroidPicked].SetActive(false);
        for (int i = 0; i < asteroidObject.Length; i++) {
            asteroidObject[i].SetActive(false);
        }
    }

    public void AsteroidSpawn() {
        // Refreshes allPlanetActualValuePerSec, which is used for the reward value below.
        planets.AllPlanetsValuePerSec();
        specialAsteroidBool = false;
        //Special Asteroid Check
        if (projects.projectUnlockedBool[48]) {
            //10% chance for Special Asteroid
            if (UnityEngine.Random.Range(0, 100) <= 10) {
                // Needs project 48; Range(0, 100) returns 0 to 99, and the check passes for 0 to
                // 10.
                specialAsteroidBool = true;
            }
        }
        // Picks one of three slots and resets its alpha and button, which AsteroidFade had
        // cleared.
        asteroidPicked = UnityEngine.Random.Range(0, 3);
        asteroidObject[asteroidPicked].SetActive(true);
        asteroidImage[asteroidPicked].canvasRenderer.SetAlpha(1f);
        asteroidButton[asteroidPicked].interactable = true;
        if (!specialAsteroidBool) {
            // A normal asteroid is worth 210 seconds of income and gets one of three random
            // sprites.
            baseRewardValue = planets.allPlanetActualValuePerSec * 210f;
            asteroidImage[asteroidPicked].sprite = asteroidSprite[UnityEngine.Random.Range(0, 3)];
        } else {
            //Giving Special Asteroid more value
            baseRewardValue = planets.allPlanetActualValuePerSec * 1900f;
            // The special asteroid is worth 1900 seconds of income and uses its own sprite.
            asteroidImage[asteroidPicked].sprite = asteroidSpecialSprite;
        }
    }

    /// <summary>
    /// Waits 8 seconds first, then checks every 2 seconds; it needs the spawn time to have passed
    /// and at least two unlocked planets.
    /// </summary>
    public IEnumerator AsteroidSpawnRoutine() {
        yield return new WaitForSeconds(8f);
        while (true) {
            if (System.DateTime.Now >= nextAsteroidSpawnDate && homebase.planetsUnlocked > 1) {
                AsteroidSpawn();
                // Ends after one spawn; AsteroidMine starts it again.
                yield break;
            }
            yield return new WaitForSeconds(2f);
        }
    }

	/// <summary>
	/// Started and stopped by name, so the string used must match the coroutine's name.
	/// </summary>
	public void AsteroidSpawnRoutineStarter() {
		StartCoroutine("AsteroidSpawnRoutine");
	}

	public void AsteroidSpawnRoutineStopper() {
		StopCoroutine("AsteroidSpawnRoutine");
	}

	/// <summary>
	/// 200 is below the 210 multiplier used at spawn.
	/// </summary>
	public void RecalculateBaseRewardValue() {
		//Keep value set slighty lower then lowest Asteroid value
		baseRewardValue = planets.allPlanetActualValuePerSec*200;
	}

}
