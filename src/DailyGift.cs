/*
 * Runs a seven-day reward cycle. Start derives the next-gift time from the last collection and
 * starts a coroutine that checks every five seconds whether the gift button should appear.
 * DailyGiftClaim pays the current day's reward through DailyGiftReward, marks that day's cover,
 * advances or wraps the day counter and restarts the 24-hour wait. The day counter, collection
 * count and the two times are plain fields that these methods share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyGift : MonoBehaviour
{
	public SaveLoad saveLoad;
	public Boosts boosts;
	public Planets planets;
	public Homebase homebase;
	public UIManager uiManager;
	public Sounds sounds;
	public Managers managers;
	public Prestige prestige;
	public Tasks tasks;
	public Beacon beacon;

	public int dailyGiftsCollected;
	public int dailyGiftDay;
	public bool dailyGiftReadyBool = false;

	public DateTime dailyGiftLastCollectedTime;
	public TimeSpan dailyGiftNextGiftTimespan;
	public DateTime dailyGiftNextGiftAvailableTime;

	public WaitForSeconds timer = new WaitForSeconds(5.0f);
	public GameObject tokenRewardTextObject;

	
    // Start is called before the first frame update
    void Start()
    {
        // A day of 0 is treated as day 1, so the reward table and the cover index (day - 1) start
        // in range.
        if(dailyGiftDay == 0)
        {
        	dailyGiftDay = 1;
        }
        dailyGiftNextGiftAvailableTime = dailyGiftLastCollectedTime.AddHours(24);
		StartCoroutine("DailyRewardCheckRoutine");
    }

    public IEnumerator DailyRewardCheckRoutine()
    {
    	while(true)
    	{
			DailyRewardReadyCheck();
    		yield return timer;
    	}
    }

    public void DailyRewardReadyCheck()
    {
    	// Until a gift has been collected, each check moves the next time 3 seconds into the past,
    	// so the first gift is ready as soon as tasks.taskComplete[5] is true.
    	if(dailyGiftsCollected == 0)
		{
			dailyGiftNextGiftAvailableTime = DateTime.Now.AddSeconds(-3);
		}
    	// dailyGiftReadyBool stops each five-second check from showing the button again until a
    	// claim clears the flag.
    	if (DateTime.Now > dailyGiftNextGiftAvailableTime && dailyGiftReadyBool == false && tasks.taskComplete[5] == true)
        {
        	dailyGiftReadyBool = true;
			uiManager.dailyGiftButtonObject.SetActive(true);
        }
    }

	public void DailyGiftClaim()
	{
        // The reward uses the day before it is advanced below.
        DailyGiftReward();
        // Days 1 to 6 cover their slot (day 1 -> dailyGiftCover[0]) and step on. Day 7 pays 50
        // dark matter, wraps to 1 and plays StartNewWeek, which clears all seven covers.
        if(dailyGiftDay <= 6)
        {
            uiManager.dailyGiftCover[dailyGiftDay-1].SetActive(true);
            dailyGiftDay = dailyGiftDay + 1;
        }
        else
        {
            dailyGiftDay = 1;
            StartCoroutine("StartNewWeek");
        }
        dailyGiftsCollected = dailyGiftsCollected + 1;
		sounds.Sound0();
		dailyGiftLastCollectedTime = DateTime.Now;
		dailyGiftNextGiftAvailableTime = dailyGiftLastCollectedTime.AddHours(24);
    	uiManager.dailyGiftButtonObject.SetActive(false);
    	dailyGiftReadyBool = false;
		uiManager.dailyGiftClaimButton.interactable = false; 
	}

	public void DailyGiftReward()
	{
		// Days 1, 3 and 5 and the else branch (day 7, and any day above 6) give 10, 20, 30 and 50
		// dark matter. Days 2 and 6 add a free boost to slots 2 and 0, and day 4 adds a free
		// manager.
		if(dailyGiftDay == 1)
        {
        	homebase.darkMatter = homebase.darkMatter + 10;
        	uiManager.DarkMatterUpdate();
        }
        else if(dailyGiftDay == 2)
        {
        	boosts.freeBoostsRemaining[2] = boosts.freeBoostsRemaining[2] + 1;
        }
        else if(dailyGiftDay == 3)
        {
        	homebase.darkMatter = homebase.darkMatter + 20;
        	uiManager.DarkMatterUpdate();
        }
        else if(dailyGiftDay == 4)
        {
			managers.freeManagers[0] = managers.freeManagers[0] + 1;
			managers.managersHiredTotal = managers.managersHiredTotal + 1;
        }
        else if(dailyGiftDay == 5)
        {
        	homebase.darkMatter = homebase.darkMatter + 30;
        	uiManager.DarkMatterUpdate();
        }
        else if(dailyGiftDay == 6)
        {
            boosts.freeBoostsRemaining[0] = boosts.freeBoostsRemaining[0] + 1;
        }
        else
        {
        	homebase.darkMatter = homebase.darkMatter + 50;
        	uiManager.DarkMatterUpdate();
        }

        // The 25 tokens come on top of every day's reward.
        if(homebase.disableAdsUnlockedBool)
        {
            beacon.tokens = beacon.tokens + 25;
        }
	}

	public void DailyGiftFirstTime()
	{
		dailyGiftNextGiftAvailableTime = DateTime.Now;
	}

	public void DailyGiftTimeForward()
	{
		// Moving the last collection back a day makes the next gift due at the old collection
		// time, which cuts the remaining wait by 24 hours.
		dailyGiftLastCollectedTime = dailyGiftLastCollectedTime.AddHours(-24);
		dailyGiftNextGiftAvailableTime = dailyGiftLastCollectedTime.AddHours(24);
	}

	public IEnumerator StartNewWeek()
	{
        // Cover 6 is shown first because DailyGiftClaim only covers slots 0 to 5. All seven are
        // then hidden from last to first, one every 0.2 seconds.
        uiManager.dailyGiftCover[6].SetActive(true);
        yield return new WaitForSeconds(1f);
        for(int i = 6; i >= 0; i--)
        {
            uiManager.dailyGiftCover[i].SetActive(false);
            sounds.Sound1();
            yield return new WaitForSeconds(.2f);
        }
	}
}
