/*
 * Runs a set of player tasks stored as parallel arrays indexed by task id. TasksInitialization
 * fills each task's text, target and reward; the ids form four chains (0-24, 30-51, 60-69, 80-92),
 * and NewTask never steps past the end of a chain. A task is listed only while taskReady is true.
 * CheckTasksProgress, polled every 3 seconds, reads game state from the other scripts into the
 * progress arrays, marks completions and rebuilds panelTaskInt, the map from panel slot to task
 * id. TaskPanelUpdate draws the open panel from that map, and ClaimReward pays the selected task,
 * then NewTask readies the next id and fires one-off unlocks at fixed steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tasks : MonoBehaviour
{
    [Header("-Scripts-")]
    public UIManager uiManager; //UI Manager to deal with currency updates
    public Homebase homebase; //Reference to Homebase script
    public Sounds sounds; //Reference to Sounds script
    public Prestige prestige; //Reference to Prestige Script
    public Projects projects; //Reference to Projects script
    public Planets planets; //Reference to Planets script
    public Colonize colonize; //Reference to Colonize script
    public Managers managers; //Reference to Managers script
    public Smelting smelting; //Reference to Smelting script
    public Crafting crafting; //Reference to Crafting script

    public DailyGift dailyGift;
    public Dialogue dialogue;

    [Header("-Tasks-")]
    public float[] taskRewardCashAmount;
    /// <summary>
    /// Dark matter paid instead of cash when taskRewardIsDarkMatter is set for the same index.
    /// </summary>
    public int[] taskRewardDarkMatterAmount;
    /// <summary>
    /// True while a task is in the player's current list. CalculateTasksAvailable counts these
    /// flags, and CheckTasksProgress evaluates only tasks that have them set.
    /// </summary>
    public bool[] taskReady;
    /// <summary>
    /// Set once progress reaches the target. Nothing in this class sets it back to false, so a task
    /// stays complete even if its progress value later drops.
    /// </summary>
    public bool[] taskComplete;
    /// <summary>
    /// Set by ClaimReward. On load, TasksInitialization uses it to take claimed tasks out of the
    /// ready list.
    /// </summary>
    public bool[] taskRewardClaimed;
    public bool[] taskRewardIsDarkMatter;
    public string[] taskDescriptionString;
    public float[] taskCurrentProgress; //For normal subtraction from previous
    public float[] taskMaxProgress; //For normal subtraction from previous
    /// <summary>
    /// Progress fraction passed straight to the tile slider. It is not clamped here, so it can
    /// exceed 1 once the target is passed.
    /// </summary>
    public float[] taskCurrentProgressPercent;
    public float[] taskCurrentProgress2; //For subtracting from previous when user clicks sink galaxy
    public float[] taskMaxProgress2; // for tasks that increase out of user control, make max value = current value first, then add to it after, use this number as max value
    public float[] taskRewardCashAmount2;
    /// <summary>
    /// When set, completion is judged on taskCurrentProgress2 instead of taskCurrentProgress, and
    /// TaskPanelUpdate copies that value into taskCurrentProgress for display.
    /// </summary>
    public bool[] taskVariableProgressBool; //to return the max progress back to .maxprogress();
    /// <summary>
    /// When set, the target is taskMaxProgress2 instead of taskMaxProgress. Only task 11 sets this
    /// in TasksInitialization.
    /// </summary>
    public bool[] taskVariableMaxProgressBool;
    public bool[] tasksVariableRewardCashAmountBool;
    /// <summary>
    /// Selects the slider text format in TaskPanelUpdate. Types 0 and 1 both print whole numbers, 2
    /// prints dollar amounts through Converter, and any other value (3, used by task 16) prints two
    /// decimals.
    /// </summary>
    public int[] taskProgressType;
    /// <summary>
    /// Maps a panel slot to a task id and is rebuilt in ascending id order by every
    /// CheckTasksProgress pass. For example, with tasks 5, 30 and 80 ready, slots 0 to 2 hold 5, 30
    /// and 80.
    /// </summary>
    public int[] panelTaskInt;
    /// <summary>
    /// Number of ready tasks, which is also the number of tiles TaskPanelUpdate turns on.
    /// </summary>
    public int tasksAvailable;
    /// <summary>
    /// Number of ready tasks whose target is met, shown on the top-right badge. Claimed tasks are
    /// not ready, so they never add to it.
    /// </summary>
    public int taskRewardsReady;
    public bool newTaskAcknowledgedBool;

    /// <summary>
    /// These UI arrays are indexed by panel slot, not by task id. Each needs at least as many
    /// entries as the most tasks that can be ready at once.
    /// </summary>
    public Slider[] taskSlider;
    public Text[] taskSliderText;
    public Text[] taskDescriptionText;
    public Text[] taskRewardText;
    public Button[] taskButton;
    public GameObject[] taskTileObject;
    public GameObject[] taskRewardImageObject;
    public GameObject topRightTaskIconObject;
    public GameObject topRightTaskIconDotObject;
    public Text topRightTaskIconDotText;
    public GameObject taskPanel;
    /// <summary>
    /// Keeps TaskPanelUpdateFunction looping. TaskPanelClose clears it, so the loop ends at its
    /// next check.
    /// </summary>
    public bool taskPanelOpenBool;
    public GameObject newTaskTextObject;
    public GameObject taskHelpArrowObject;

    /// <summary>
    /// Shared scratch value. ClaimReward stores the claimed task id here for NewTask to read, and
    /// CheckTasksProgress resets it to 0 and reuses it as the next free panel slot.
    /// </summary>
    public int tempInt;
    /// <summary>
    /// Id of the task NewTask readies, always one past tempInt.
    /// </summary>
    public int tempInt2;
    
    /// <summary>
    /// Fills the static task table, then rebuilds readiness from the claim and completion flags the
    /// arrays already hold. It reads homebase and prestige and ends by recounting tasksAvailable.
    /// Every task array must have at least 93 entries, because the highest id used is 92.
    /// </summary>
    public void TasksInitialization()
    {

        

        

        //Tasks

        //Iron Mine

        taskDescriptionString[0] = "Gather 50 iron ore";
        // Compared against homebase.resourceGatheredTotal[1] in CheckTasksProgress.
        taskMaxProgress[0] = 50f;
        taskRewardCashAmount[0] = 100f;
        // Type 1 is a count, shown as whole numbers such as 12 / 50.
        taskProgressType[0] = 1;

        taskDescriptionString[1] = "Unlock planet 3";
        taskMaxProgress[1] = 1f;
        taskRewardCashAmount[1] = 200f;
        // Type 0 marks yes/no tasks. Their progress is only ever 0 or 1, so the target is 1.
        taskProgressType[1] = 0;

        taskDescriptionString[2] = "Research 'Management'";
        taskMaxProgress[2] = 1f;
        taskRewardCashAmount[2] = 250f;
        taskProgressType[2] = 0;

        taskDescriptionString[3] = "Assign a manager to a planet";
        taskMaxProgress[3] = 1f;
        taskRewardDarkMatterAmount[3] = 20;
        taskProgressType[3] = 0;
        // ClaimReward checks this flag to pay taskRewardDarkMatterAmount instead of a cash amount.
        taskRewardIsDarkMatter[3] = true;

        taskDescriptionString[4] = "Research 'Smelter'";
        taskMaxProgress[4] = 1f;
        taskRewardCashAmount[4] = 400f;
        taskProgressType[4] = 0;

        taskDescriptionString[5] = "Collect 100 lead ore";
        taskMaxProgress[5] = 100f;
        taskRewardCashAmount[5] = 500f;
        taskProgressType[5] = 1;

        taskDescriptionString[6] = "Research 'Telescope 1'";
        taskMaxProgress[6] = 1f;
        taskRewardDarkMatterAmount[6] = 10;
        taskProgressType[6] = 0;
        taskRewardIsDarkMatter[6] = true;

        taskDescriptionString[7] = "Upgrade planets 20 more times";
        taskMaxProgress[7] = 20f;
        taskRewardCashAmount[7] = 1000f;
        taskProgressType[7] = 1;
        // Progress for this task is taken from taskCurrentProgress2. This class never writes that
        // array, so CheckTasksProgress has no branch for this id. The same holds for every task
        // that sets taskVariableProgressBool: 7, 13, 14, 18, 20, 22, 42, 44 and 46.
        taskVariableProgressBool[7] = true;

        taskDescriptionString[8] = "Research 'Colonization'";
        taskMaxProgress[8] = 1f;
        taskRewardCashAmount[8] = 2500f;
        taskProgressType[8] = 0;

        taskDescriptionString[9] = "Colonize a planet";
        taskMaxProgress[9] = 1f;
        taskRewardCashAmount[9] = 4000f;
        taskProgressType[9] = 1;

        taskDescriptionString[10] = "Unlock 7 planets";
        taskMaxProgress[10] = 7f;
        taskRewardDarkMatterAmount[10] = 10;
        taskProgressType[10] = 1;
        taskRewardIsDarkMatter[10] = true;

        // There is no fixed target here. NewTask sets taskMaxProgress2[11] to 1.15 times the
        // galaxy value when task 11 is offered. For example, a value of 20,000 gives a target of
        // 23,000.
        taskDescriptionString[11] = "Increase galaxy value by 15%";
        taskRewardCashAmount[11] = 7500f;
        taskProgressType[11] = 2;
        taskVariableMaxProgressBool[11] = true;

        taskDescriptionString[12] = "Research 'Telescope 2'";
        taskMaxProgress[12] = 1f;        
        taskRewardCashAmount[12] = 10000f;
        taskProgressType[12] = 0;

        taskDescriptionString[13] = "Sell $100,000 worth of alloys";
        taskMaxProgress[13] = 100000f;
        taskRewardCashAmount[13] = 20000f;
        taskProgressType[13] = 2;
        taskVariableProgressBool[13] = true;

        taskDescriptionString[14] = "Complete a new research project";
        taskMaxProgress[14] = 1f;
        taskRewardDarkMatterAmount[14] = 10;
        taskProgressType[14] = 1;
        taskRewardIsDarkMatter[14] = true;
        taskVariableProgressBool[14] = true;

        taskDescriptionString[15] = "Colonize or upgrade colonies 3 times";
        // Reads the same colonizeUpgradeTotalCount as task 9, so the colonization that finished
        // task 9 also counts toward these 3.
        taskMaxProgress[15] = 3;
        taskRewardCashAmount[15] = 30000f;
        taskProgressType[15] = 1;

        taskDescriptionString[16] = "Have a mine rate of 25 on any planet";
        taskMaxProgress[16] = 25f;
        taskRewardCashAmount[16] = 40000f;
        // Type 3 prints two decimals. Progress is the highest current mine rate across planets.
        taskProgressType[16] = 3;

        taskDescriptionString[17] = "Research 'Telescope 4'";
        taskMaxProgress[17] = 1f;
        taskRewardDarkMatterAmount[17] = 10;
        taskProgressType[17] = 0;
        taskRewardIsDarkMatter[17] = true;

        taskDescriptionString[18] = "Spend 15 tokens on the beacon";
        taskMaxProgress[18] = 15;
        taskRewardDarkMatterAmount[18] = 10;
        taskProgressType[18] = 1;
        taskRewardIsDarkMatter[18] = true;
        taskVariableProgressBool[18] = true;

        taskDescriptionString[19] = "Research 'Advanced Furnace'";
        taskMaxProgress[19] = 1;
        taskRewardDarkMatterAmount[19] = 10;
        taskProgressType[19] = 0;
        taskRewardIsDarkMatter[19] = true;

        taskDescriptionString[20] = "Upgrade planets 25 more times";
        taskMaxProgress[20] = 25f;
        taskRewardDarkMatterAmount[20] = 5;
        taskProgressType[20] = 1;
        taskRewardIsDarkMatter[20] = true;
        taskVariableProgressBool[20] = true;

        taskDescriptionString[21] = "Research 'Telescope 6'";
        taskMaxProgress[21] = 1;
        taskRewardDarkMatterAmount[21] = 15;
        taskProgressType[21] = 0;
        taskRewardIsDarkMatter[21] = true;

        taskDescriptionString[22] = "Spend 25 tokens on the beacon";
        taskMaxProgress[22] = 25f;
        taskRewardDarkMatterAmount[22] = 15;
        taskProgressType[22] = 1;
        taskRewardIsDarkMatter[22] = true;
        taskVariableProgressBool[22] = true;

        taskDescriptionString[23] = "Research 'Telescope 8'";
        taskMaxProgress[23] = 1f;
        taskRewardDarkMatterAmount[23] = 15;
        taskProgressType[23] = 0;
        taskRewardIsDarkMatter[23] = true;

        taskDescriptionString[24] = "Research 'Telescope 10'";
        taskMaxProgress[24] = 1f;
        taskRewardDarkMatterAmount[24] = 15;
        taskProgressType[24] = 0;
        taskRewardIsDarkMatter[24] = true;

        



        //Smelting + Crafting

        taskDescriptionString[30] = "Smelt a copper bar";
        // First task of the smelting chain. NewTask offers it when task 4 is claimed.
        taskMaxProgress[30] = 1f;
        taskRewardCashAmount[30] = 400f;
        taskProgressType[30] = 1;

        taskDescriptionString[31] = "Smelt an iron bar";
        taskMaxProgress[31] = 1f;
        taskRewardCashAmount[31] = 1000f;
        taskProgressType[31] = 1;

        taskDescriptionString[32] = "Unlock the crafter";
        taskMaxProgress[32] = 1f;
        taskRewardCashAmount[32] = 1500f;
        taskProgressType[32] = 0;

        taskDescriptionString[33] = "Craft 3 copper wire";
        taskMaxProgress[33] = 3f;
        taskRewardCashAmount[33] = 2000f;
        taskProgressType[33] = 1;

        taskDescriptionString[34] = "Craft 5 lead bars";
        taskMaxProgress[34] = 5f;
        taskRewardCashAmount[34] = 3000f;
        taskProgressType[34] = 1;

        taskDescriptionString[35] = "Sell $30,000 worth of copper bar";
        taskMaxProgress[35] = 30000;
        taskRewardCashAmount[35] = 4000f;
        taskProgressType[35] = 2;

        taskDescriptionString[36] = "Build a 2nd smelter";
        taskMaxProgress[36] = 1f;
        taskRewardCashAmount[36] = 10000f;
        taskProgressType[36] = 0;

        taskDescriptionString[37] = "Craft a battery";
        taskMaxProgress[37] = 1f;
        taskRewardCashAmount[37] = 15000f;
        taskProgressType[37] = 1;

        taskDescriptionString[38] = "Smelt 5 silicon bar";
        taskMaxProgress[38] = 5f;
        taskRewardCashAmount[38] = 20000f;
        taskProgressType[38] = 1;

        taskDescriptionString[39] = "Craft a hammer";
        taskMaxProgress[39] = 1f;
        taskRewardCashAmount[39] = 30000f;
        taskProgressType[39] = 1;

        taskDescriptionString[40] = "Craft 25 iron nails";
        taskMaxProgress[40] = 25f;
        taskRewardCashAmount[40] = 50000f;
        taskProgressType[40] = 1;

        taskDescriptionString[41] = "Craft 3 glass";
        taskMaxProgress[41] = 3f;
        taskRewardCashAmount[41] = 75000f;
        taskProgressType[41] = 1;

        taskDescriptionString[42] = "Sell $500,000 worth of items";
        taskMaxProgress[42] = 500000f;
        taskRewardCashAmount[42] = 80000f;
        taskProgressType[42] = 2;
        taskVariableProgressBool[42] = true;

        taskDescriptionString[43] = "Build a 2nd crafter";
        // The target is 2 because progress is the crafting script's total count, which includes
        // the first crafter.
        taskMaxProgress[43] = 2f;
        taskRewardDarkMatterAmount[43] = 10;
        taskProgressType[43] = 1;
        taskRewardIsDarkMatter[43] = true;

        taskDescriptionString[44] = "Smelt 200 more alloys";
        taskMaxProgress[44] = 200f;
        taskRewardCashAmount[44] = 100000f;
        taskProgressType[44] = 1;
        taskVariableProgressBool[44] = true;

        taskDescriptionString[45] = "Craft 3 circuits";
        taskMaxProgress[45] = 3f;
        taskRewardCashAmount[45] = 150000f;
        taskProgressType[45] = 1;

        taskDescriptionString[46] = "Sell $750,000 worth of alloys";
        taskMaxProgress[46] = 750000f;
        taskRewardCashAmount[46] = 175000f;
        taskProgressType[46] = 2;
        taskVariableProgressBool[46] = true;

        taskDescriptionString[47] = "Craft 3 Lense";
        taskMaxProgress[47] = 3f;
        taskRewardCashAmount[47] = 200000f;
        taskProgressType[47] = 1;

        taskDescriptionString[48] = "Smelt 50 aluminum alloy";
        taskMaxProgress[48] = 50f;
        taskRewardCashAmount[48] = 200000f;
        taskProgressType[48] = 1;

        taskDescriptionString[49] = "Craft 3 lasers";
        taskMaxProgress[49] = 3f;
        taskRewardCashAmount[49] = 300000f;
        taskProgressType[49] = 1;

        taskDescriptionString[50] = "Smelt 50 silver alloy";
        taskMaxProgress[50] = 50f;
        taskRewardCashAmount[50] = 300000f;
        taskProgressType[50] = 1;

        taskDescriptionString[51] = "Craft 3 basic computers";
        taskMaxProgress[51] = 3f;
        taskRewardCashAmount[51] = 350000f;
        taskProgressType[51] = 1;

        //Prestige

        taskDescriptionString[60] = "Sell your galaxy";
        // First task of the prestige chain. NewTask never readies id 60 itself, because the main
        // chain stops at 24.
        taskMaxProgress[60] = 1f;
        taskRewardDarkMatterAmount[60] = 20;
        taskProgressType[60] = 1;
        taskRewardIsDarkMatter[60] = true;

        taskDescriptionString[61] = "Build 2 mothership rooms";
        taskMaxProgress[61] = 2f;
        taskRewardDarkMatterAmount[61] = 20;
        taskProgressType[61] = 1;
        taskRewardIsDarkMatter[61] = true;

        taskDescriptionString[62] = "Upgrade engineering room to level 3";
        taskMaxProgress[62] = 3f;
        taskRewardDarkMatterAmount[62] = 20;
        taskProgressType[62] = 1;
        taskRewardIsDarkMatter[62] = true;

        taskDescriptionString[63] = "Build 3 mothership rooms";
        taskMaxProgress[63] = 3f;
        taskRewardDarkMatterAmount[63] = 20;
        taskProgressType[63] = 1;
        taskRewardIsDarkMatter[63] = true;

        taskDescriptionString[64] = "Sell a galaxy worth over $100 Mil";
        // Type 2 is a dollar amount, compared against prestige.mostValuableGalaxySold.
        taskMaxProgress[64] = 100000000f;
        taskRewardDarkMatterAmount[64] = 25;
        taskProgressType[64] = 2;
        taskRewardIsDarkMatter[64] = true;

        taskDescriptionString[65] = "Build 5 mothership rooms";
        taskMaxProgress[65] = 5f;
        taskRewardDarkMatterAmount[65] = 25;
        taskProgressType[65] = 1;
        taskRewardIsDarkMatter[65] = true;

        taskDescriptionString[66] = "Upgrade any mothership room to level 5";
        taskMaxProgress[66] = 5;
        taskRewardDarkMatterAmount[66] = 30;
        taskProgressType[66] = 1;
        taskRewardIsDarkMatter[66] = true;

        taskDescriptionString[67] = "Sell a galaxy worth over $10 Bil";
        taskMaxProgress[67] = 10000000000f;
        taskRewardDarkMatterAmount[67] = 30;
        taskProgressType[67] = 2;
        taskRewardIsDarkMatter[67] = true;

        taskDescriptionString[68] = "Build 7 mothership rooms";
        taskMaxProgress[68] = 7f;
        taskRewardDarkMatterAmount[68] = 30;
        taskProgressType[68] = 1;
        taskRewardIsDarkMatter[68] = true;

        taskDescriptionString[69] = "Sell a galaxy worth over $1 Tri";
        taskMaxProgress[69] = 1000000000000f;
        taskRewardDarkMatterAmount[69] = 30;
        taskProgressType[69] = 2;
        taskRewardIsDarkMatter[69] = true;

        //Manager

        taskDescriptionString[80] = "Hire a 2nd manager";
        // The target is 2 because progress is the total number of managers hired, which includes
        // the first.
        taskMaxProgress[80] = 2;
        taskRewardDarkMatterAmount[80] = 15;
        taskProgressType[80] = 1;
        taskRewardIsDarkMatter[80] = true;

        taskDescriptionString[81] = "Assign 3 managers at once";
        taskMaxProgress[81] = 3;
        taskRewardDarkMatterAmount[81] = 20;
        taskProgressType[81] = 1;
        taskRewardIsDarkMatter[81] = true;

        taskDescriptionString[82] = "Hire 5 managers";
        taskMaxProgress[82] = 5;
        taskRewardDarkMatterAmount[82] = 20;
        taskProgressType[82] = 1;
        taskRewardIsDarkMatter[82] = true;

        taskDescriptionString[83] = "Promote a manager";
        taskMaxProgress[83] = 1;
        taskRewardDarkMatterAmount[83] = 25;
        taskProgressType[83] = 1;
        taskRewardIsDarkMatter[83] = true;

        taskDescriptionString[84] = "Hire 10 managers";
        taskMaxProgress[84] = 10;
        taskRewardDarkMatterAmount[84] = 30;
        taskProgressType[84] = 1;
        taskRewardIsDarkMatter[84] = true;

        taskDescriptionString[85] = "Obtain a 4 star manager";
        // The star count is compared against managers.highestLevelManagerOwnedOnce.
        taskMaxProgress[85] = 4;
        taskRewardDarkMatterAmount[85] = 30;
        taskProgressType[85] = 1;
        taskRewardIsDarkMatter[85] = true;

        taskDescriptionString[86] = "Hire 15 managers";
        taskMaxProgress[86] = 15;
        taskRewardDarkMatterAmount[86] = 30;
        taskProgressType[86] = 1;
        taskRewardIsDarkMatter[86] = true;

        taskDescriptionString[87] = "Promote 3 managers";
        taskMaxProgress[87] = 3;
        taskRewardDarkMatterAmount[87] = 40;
        taskProgressType[87] = 1;
        taskRewardIsDarkMatter[87] = true;

        taskDescriptionString[88] = "Obtain a 5 star manager";
        taskMaxProgress[88] = 5;
        taskRewardDarkMatterAmount[88] = 40;
        taskProgressType[88] = 1;
        taskRewardIsDarkMatter[88] = true;

        taskDescriptionString[89] = "Hire 25 managers";
        taskMaxProgress[89] = 25;
        taskRewardDarkMatterAmount[89] = 50;
        taskProgressType[89] = 1;
        taskRewardIsDarkMatter[89] = true;

        taskDescriptionString[90] = "Promote 5 managers";
        taskMaxProgress[90] = 5;
        taskRewardDarkMatterAmount[90] = 60;
        taskProgressType[90] = 1;
        taskRewardIsDarkMatter[90] = true;

        taskDescriptionString[91] = "Obtain a 6 star manager";
        taskMaxProgress[91] = 6;
        taskRewardDarkMatterAmount[91] = 75;
        taskProgressType[91] = 1;
        taskRewardIsDarkMatter[91] = true;

        taskDescriptionString[92] = "Hire 50 managers";
        taskMaxProgress[92] = 50;
        taskRewardDarkMatterAmount[92] = 75;
        taskProgressType[92] = 1;
        taskRewardIsDarkMatter[92] = true;

        //Should not be active until first planet is unlocked

        if (homebase.planetsUnlocked > 0 || prestige.galaxiesSold > 0)
        {
            // Both the icon and the 3 second progress poll start only in this branch. Otherwise
            // the icon is hidden and no poll is started here.
            topRightTaskIconObject.SetActive(true);

            StartCoroutine("CheckTasksProgressFunction");
        }
        else
        {
            topRightTaskIconObject.SetActive(false);
        }

        // Claimed tasks are never offered again, so any ready flag still set on them is cleared.
        for(int i = 0; i < taskComplete.Length; i++)
        {
            if(taskRewardClaimed[i]) //Covers most cases
            {
                taskReady[i] = false;
            }
        }

        //These cases kind of shouldn't exist but something about initialization timings make it not possible to do it proper way
        if (taskRewardClaimed[16] && taskComplete[17] == false)
        {
            // Offers task 17 again if 16 was claimed and 17 is unfinished. Claiming 16 is what
            // would normally have readied it.
            taskReady[17] = true;
        }

        if(taskRewardClaimed[45] && taskComplete[46] == false)
        {
            // The same recovery for task 46 after 45 was claimed.
            taskReady[46] = true;
        }

        if (taskReady[0] == false && taskComplete[0] == false)
        {
            // Offers the first task whenever it is neither ready nor done, which includes a fresh
            // start.
            taskReady[0] = true;
        }

        // Recounts only after every readiness change above, so tasksAvailable matches the final
        // flags.
        CalculateTasksAvailable();

    }
    

    /// <summary>
    /// Counts ready tasks into tasksAvailable. TaskPanelUpdate relies on this count matching the
    /// number of slots CheckTasksProgress fills into panelTaskInt, and both scan the same taskReady
    /// flags.
    /// </summary>
    public void CalculateTasksAvailable()
    {
        tasksAvailable = 0;

        for (int i = 0; i < taskReady.Length; i++)
        {
            if (taskReady[i] == true)
            {
                tasksAvailable += 1;
            }
        }
    }

    /// <summary>
    /// Button handler for a task tile. It pays the reward, retires the task, readies the next one
    /// and redraws. The order matters: NewTask reads the tempInt set here, and the redraw must come
    /// after the flag changes so the claimed task's slot closes up.
    /// </summary>
    public void ClaimReward()
    {

        sounds.Sound0();

        // IntSelect.taskRewardSelectInt is used as a panel slot, and panelTaskInt turns it into a
        // task id. For example, slot 1 with tasks 5 and 30 ready claims task 30.
        tempInt = panelTaskInt[IntSelect.taskRewardSelectInt];

        if (taskRewardIsDarkMatter[tempInt] == false)
        {
            homebase.cash += taskRewardCashAmount[tempInt];
            // Refreshes the cash display after the balance changes.
            uiManager.CashUpdate();
        }
        else
        {
            homebase.darkMatter += taskRewardDarkMatterAmount[tempInt];
            // Refreshes the dark matter display after the balance changes.
            uiManager.DarkMatterUpdate();
        }


        taskRewardClaimed[tempInt] = true;
        // Once the task is claimed and not ready, later CheckTasksProgress passes skip it and it
        // drops out of the slot mapping.
        taskReady[tempInt] = false;

        NewTask();
        TaskPanelUpdate();
        CheckTasksProgress();
    }

    /// <summary>
    /// Readies the task after tempInt and runs one-off unlocks tied to particular steps. tempInt
    /// must already hold the claimed id, which ClaimReward sets just before calling this.
    /// </summary>
    public void NewTask()
    {
        // 24, 51, 69 and 92 are the last ids of the four chains. An id above any of them, such as
        // 25, has no data in TasksInitialization.
        if(tempInt != 24 && tempInt != 51 && tempInt != 69 && tempInt != 92) //Don't want to attempt to assign after the last task, otherwise error
        {
            tempInt2 = tempInt + 1;
            
            taskReady[tempInt2] = true; //Tasks are in order, so incrementing by 1 gives us the next one

            // Claiming task 1 enables bottom bar button 2 with its arrow and plays dialogue entry
            // 8.
            if (tempInt == 1)
            {
                uiManager.bottomBarButton[2].interactable = true;
                uiManager.bottomBarButtonArrowObject[2].SetActive(true);
                //Manager button trigger as they get closer to manager
                dialogue.currentTextInt = 8;
                dialogue.AnimateTextStart();

            }

            // Claiming task 3 enables bottom bar button 3 with its arrow and plays dialogue entry
            // 9.
            if (tempInt == 3)
            {
                uiManager.bottomBarButton[3].interactable = true;
                uiManager.bottomBarButtonArrowObject[3].SetActive(true);
                dialogue.currentTextInt = 9;
                dialogue.AnimateTextStart();
            }

            if (tempInt == 4)
            {
                // Claiming task 4 also opens the smelting chain at 30 beside task 5, so two tasks
                // become ready at once.
                taskReady[30] = true;
            }

            // This checks tempInt2, so it fires when task 4 is claimed, in the same call that
            // opens task 30.
            if(tempInt2 == 5)
            {
                dailyGift.DailyGiftFirstTime();
                uiManager.starterPackAdActivateOnNextCloseBool = true;
            }

            // Offering task 9, that is claiming task 8, also opens the manager chain at 80.
            if(tempInt2 == 9) //Hire 2nd manager
            {
                taskReady[80] = true;
            }

            if (tempInt2 == 11)
            {
                // Fixes task 11's target at the moment the task is offered. Growth in galaxy value
                // after that point counts toward it.
                taskMaxProgress2[11] = homebase.galaxyTotalValue * 1.15f;
            }
        }       
    }

    /// <summary>
    /// Runs CheckTasksProgress at once and then every 3 seconds. The loop has no exit condition, so
    /// it runs until Unity stops the coroutine.
    /// </summary>
    public IEnumerator CheckTasksProgressFunction()
    {
        while (true)
        {
            CheckTasksProgress();

            yield return new WaitForSeconds(3f);
        }
    }

    /// <summary>
    /// Refreshes progress for every ready task, marks completions, counts finished unclaimed tasks
    /// for the badge and rebuilds panelTaskInt. It resets tempInt, so it must not run between
    /// ClaimReward setting that value and NewTask reading it.
    /// </summary>
    public void CheckTasksProgress()
    {
        taskRewardsReady = 0;

        tempInt = 0;

        // Ids are scanned in ascending order, and that order becomes the panel order. Ids that
        // match no branch below keep whatever taskCurrentProgress they already hold.
        for (int i = 0; i < taskReady.Length; i++)
        {

            if (taskReady[i] == true)
            {
                if(i == 0)
                {
                    // The running total is read directly, not as a difference from when the task
                    // was offered.
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[1];
                }else if(i == 1)
                {
                    if (homebase.planetsUnlocked < 3)
                    {
                        taskCurrentProgress[i] = 0;
                    }else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if(i == 2)
                {
                    // Project unlock flags map to 0 or 1, so they compare against a target of 1.
                    if (projects.projectUnlockedBool[15] == false)
                    {
                        taskCurrentProgress[i] = 0;
                    }else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if(i == 3)
                {
                    // Only the first four planet slots are checked.
                    if(planets.managerAssignedBool[0] == true || planets.managerAssignedBool[1] == true || planets.managerAssignedBool[2] == true || planets.managerAssignedBool[3] == true)
                    {
                        taskCurrentProgress[i] = 1;
                    }else
                    {
                        taskCurrentProgress[i] = 0;
                    }
                }else if(i == 4)
                {
                    if (projects.projectUnlockedBool[0] == false)
                    {
                        taskCurrentProgress[i] = 0;
                    }
                    else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if(i == 5)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[2];
                }else if(i == 6)
                {
                    if (projects.projectUnlockedBool[1] == false)
                    {
                        taskCurrentProgress[i] = 0;
                    }
                    else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if(i == 7)
                {
                    //Colonize subtype function done already
                }else if(i == 8)
                {
                    if(projects.projectUnlockedBool[21] == false)
                    {
                        taskCurrentProgress[i] = 0;
                    }else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if(i == 9)
                {
                    taskCurrentProgress[i] = colonize.colonizeUpgradeTotalCount;
                }else if(i == 10)
                {
                    taskCurrentProgress[i] = homebase.planetsUnlocked;
                }else if(i == 11)
                {
                    // Compared against taskMaxProgress2[11] in the variable-target branch below.
                    taskCurrentProgress[i] = homebase.galaxyTotalValue;
                }else if(i == 12)
                {
                    if(projects.projectUnlockedBool[4] == false)
                    {
                        taskCurrentProgress[i] = 0;
                    }else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if(i == 13)
                {
                    //Sell subtype function done already
                }else if(i == 14)
                {
                    //New meta category task
                }else if(i == 15)
                {
                    taskCurrentProgress[i] = colonize.colonizeUpgradeTotalCount;
                }else if(i == 16)
                {
                    // The highest mine rate is recalculated before it is read so the value is
                    // current.
                    planets.CalculateHighMineRatePlanet();
                    taskCurrentProgress[i] = planets.highestCurrentMineRate;
                }else if(i == 17)
                {
                    if(projects.projectUnlockedBool[10] == false)
                    {
                        taskCurrentProgress[i] = 0;
                    }else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if(i == 18)
                {
                    //Spend subtype function done already
                }else if(i == 19)
                {
                    if (projects.projectUnlockedBool[16] == false)
                    {
                        taskCurrentProgress[i] = 0;
                    }
                    else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if(i == 21)
                {
                    if (projects.projectUnlockedBool[26] == false)
                    {
                        taskCurrentProgress[i] = 0;
                    }
                    else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if(i == 23)
                {
                    if (projects.projectUnlockedBool[28] == false)
                    {
                        taskCurrentProgress[i] = 0;
                    }
                    else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if (i == 24)
                {
                    if (projects.projectUnlockedBool[37] == false)
                    {
                        taskCurrentProgress[i] = 0;
                    }
                    else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }
                else if (i == 30)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[30];
                }else if(i == 31)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[31];
                }else if(i == 32)
                {
                    if (projects.projectUnlockedBool[2] == false)
                    {
                        taskCurrentProgress[i] = 0;
                    }
                    else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if(i == 33)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[70];
                }else if(i == 34)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[32];
                }else if(i == 35)
                {
                    // Dollar value of resource 30 sold so far, compared against the $30,000
                    // target.
                    taskCurrentProgress[i] = homebase.resourceSoldValueTotal[30];
                }else if(i == 36)
                {
                    // The first smelter counts as 1, so a count of 2 completes "Build a 2nd smelter".
                    if(smelting.smeltersUnlocked < 2)
                    {
                        taskCurrentProgress[i] = 0;
                    }else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }else if(i == 37)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[72];
                }else if(i == 38)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[33];
                }else if(i == 39)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[73];
                }else if(i == 40)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[71];
                }else if(i == 41)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[74];
                }else if(i == 42)
                {
                    //Sell subtype function done already
                }else if(i == 43)
                {
                    // Reads smeltersUnlocked from the crafting script and compares it against a
                    // target of 2.
                    taskCurrentProgress[i] = crafting.smeltersUnlocked;
                }else if(i == 44)
                {
                    //Smelt subtype function done already
                }else if(i == 45)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[75];
                }else if(i == 47)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[76];
                }else if(i == 48)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[34];
                }else if(i == 49)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[77];
                }else if(i == 50)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[35];
                }else if(i == 51)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[78];
                }else if(i == 60)
                {
                    taskCurrentProgress[i] = prestige.galaxiesSold;
                }else if(i == 61)
                {
                    // RoomsBuiltCalc refreshes roomsBuilt before it is read. Tasks 61, 63, 65 and
                    // 68 all read this same count, with targets of 2, 3, 5 and 7.
                    prestige.RoomsBuiltCalc();
                    taskCurrentProgress[i] = prestige.roomsBuilt;
                }else if(i == 62)
                {
                    // Level of room 0 in prestigeRewardLevel, against a target of 3.
                    taskCurrentProgress[i] = prestige.prestigeRewardLevel[0];
                }else if(i == 63)
                {
                    prestige.RoomsBuiltCalc();
                    taskCurrentProgress[i] = prestige.roomsBuilt;
                }else if(i == 64)
                {
                    // Tasks 64, 67 and 69 share mostValuableGalaxySold, so one large sale can
                    // complete a later task as soon as it is offered.
                    prestige.MostValuableGalaxySoldCalc();
                    taskCurrentProgress[i] = prestige.mostValuableGalaxySold;
                }else if(i == 65)
                {
                    prestige.RoomsBuiltCalc();
                    taskCurrentProgress[i] = prestige.roomsBuilt;
                }else if(i == 66)
                {
                    prestige.RoomHighestLevelCalc();
                    taskCurrentProgress[i] = prestige.roomHighestLevel;
                }else if(i == 67)
                {
                    prestige.MostValuableGalaxySoldCalc();
                    taskCurrentProgress[i] = prestige.mostValuableGalaxySold;
                }else if(i == 68)
                {
                    prestige.RoomsBuiltCalc();
                    taskCurrentProgress[i] = prestige.roomsBuilt;
                }else if(i == 69)
                {
                    prestige.MostValuableGalaxySoldCalc();
                    taskCurrentProgress[i] = prestige.mostValuableGalaxySold;
                }else if(i == 80)
                {
                    // Hire tasks 80, 82, 84, 86, 89 and 92 all read managersHiredTotal, with
                    // targets rising from 2 to 50.
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }else if(i == 81)
                {
                    // The assigned count is recalculated first, so this measures managers assigned
                    // right now, not a total.
                    managers.ManagersCurrentlyAssignedCalc();
                    taskCurrentProgress[i] = managers.managersCurrentlyAssigned;
                }else if(i == 82)
                {
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }else if(i == 83)
                {
                    taskCurrentProgress[i] = managers.managersPromoted;
                }else if(i == 84)
                {
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }else if(i == 85)
                {
                    taskCurrentProgress[i] = managers.highestLevelManagerOwnedOnce;
                }else if(i == 86)
                {
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }else if(i == 87)
                {
                    taskCurrentProgress[i] = managers.managersPromoted;
                }else if(i == 88)
                {
                    taskCurrentProgress[i] = managers.highestLevelManagerOwnedOnce;
                    if(managers.managerPackPurchasedBool == true)//These managers are already 2 stars so this bypasses the requirement
                    {
                        taskCurrentProgress[i] = 5;
                    }
                }
                else if(i == 89)
                {
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }
                else if (i == 90)
                {
                    taskCurrentProgress[i] = managers.managersPromoted;
                }
                else if (i == 91)
                {
                    taskCurrentProgress[i] = managers.highestLevelManagerOwnedOnce;
                }
                else if (i == 92)
                {
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }




                // Four cases, chosen by the two variable flags, decide which progress value and
                // which target are compared. For example, task 0 with 30 ore gives 30 / 50 = 0.6
                // and stays incomplete until 50.
                if (taskVariableMaxProgressBool[i] == false && taskVariableProgressBool[i] == false)
                {
                    taskCurrentProgressPercent[i] = taskCurrentProgress[i] / taskMaxProgress[i];

                    if (taskCurrentProgress[i] >= taskMaxProgress[i])
                    {
                        taskComplete[i] = true;
                        taskRewardsReady += 1;
                    }
                }else if(taskVariableMaxProgressBool[i] == true && taskVariableProgressBool[i] == false) //Type 2 not needed, it's the same as this
                {
                    // Only task 11 takes this path: current galaxy value divided by the target
                    // fixed in NewTask.
                    taskCurrentProgressPercent[i] = taskCurrentProgress[i] / taskMaxProgress2[i];

                    if (taskCurrentProgress[i] >= taskMaxProgress2[i])
                    {
                        taskComplete[i] = true;
                        taskRewardsReady += 1;
                    }
                }else if(taskVariableMaxProgressBool[i] == false && taskVariableProgressBool[i] == true) //Type 1
                {
                    

                    // Tasks with variable progress take this path. taskCurrentProgress2 is read as
                    // it stands against the fixed target, e.g. 8 upgrades of 20 gives 0.4.
                    taskCurrentProgressPercent[i] = taskCurrentProgress2[i] / taskMaxProgress[i];

                    if (taskCurrentProgress2[i] >= taskMaxProgress[i])
                    {
                        taskComplete[i] = true;
                        taskRewardsReady += 1;
                    }
                }
                else
                {
                    taskCurrentProgressPercent[panelTaskInt[i]] = taskCurrentProgress2[panelTaskInt[i]] / taskMaxProgress2[panelTaskInt[i]];

                    if (taskCurrentProgress2[i] >= taskMaxProgress2[i])
                    {
                        taskComplete[i] = true;
                        taskRewardsReady += 1;
                    }
                }

                // Records this task in the next free slot, so the slots fill in id order and their
                // count equals tasksAvailable.
                panelTaskInt[tempInt] = i;
                tempInt += 1;
            }


        }

        if (taskRewardsReady > 0)
        {
            // The badge shows only while a finished task is waiting; two complete tasks show 2.
            topRightTaskIconDotObject.SetActive(true);
            topRightTaskIconDotText.text = "" + taskRewardsReady;
        }
        else
        {
            topRightTaskIconDotObject.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws the panel. It recounts ready tasks, refreshes progress so panelTaskInt is current,
    /// then fills one tile per ready task through that mapping. Both counts come from the same
    /// taskReady flags, so slots 0 to tasksAvailable - 1 are always filled.
    /// </summary>
    public void TaskPanelUpdate()
    {
        CalculateTasksAvailable();
        CheckTasksProgress();

        //Turn on necessary task objects

        for (int i = 0; i < tasksAvailable; i++)
        {          
           taskTileObject[i].SetActive(true);
        }

        // Hides the leftover tiles, so the tile of a task just claimed disappears.
        for (int i = tasksAvailable; i < taskTileObject.Length; i++)
        {
            taskTileObject[i].SetActive(false);
        }

        //Write text to task descriptions

        for (int i = 0; i < tasksAvailable; i++)
        {            
            taskDescriptionText[i].text = taskDescriptionString[panelTaskInt[i]];

            if(taskRewardIsDarkMatter[panelTaskInt[i]] == false)
            {
                // Cash is formatted by Converter, and the dark matter icon is hidden.
                taskRewardText[i].text = "Reward: $ " + Converter.Instance.GetNumberIntoString(taskRewardCashAmount[panelTaskInt[i]], false, false);
                taskRewardImageObject[i].SetActive(false);
            }else
            {
                // Dark matter is printed as a whole number, and its icon is shown beside the text.
                taskRewardText[i].text = "Reward:        " + taskRewardDarkMatterAmount[panelTaskInt[i]].ToString("f0");
                taskRewardImageObject[i].SetActive(true);
            }

            // The slider takes the fraction computed in the CheckTasksProgress call above.
            taskSlider[i].value = taskCurrentProgressPercent[panelTaskInt[i]];

            if(taskVariableMaxProgressBool[panelTaskInt[i]] == true)
            {
                // Copies the live target into taskMaxProgress so the text below shows it. For task
                // 11, this is the only place taskMaxProgress gets a value.
                taskMaxProgress[panelTaskInt[i]] = taskMaxProgress2[panelTaskInt[i]];
            }

            if (taskVariableProgressBool[panelTaskInt[i]] == true)
            {
                // The same copy for progress, so these tasks display taskCurrentProgress2.
                taskCurrentProgress[panelTaskInt[i]] = taskCurrentProgress2[panelTaskInt[i]];
            }


            // Types 0 and 1 print the same way, type 2 prints dollar amounts, and any other type
            // prints two decimals, e.g. task 16 shows 12.50 / 25.00.
            if (taskProgressType[panelTaskInt[i]] == 0)
            {
                taskSliderText[i].text = taskCurrentProgress[panelTaskInt[i]].ToString("f0") + " / " + taskMaxProgress[panelTaskInt[i]].ToString("f0");
            }
            else if(taskProgressType[panelTaskInt[i]] == 1)
            {
                taskSliderText[i].text = taskCurrentProgress[panelTaskInt[i]].ToString("f0") + " / " + taskMaxProgress[panelTaskInt[i]].ToString("f0");
            }
            else if(taskProgressType[panelTaskInt[i]] == 2)
            {
                taskSliderText[i].text = "$ " + Converter.Instance.GetNumberIntoString(taskCurrentProgress[panelTaskInt[i]], false, false) + " / $ " + Converter.Instance.GetNumberIntoString(taskMaxProgress[panelTaskInt[i]], false, false);
            }
            else
            {
                taskSliderText[i].text = taskCurrentProgress[panelTaskInt[i]].ToString("f2") + " / " + taskMaxProgress[panelTaskInt[i]].ToString("f2");
            }



            // The claim button is enabled only for a task that is complete and not yet claimed.
            if (taskComplete[panelTaskInt[i]] == true && taskRewardClaimed[panelTaskInt[i]] == false)
            {
                taskButton[i].interactable = true;
            }else
            {
                taskButton[i].interactable = false;
            }

        }

    }

    /// <summary>
    /// Closes other panels first, then shows this one and starts the half-second refresh loop.
    /// Opening also hides the new-task text and help arrow and sets newTaskAcknowledgedBool.
    /// </summary>
    public void TaskPanelOpen()
    {
        sounds.Sound0();

        uiManager.CloseAll();
        taskPanel.SetActive(true);
        taskPanelOpenBool = true;
        StartCoroutine("TaskPanelUpdateFunction");

        newTaskTextObject.SetActive(false);
        newTaskAcknowledgedBool = true;
        taskHelpArrowObject.SetActive(false);
    }

    public void TaskPanelClose()
    {
        sounds.Sound1();

        taskPanel.SetActive(false);
        // Clearing the flag ends TaskPanelUpdateFunction after its current wait.
        taskPanelOpenBool = false;
    }

    /// <summary>
    /// Redraws at once and then every 0.5 seconds while taskPanelOpenBool stays true.
    /// </summary>
    public IEnumerator TaskPanelUpdateFunction()
    {
        while(taskPanelOpenBool == true)
        {
            TaskPanelUpdate();

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Offers the first task after the 3 second wait in TaskStartDelay.
    /// </summary>
    public void TasksStart()
    {
        StartCoroutine("TaskStartDelay");
    }

    public IEnumerator TaskStartDelay() //Need to delay because the progression of the tasks is keyed off game initialization
    {
        yield return new WaitForSeconds(3f);

        taskReady[0] = true;
        // Sets the count directly to 1 instead of recounting. The progress poll started below then
        // checks task 0 right away.
        tasksAvailable = 1;
        topRightTaskIconObject.SetActive(true);
        newTaskTextObject.SetActive(true);
        newTaskAcknowledgedBool = false;
        StartCoroutine("CheckTasksProgressFunction");

    }
}
