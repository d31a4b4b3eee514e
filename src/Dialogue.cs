/*
 * Drives Luna's tutorial and hint dialogue. Each line's text, hold time, chaining, skippability,
 * portrait, start delay and shown-before flag sit in parallel arrays at the same index, and
 * currentTextInt selects which line AnimateText plays. DialogueInitialization fills them only once
 * homebase.gdprAcceptedBool is set. AnimateText types a line out, holds it, then either hands over
 * to TextSkip to play the next index or closes the box. Each Tutorial method stops the running
 * line and jumps to a fixed index. StopCoroutine with a name only affects coroutines started with
 * that name, so every call here uses strings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialogue : MonoBehaviour
{
	public Homebase homebase;
	public Planets planets;
	public UIManager uiManager;
	public Prestige prestige;

	public GameObject dialogueBox;
	public Text dialogueText;
	/// <summary>
	/// These parallel arrays are written up to index 29 in DialogueInitialization, so each needs at
	/// least 30 elements.
	/// </summary>
	public string[] textString;
	public int[] textTimer;
	public bool[] stringAfterBool;
	public bool[] textSkippableBool;
	public float[] textTimeDelay;
	public int currentTextInt;
	public bool textAnimatingBool = false;
	public bool dialogueBoxOpenBool = false;

	public bool tutorialCompleteBool1;
	public bool tutorialCompleteBool2;
	public bool tutorialCompleteBool3;
	public bool tutorialCompleteBool4;
	public bool tutorialCompleteBool5;
	public bool tutorialCompleteBool6;
	public bool tutorialCompleteBool7;
	public bool boostTutorialActiveBool;
	public bool dialogueEnabledBool;

	public bool[] lunaEnabledBool;
	/// <summary>
	/// 0 picks the normal sprite, 1 the happy one, and any other value the frustrated one.
	/// </summary>
	public int[] lunaSpriteInt;
	public GameObject lunaObject;
	public Image lunaImage;
	public Sprite lunaNormalSprite;
	public Sprite lunaHappySprite;
	public Sprite lunaFrustratedSprite;

	/// <summary>
	/// Seconds per typed character; AnimateText and TextSkip both set it back to .005.
	/// </summary>
	public float textSpeed = .005f;
	public Transform[] dialogueLocation;

	/// <summary>
	/// Marks each index once it has played so it is not shown again unless dialogueShownOverride is
	/// set. AnimateText clears the override when a line closes the box.
	/// </summary>
	public bool[] dialogueShownSaveBool;
	public bool dialogueShownOverride;

	public WaitForSeconds timer0 = new WaitForSeconds(1.0f);

	public Color textColorNormal;
	public Color textColorInvisible;

	public void DialogueInitialization()
	{
		// Without GDPR acceptance the arrays stay unfilled and dialogueEnabledBool stays unset, so
		// AnimateText plays nothing.
		if(homebase.gdprAcceptedBool)
		{
			dialogueEnabledBool = true;

			textString[0] = "So this is our new mothership. I suppose it will do, time to start mining!";
			textTimer[0] = 5;
			stringAfterBool[0] = true;
			textSkippableBool[0] = true;
			lunaEnabledBool[0] = true;

        	textString[1] = "There's a few nearby planets, start by founding the planet to the upper left";
        	// A hold of 10000 seconds keeps this instruction up until a Tutorial method replaces
        	// it after the player acts.
        	textTimer[1] = 10000;
			stringAfterBool[1] = false;
			textSkippableBool[1] = false;
			lunaEnabledBool[1] = true;

        	textString[2] = "Looks like this planet has plenty of copper ore. We're starting to mine it slowly, and our ship is transporting the ore back";
        	textTimer[2] = 6;
			stringAfterBool[2] = true;
			textSkippableBool[2] = true;
			lunaEnabledBool[2] = true;

	        textString[3] = "Let's start by upgrading the mining or shipping capabilities. I'll leave that up to you";
	        textTimer[3] = 5;
			stringAfterBool[3] = true;
			// Chained but not skippable: when AnimateText calls TextSkip for this line, TextSkip
			// does nothing, so the box stays open after the hold.
			textSkippableBool[3] = false;
			lunaEnabledBool[3] = true;

	        textString[4] = "Now tap the mothership so we can sell the resources we just gathered";
	        textTimer[4] = 10000;
			stringAfterBool[4] = false;
			textSkippableBool[4] = false;
			lunaEnabledBool[4] = true;

			textString[5] = "Sell the copper ore you gathered. Select the ore, adjust the slider to the amount you wish to sell, then tap sell";
	        textTimer[5] = 10000;
			stringAfterBool[5] = false;
			textSkippableBool[5] = false;
			lunaEnabledBool[5] = true;

			textString[6] = "Excellent, now we can upgrade the mine and ship further!";
			textTimer[6] = 5;
			stringAfterBool[6] = false;
			textSkippableBool[6] = true;
			lunaEnabledBool[6] = true;
			lunaSpriteInt[6] = 1;

			textString[7] = "You should try to keep speed and cargo matched with your mining rate. If ores start stockpiling on your planet, you need to upgrade your shipping capacity";
			textTimer[7] = 6;
			stringAfterBool[7] = true;
			textSkippableBool[7] = true;
			lunaEnabledBool[7] = true;

			textString[8] = "We should start looking into projects, tap the new projects button on the bottom to take a look";
			textTimer[8] = 5;
			stringAfterBool[8] = false;
			textSkippableBool[8] = true;
			textTimeDelay[8] = 0.2f;
			lunaEnabledBool[8] = true;
			
			textString[9] = "Lets check out boosts, tap the boost button on the bottom";
			textTimer[9] = 5;
			stringAfterBool[9] = true;
			textSkippableBool[9] = true;
			lunaEnabledBool[9] = true;
			textTimeDelay[9] = 1f;

			textString[10] = "Boosts typically cost dark matter (purple orb). You'll find ways to earn dark matter as you progress";
			textTimer[10] = 5;
			stringAfterBool[10] = false;
			textSkippableBool[10] = true;
			lunaEnabledBool[10] = true;

			textString[12] = "Tap any planet so we can hire a manager";
			textTimer[12] = 5;
			stringAfterBool[12] = false;
			textSkippableBool[12] = true;
			lunaEnabledBool[12] = true;
			textTimeDelay[12] = 0.8f;

			textString[13] = "Fantastic! Assigning managers to our planets will provide a boost in our production";
			textTimer[13] = 5;
			stringAfterBool[13] = false;
			textSkippableBool[13] = true;
			lunaEnabledBool[13] = true;
			lunaSpriteInt[13] = 1;
			textTimeDelay[13] = 1f;

			textString[14] = "Your galaxy is worth over $10 Mil. I would consider selling it soon for 'credits'";
			textTimer[14] = 5;
			stringAfterBool[14] = false;
			textSkippableBool[14] = true;
			lunaEnabledBool[14] = true;

			textString[15] = "Your galaxy is worth over $1 Bil. If things seem to be moving slow, I would consider selling it soon for 'credits'";
			textTimer[15] = 5;
			stringAfterBool[15] = false;
			textSkippableBool[15] = true;
			lunaEnabledBool[15] = true;

			textString[16] = "Now you can tap asteroids to mine them for ore";
			textTimer[16] = 5;
			stringAfterBool[16] = false;
			textSkippableBool[16] = true;
			lunaEnabledBool[16] = true;
			textTimeDelay[16] = 1f;

			textString[17] = "We've assigned a lesser mind to take care of your previous galaxy now that it's up and running";
			textTimer[17] = 5;
			stringAfterBool[17] = true;
			textSkippableBool[17] = true;
			lunaEnabledBool[17] = true;
			textTimeDelay[17] = 2f;

			textString[18] = "The Ark awarded you credits for your hard work. Use them to construct rooms in your mothership";
			textTimer[18] = 5;
			stringAfterBool[18] = false;
			textSkippableBool[18] = true;
			lunaEnabledBool[18] = true;
			lunaSpriteInt[18] = 1;

			textString[19] = "Your ships will automatically prioritize the highest value ore if there isn't enough cargo to hold them all";
			textTimer[19] = 6;
			stringAfterBool[19] = false;
			textSkippableBool[19] = true;
			lunaEnabledBool[19] = true;
			textTimeDelay[19] = 4f;

			textString[20] = "A new challenge will be available 3 days after completing one";
			textTimer[20] = 5;
			stringAfterBool[20] = false;
			textSkippableBool[20] = true;
			lunaEnabledBool[20] = true;
			textTimeDelay[20] = 2f;

			textString[21] = "Smelting your ores will convert them to alloys, which are far more valuable.";
			textTimer[21] = 5;
			stringAfterBool[21] = true;
			textSkippableBool[21] = true;
			lunaEnabledBool[21] = true;
			textTimeDelay[21] = 2f;

			textString[22] = "Your smelter will automatically start smelting when you have enough ore and continue working even while you're away";
			textTimer[22] = 5;
			stringAfterBool[22] = false;
			textSkippableBool[22] = true;
			lunaEnabledBool[22] = true;
			textTimeDelay[22] = 0f;

			textString[23] = "Now you can see detailed stats for your resources. Check out the new button in the resource panel";
			textTimer[23] = 5;
			stringAfterBool[23] = false;
			textSkippableBool[23] = true;
			lunaEnabledBool[23] = true;
			textTimeDelay[23] = 1f;

			textString[24] = "Planets will now make requests for resources. Try tapping the colonization icon above one of your planets";
			textTimer[24] = 5;
			stringAfterBool[24] = false;
			textSkippableBool[24] = true;
			lunaEnabledBool[24] = true;
			textTimeDelay[24] = 1f;

			textString[25] = "Don't worry, cancelling or switching recipes for a smelt will return whatever resources you spent on it";
			textTimer[25] = 5;
			stringAfterBool[25] = false;
			textSkippableBool[25] = true;
			lunaEnabledBool[25] = true;
			textTimeDelay[25] = 1f;

			textString[26] = "If your ship speed is ridiculously fast, it's shown as a beam and resources are tranferred once per second in larger groups";
			textTimer[26] = 6;
			stringAfterBool[26] = false;
			textSkippableBool[26] = true;
			lunaEnabledBool[26] = true;
			textTimeDelay[26] = 1f;

			textString[27] = "Check out your new beacon by your mothership";
			textTimer[27] = 5;
			stringAfterBool[27] = false;
			textSkippableBool[27] = true;
			lunaEnabledBool[27] = true;
			textTimeDelay[27] = 1f;

			textString[28] = "Try tapping and holding a resource to toggle it to 'auto sell'";
			textTimer[28] = 6;
			stringAfterBool[28] = false;
			textSkippableBool[28] = true;
			lunaEnabledBool[28] = true;
			textTimeDelay[28] = 1f;

			textString[29] = "Don't forget, you can toggle a resource to 'auto sell' by tapping and holding it";
			textTimer[29] = 6;
			stringAfterBool[29] = false;
			textSkippableBool[29] = true;
			lunaEnabledBool[29] = true;
			textTimeDelay[29] = 1f;

			// The opening tutorial runs only on a first play, with no galaxy sold and the first
			// planet still locked.
			if(dialogueEnabledBool && prestige.galaxiesSold == 0 && planets.planetUnlocked[0] == false)
			{
				Tutorial1();
			}
		}
	}

	public IEnumerator AnimateText()
	{
		if(dialogueEnabledBool)
		{
			// A line that has already played is skipped entirely, and the box and flags are left
			// as they were.
			if(dialogueShownSaveBool[currentTextInt] == false || dialogueShownOverride == true)
			{
				yield return new WaitForSeconds(textTimeDelay[currentTextInt]);

				if(lunaEnabledBool[currentTextInt])
				{
					lunaObject.SetActive(true);
					if(lunaSpriteInt[currentTextInt] == 0)
					{
						lunaImage.sprite = lunaNormalSprite;
					}
					else if(lunaSpriteInt[currentTextInt] == 1)
					{
						lunaImage.sprite = lunaHappySprite;
					}
					else
					{
						lunaImage.sprite = lunaFrustratedSprite;
					}
				}
				else
				{
					lunaObject.SetActive(false);
				}

				dialogueBox.SetActive(true);
				dialogueBoxOpenBool = true;
				textAnimatingBool = true;

				// Marked before typing, so stopping the line midway still counts it as shown.
				dialogueShownSaveBool[currentTextInt] = true;
				
				// i runs up to Length inclusive so the last step shows the whole string: for "Hi"
				// the box shows "", then "H", then "Hi".
				for(int i = 0; i < textString[currentTextInt].Length + 1; i++)
				{
					dialogueText.text = textString[currentTextInt].Substring(0,i);
					yield return new WaitForSeconds(textSpeed);
				}
				textAnimatingBool = false;
				textSpeed = .005f;

				// textTimer is in seconds. After it, a chained line goes through TextSkip, so
				// skippability also decides whether the chain continues.
				yield return new WaitForSeconds(textTimer[currentTextInt]);
				if(stringAfterBool[currentTextInt] == true)
				{
					TextSkip();
				}
				else if(stringAfterBool[currentTextInt] == false)
				{
					dialogueBox.SetActive(false);
					dialogueBoxOpenBool = false;
					dialogueShownOverride = false;
				}
			}
		}
	}

	public void AnimateTextStart()
	{
		StartCoroutine("AnimateTextStartDelayCheck");
	}

	/// <summary>
	/// Polls once a second until the box is closed, so a queued line does not cut into one on
	/// screen. It depends on dialogueBoxOpenBool being cleared, which only the closing branches of
	/// AnimateText and TextSkip do.
	/// </summary>
	public IEnumerator AnimateTextStartDelayCheck()
	{
		while(dialogueBoxOpenBool == true)
		{
			yield return new WaitForSeconds(1f);
		}
        StartCoroutine("AnimateText");
	}

	public void TextSkip()
	{
		// Non-skippable lines are never advanced or closed here; for them, a tap while typing only
		// sets the speed.
		if(textSkippableBool[currentTextInt] == true)
		{
			// Once typing has finished, the line's coroutine is stopped, then the next index plays
			// if the line is chained, or the box closes.
			if(textAnimatingBool == false)
			{
				StopCoroutine("AnimateText");
				if(stringAfterBool[currentTextInt] == true)
				{
					// Advancing by one means chained lines must sit at consecutive indices, for
					// example 2 then 3, 7 then 8, or 21 then 22.
					currentTextInt = currentTextInt + 1;
					StartCoroutine("AnimateText");
				}
				else if(stringAfterBool[currentTextInt] == false)
				{
					dialogueBox.SetActive(false);
					dialogueBoxOpenBool = false;
					StopCoroutine("AnimateText");
				}
			}
			else
			{
				// A tap during typing sets the per-character delay to .005, the same value it
				// starts with.
				textSpeed = .005f;
			}
		}
		else
		{
			if(textAnimatingBool == true)
			{
				textSpeed = .005f;
			}
		}
	}

	public void Tutorial1()
	{	
		StartCoroutine("Tutorial1Delay");
		uiManager.homePlanetButton.interactable = false;
		uiManager.bottomBarButton[0].interactable = false;
		uiManager.bottomBarButtonImage[0].sprite = uiManager.bottomBarInactiveButtonSprite;
		uiManager.bottomBarActiveIcon[0].SetActive(false);
		uiManager.bottomBarInactiveIcon[0].SetActive(true);
	}

	public IEnumerator Tutorial1Delay()
	{
		yield return new WaitForSeconds(1.5f);
		currentTextInt = 0;
        StartCoroutine("AnimateText");
	}

	public void Tutorial2()
	{
		if(homebase.planetsUnlocked == 0 && prestige.galaxiesSold == 0 && tutorialCompleteBool1 == false)
		{
			tutorialCompleteBool1 = true;
			StopCoroutine("AnimateText");
			currentTextInt = 2;
        	StartCoroutine("AnimateText");
        	StartCoroutine("Tutorial2Checker");
        	uiManager.homePlanetButton.interactable = true;
			uiManager.bottomBarButton[0].interactable = true;
			uiManager.bottomBarButtonImage[0].sprite = uiManager.bottomBarActiveButtonSprite;
			uiManager.bottomBarActiveIcon[0].SetActive(true);
			uiManager.bottomBarInactiveIcon[0].SetActive(false);
		}
	}

	public IEnumerator Tutorial2Checker()
	{
		yield return new WaitForSeconds(19.0f);
		while(true)
		{
			if(homebase.resourceCount[0] > 0)
			{
				if(planets.miningSpeedLevel[0] > 1 || planets.cargoLevel[0] > 1 || planets.speedLevel[0] > 1)
				{
					if(tutorialCompleteBool2 == false)
					{
						StopCoroutine("AnimateText");
						currentTextInt = 4;
				        StartCoroutine("AnimateText");
				        tutorialCompleteBool2 = true;
				        uiManager.bottomBarButton[0].interactable = true;
				        break;
				    }
				}
			}
			yield return timer0;
		}
	}

	public void Tutorial3()
	{
		if(tutorialCompleteBool3 == false && homebase.planetsUnlocked > 0 && prestige.galaxiesSold == 0)
		{
			StopCoroutine("Tutorial2Checker");
			StopCoroutine("AnimateText");
			currentTextInt = 5;
			StartCoroutine("AnimateText");
			tutorialCompleteBool3 = true;
		}
	}

	public void Tutorial4()
	{
		if(tutorialCompleteBool4 == false)
		{
			StopCoroutine("AnimateText");
			currentTextInt = 6;
			StartCoroutine("AnimateText");
			tutorialCompleteBool4 = true;
		}
	}

	public void Tutorial5()
	{
		if(tutorialCompleteBool5 == false)
		{
		}
	}
}
