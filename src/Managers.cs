/*
 * Keeps each manager's state in parallel arrays indexed by a manager slot, and runs hiring, stat
 * calculation, planet assignment, promotion, discarding, renaming and the paid manager pack. Most
 * methods act on the manager that IntSelect.managerSelectInt points at, so callers must set that
 * index first, and set IntSelect.planetSelectInt before planet work. A hire picks the lowest
 * unowned slot into managerSlotInt and rolls a level. AssignManagerDetails then rolls class, look,
 * name and bio and calls CalculateManagerStats, which writes that manager's multipliers and
 * display strings and rebuilds the global buff totals. Assignment changes then push fresh numbers
 * to the Planets component and refresh the UIManager panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All per-manager arrays below share one slot index, and a slot is in use only while its
/// managerOwnedBool entry is true.
/// </summary>
public class Managers : MonoBehaviour
{
    public SaveLoad saveLoad;
    public Homebase homebase;
    public Planets planets;
    public Sounds sounds;
    public UIManager uiManager;
    public Achievements achievements;
    public Projects projects;

    /// <summary>
    /// Bonus multipliers written by CalculateManagerStats, each stored as the amount above 1, so
    /// 0.5 is shown as x1.50.
    /// </summary>
    public float[] mineRate;
    public float[] shipSpeed;
    public float[] cargo;
    /// <summary>
    /// Star level of each manager; hiring sets 1 to 5, and each promotion adds one.
    /// </summary>
    public int[] managerLevel;

    /// <summary>
    /// Marks which slots hold a manager; every free-slot search scans this array for the first
    /// false entry.
    /// </summary>
    public bool[] managerOwnedBool;
    public int[] managerClass;
    /// <summary>
    /// Planet index the manager was last assigned to, used to free that planet when an active
    /// manager is promoted away or discarded.
    /// </summary>
    public int[] managerPlanetInt;
    /// <summary>
    /// True while the manager sits on a planet; only active managers add to the global buff totals.
    /// </summary>
    public bool[] managerActiveBool;
    public string[] managerStatusString;
    public string[] managerStatString0;
    public string[] managerStatString1;
    public string[] managerStatString2;
    public string[] managerName;
    /// <summary>
    /// Sprite indices for the manager's look; head and clothes follow the class, and head 4 is kept
    /// for the pack manager.
    /// </summary>
    public int[] managerHeadInt;
    public int[] managerFaceInt;
    public int[] managerClothesInt;
    public int managersOwned;
    public int currentSlots;
    public int maxSlots;
    public int slotIncreasePrice;
    public int managersHiredTotal;
    public int managersHiredTotalTier1;
    public int managersHiredTotalTier2;
    public int managersHiredTotalTier3;
    public int managersCurrentlyAssigned;
    /// <summary>
    /// Fixed at 60 entries, so a slot index above 59 would fall outside this array even if the
    /// other arrays are longer.
    /// </summary>
    public System.DateTime[] hireDate = new System.DateTime[60];
    /// <summary>
    /// Slot chosen by the most recent hire, written by the hiring methods and read throughout
    /// AssignManagerDetails.
    /// </summary>
    public int managerSlotInt;
    /// <summary>
    /// Scratch value reused for each dice roll and then for the name index.
    /// </summary>
    public int randomInt;
    public int randomClassInt;
    public string[] classString;
    public string[] nameChoicesMale;
    public string[] nameChoicesFemale;
    public int promoteManagerDiscardCount;
    public bool[] promoteManagerSelectBool;
    public int managersPromoted;
    /// <summary>
    /// Free hires per school: index 0 public, 1 private, 2 brilliant. A positive count is spent in
    /// place of dark matter.
    /// </summary>
    public int[] freeManagers;
    public Sprite[] headSprite;
    public Sprite[] hatSprite;
    public Sprite[] clothesSprite;
    public Image managerDetailHeadImage;
    public Image managerDetailFaceImage;
    public Image managerDetailClothesImage;
    public Image managerDetailGlowImage;
    public GameObject managerDetailGlowObject;
    public GameObject planetDetailManagerObject;
    public GameObject planetDetailManagerNoneAssignedObject;
    public Image planetDetailHeadImage;
    public Image planetDetailFaceImage;
    public Image planetDetailClothesImage;
    public Image[] managerPanelHeadImage;
    public Image[] managerPanelFaceImage;
    public Image[] managerPanelClothesImage;
    public Image[] managerPanelGlowImage;
    public GameObject[] managerPanelGlowObject;
    public Image managerPanelAssignedHeadImage;
    public Image managerPanelAssignedFaceImage;
    public Image managerPanelAssignedClothesImage;
    public Image managerPanelAssignedGlowImage;
    public GameObject managerPanelAssignedGlowObject;
    /// <summary>
    /// Second buff kind for managers at level 3 or above: 0 all mine rate, 1 all ship speed, 2 all
    /// cargo, 3 all smelt speed, 4 all craft speed.
    /// </summary>
    public int[] manager2ndBuffInt;
    /// <summary>
    /// Sums of the second buffs of owned, active managers at level 3 or above, rebuilt by
    /// CalculateManagerGlobalBuffs.
    /// </summary>
    public float managerGlobalMineRateTotal;
    public float managerGlobalShipSpeedTotal;
    public float managerGlobalCargoTotal;
    public float managerGlobalSmeltSpeedTotal;
    public float managerGlobalCraftSpeedTotal;
    /// <summary>
    /// Per-manager second buff amounts. Only the array that matches a manager's manager2ndBuffInt
    /// is written, and the totals read only that array.
    /// </summary>
    public float[] managerGlobalMineRate;
    public float[] managerGlobalShipSpeed;
    public float[] managerGlobalCargo;
    public float[] managerGlobalSmeltSpeed;
    public float[] managerGlobalCraftSpeed;
    public GameObject[] managerTutorialArrow;
    /// <summary>
    /// Highest level any manager has reached, raised after every hire and promotion and never
    /// lowered.
    /// </summary>
    public int highestLevelManagerOwnedOnce;
    /// <summary>
    /// Product of the manager project bonuses; it starts at 1 and is multiplied by 1.1 for each
    /// unlocked project.
    /// </summary>
    public float projectBonusTotal;
    public Color whiteColor;
    public Color blueColor;
    public Color purpleColor;
    public Color orangeColor;
    /// <summary>
    /// Set when the detail panel was opened from a planet's assigned manager, so ManagerAssign
    /// unassigns that manager instead of assigning one.
    /// </summary>
    public bool managerDetailPanelOpenedFromAssignedManager;
    public bool managerDetailPanelOpenedFromNewManager;
    /// <summary>
    /// Set during a swap so that ManagerUnassign skips its own full stat recalculation, which
    /// ManagerAssign then does once at its end.
    /// </summary>
    public bool managerSwapBool;
    public GameObject backsideObject;
    public GameObject managerDetailPanelManagerObject;
    public Text hireDateText;
    public Text startLevelText;
    public Text bioText;
    public string[] managerBioMiner;
    public string[] managerBioPilot;
    public string[] managerBioLogistics;
    public string[] managerBioGeneral;
    public bool backsidePanelOpenBool;
    public string bioGenderString;
    public string bioGenderString2;
    public string bioGenderString3;
    /// <summary>
    /// Level at hire, shown on the back of the card and kept through later promotions.
    /// </summary>
    public int[] startLevel;
    /// <summary>
    /// Index into the bio list for the manager's class; 0 is the "Unknown" entry, and hires draw
    /// from 1 upward.
    /// </summary>
    public int[] managerBioInt;
    /// <summary>
    /// 0 picks male pronouns and names, 1 female.
    /// </summary>
    public int[] gender;

    public GameObject nameChangePanel;
    public string nameChangeString;
    public Text nameChangeText;
    public Button nameChangeAcceptButton;

    public GameObject managerPackPanel;
    public bool managerPackPanelOpenBool;
    public int managerPack1stChoiceInt;
    public int managerPack2ndChoiceInt;
    public Image[] managerPackBonusImage;
    public Text managerPack1stBonusText;
    public Text managerPack2ndBonusText;
    public Color managerPackBonusImageColorSelected;
    public Color managerPackBonusImageColorUnselected;
    /// <summary>
    /// Once true, the slot in managerPackManagerInt is drawn and described as the pack manager.
    /// </summary>
    public bool managerPackPurchasedBool;
    public Button managerPackPurchaseButton;
    public bool managerPack1stChoiceBool;
    public bool managerPack2ndChoiceBool;
    public int managerPackManagerInt;
    /// <summary>
    /// When true, the pack panel shows the free purchase button in place of the paid one.
    /// </summary>
    public bool managerPackFreeFromRestoreBool;
    public GameObject managerPackPurchaseButtonObject;
    public GameObject managerPackPurchaseButtonFreeObject;
    public bool managerPackOpenFromRecruitPanelBool;
    public GameObject recruitPanelDarkMatterObject;
    public GameObject recruitPanelManagerPackObject;
    public GameObject recruitPanelManagerPackGlowObject;

    /// <summary>
    /// Shared flag used by the slot searches so that only the first free index is kept.
    /// </summary>
    public bool tempBool;


    /// <summary>
    /// Startup sequence, run before any manager is shown. Stats come before the space icons and
    /// names, and the bios come last because they read the current name and gender.
    /// </summary>
    public void ManagersInitialization()
    {
        // Class labels are filled before any stats, so that later display code can read them.
        ClassNames();
        // Rebuilds managersOwned and every owned manager's stats and global totals from the saved
        // arrays.
        CalculateManagerStatsAll();
        ManagerSpaceIconCheck();
        ManagerNames();
        ManagerBios();

        //MINIMUM MAX SLOTS
        if (maxSlots < 2)
        {
            // Puts a floor on the slot count, so a save holding 0 or 1 starts with 2 slots.
            maxSlots = 2;
        }
    }


    /// <summary>
    /// Fills the four class labels, whose indices match managerClass: 0 miner, 1 pilot, 2
    /// packaging, 3 leader.
    /// </summary>
    public void ClassNames()
    {
        classString[0] = "Miner";
        classString[1] = "Pilot";
        classString[2] = "Packaging";
        classString[3] = "Leader";
    }


    /// <summary>
    /// Fills the name pools for random hires. AssignManagerDetails draws over each array's full
    /// Length, so both arrays must hold at least these 40 and 41 entries.
    /// </summary>
    public void ManagerNames()
    {
        nameChoicesMale[0] = "Chad";
        nameChoicesMale[1] = "Fred";
        nameChoicesMale[2] = "Anthony";
        nameChoicesMale[3] = "Damian";
        nameChoicesMale[4] = "Rex";
        nameChoicesMale[5] = "Desmond";
        nameChoicesMale[6] = "Ezio";
        nameChoicesMale[7] = "Mario";
        nameChoicesMale[8] = "John";
        nameChoicesMale[9] = "Eric";
        nameChoicesMale[10] = "Adnan";
        nameChoicesMale[11] = "Virgil";
        nameChoicesMale[12] = "Gregor";
        nameChoicesMale[13] = "Virgil";
        nameChoicesMale[14] = "Edgar";
        nameChoicesMale[15] = "Lukas";
        nameChoicesMale[16] = "Nikodem";
        nameChoicesMale[17] = "Amani";
        nameChoicesMale[18] = "Marlon";
        nameChoicesMale[19] = "Kian";
        nameChoicesMale[20] = "Gerard";
        nameChoicesMale[21] = "Aran";
        nameChoicesMale[22] = "Elijah";
        nameChoicesMale[23] = "Bodhi";
        nameChoicesMale[24] = "Sam";
        nameChoicesMale[25] = "Adam";
        nameChoicesMale[26] = "Kyle";
        nameChoicesMale[27] = "Jacob";
        nameChoicesMale[28] = "Alvaro";
        nameChoicesMale[29] = "Marcus";
        nameChoicesMale[30] = "Kylan";
        nameChoicesMale[31] = "Ned";
        nameChoicesMale[32] = "Tye";
        nameChoicesMale[33] = "Kier";
        nameChoicesMale[34] = "Saqib";
        nameChoicesMale[35] = "Ramsey";
        nameChoicesMale[36] = "Alistair";
        nameChoicesMale[37] = "Dane";
        nameChoicesMale[38] = "Nate";
        nameChoicesMale[39] = "Aled";

        nameChoicesFemale[0] = "Jasmine";
        nameChoicesFemale[1] = "Nicole";
        nameChoicesFemale[2] = "Alyssa";
        nameChoicesFemale[3] = "Abigale";
        nameChoicesFemale[4] = "Rosemary";
        nameChoicesFemale[5] = "Lorena";
        nameChoicesFemale[6] = "Alice";
        nameChoicesFemale[7] = "Katy";
        nameChoicesFemale[8] = "Lexi";
        nameChoicesFemale[9] = "Chelsea";
        nameChoicesFemale[10] = "Ebony";
        nameChoicesFemale[11] = "Maddie";
        nameChoicesFemale[12] = "Khloe";
        nameChoicesFemale[13] = "Athena";
        nameChoicesFemale[14] = "Ava";
        nameChoicesFemale[15] = "Catrin";
        nameChoicesFemale[16] = "Phoenix";
        nameChoicesFemale[17] = "Nieve";
        nameChoicesFemale[18] = "Saffiyah";
        nameChoicesFemale[19] = "Angela";
        nameChoicesFemale[20] = "Mckenzie";
        nameChoicesFemale[21] = "Lily";
        nameChoicesFemale[22] = "Mai";
        nameChoicesFemale[23] = "Jill";
        nameChoicesFemale[24] = "Stacy";
        nameChoicesFemale[25] = "Ada";
        nameChoicesFemale[26] = "Alesha";
        nameChoicesFemale[27] = "Shayan";
        nameChoicesFemale[28] = "Thelma";
        nameChoicesFemale[29] = "Maya";
        nameChoicesFemale[30] = "Etta";
        nameChoicesFemale[31] = "Abbi";
        nameChoicesFemale[32] = "Elois";
        nameChoicesFemale[33] = "Lois";
        nameChoicesFemale[34] = "Etta";
        nameChoicesFemale[35] = "Rio";
        nameChoicesFemale[36] = "Jean";
        nameChoicesFemale[37] = "Aiza";
        nameChoicesFemale[38] = "Rhea";
        nameChoicesFemale[39] = "Teri";
        nameChoicesFemale[40] = "Elyse";
    }


    /// <summary>
    /// Rebuilds every bio string for the selected manager, putting in that manager's name and
    /// pronouns. The bio text therefore depends on IntSelect.managerSelectInt at the time of the
    /// call, and SwitchToBackSide calls this again before it reads a bio. Any exception, such as an
    /// index past an array's end, is caught and only logged.
    /// </summary>
    public void ManagerBios()
    {
        try
        {
            // Gender 0 gives he/his/him and any other value gives she/her/her; the three strings
            // are the subject, possessive and object forms used below.
            if (gender[IntSelect.managerSelectInt] == 0)
            {
                bioGenderString = "he";
                bioGenderString2 = "his";
                bioGenderString3 = "him";
            }
            else
            {
                bioGenderString = "she";
                bioGenderString2 = "her";
                bioGenderString3 = "her";

            }

            // Entry 0 of each list is a placeholder that hires never draw, since
            // AssignManagerDetails starts its bio roll at 1.
            managerBioGeneral[0] = "Unknown";

            managerBioMiner[0] = "Unknown";
            managerBioMiner[1] = managerName[IntSelect.managerSelectInt] + " had high aspirations of being a famous pop singer amongst the stars. Traveling from planet to planet living the celebrity life. " + bioGenderString + " had the voice and assembled a fantastic group for " + bioGenderString2 + " tours.\n\nThis all turned south when " + bioGenderString +
                " drunkenly opened the spaceship door sucking multiple people from " + bioGenderString + " band out of the shuttle. " + bioGenderString + " was threatened with prison time until the Ark approached " + bioGenderString3 + " and told " + bioGenderString3 + " " + bioGenderString + " could begin a career with them.\n\nFrom there on " + bioGenderString +
                " worked as a lowly space miner, lazily swinging a pick axe at ore day after day. " + bioGenderString + " hopes to one day turn " + bioGenderString2 + " life around again";

            managerBioMiner[2] = "Some of " + managerName[IntSelect.managerSelectInt] + "'s favorite hobbies include finger painting, crocheting, and assembling large model skyscrapers with toothpicks. Unfortunately, none of those skills pay the bills, so " + bioGenderString + " became a miner for the Ark";
            managerBioMiner[3] = "We really don't know much about " + managerName[IntSelect.managerSelectInt] + ". Any question we asked " + bioGenderString3 + ", " + bioGenderString + " would simply grunt in a different tone. What's important, is we've seen " + bioGenderString3 + " swing a pick axe. Those copper ores never stood a chance";
            managerBioMiner[4] = managerName[IntSelect.managerSelectInt] + " was soldier for the Ark Military Force for half a decade, operating plenty of large battle mechs. After " + bioGenderString2 + " last deployment, " + bioGenderString + " decided it was time to switch careers to something safer now that " +
                bioGenderString + " had a family. " + managerName[IntSelect.managerSelectInt] + " is plenty fit to operate the fancy drills we've got and certainly could be a pilot if we trained " + bioGenderString3 + ".";
            managerBioMiner[5] = managerName[IntSelect.managerSelectInt] + " was a professional ferret racer before applying to the Ark, and was fairly good at it too. " + bioGenderString2 + " most recent romance was with a scientist named Malory, who eventually broke up with " + bioGenderString2 + " for someone less angry all the time";
            managerBioMiner[6] = "As a child " + managerName[IntSelect.managerSelectInt] + " fell into the garbage compactor of " + bioGenderString2 + " father’s ship. With the choice of being crushed alive or digging through trash with " + bioGenderString2 + " bare hands, she chose the latter. Twenty years later " + bioGenderString +
                "'s now digging for a living.";
            managerBioMiner[7] = managerName[IntSelect.managerSelectInt] + "'s pops got " + bioGenderString3 + " a metal detector for " + bioGenderString2 + " birthday. " + bioGenderString + " dug holes all over the yard finding lots of soda tabs and loose change. Once " + bioGenderString + " even found the 100% iron septic lines. Boy that was a mess.";
            managerBioMiner[8] = "Bio: Unknown";
            managerBioMiner[9] = "Bio: Unknown";

            managerBioPilot[0] = "Unknown";
            managerBioPilot[1] = managerName[IntSelect.managerSelectInt] + " always thought " + bioGenderString + " would be piloting a fighter jet similar to " + bioGenderString2 + " favorite Star Battles movies. Instead, " + bioGenderString + " hits a button and waits as " + bioGenderString2 + " ship simply bounces back and forth from planet to mothership day in and day out. ";
            managerBioPilot[2] = managerName[IntSelect.managerSelectInt] + " worked for Ark Space Force for a decade. " + "One fateful day, while navigating an asteroid belt, " + bioGenderString + " dropped " + bioGenderString2 + " candy bar and bent over to pick it up. " + bioGenderString + " poked " + bioGenderString2 + " eye on the control stick and became slightly vision impaired." +
                
                "\n\t\t" + 

                "\nDue to " + bioGenderString2 + " vision no longer being 20/20, " + bioGenderString2 + " was forced to resign from the Ark Space Force, however, simple trips like these cargo hauls are plenty easy enough for this veteran";
            managerBioPilot[3] = managerName[IntSelect.managerSelectInt] + " told us " + bioGenderString + " liked to go real fast. That was good enough for us. Hired!";
            managerBioPilot[4] = managerName[IntSelect.managerSelectInt] + " is fresh out of academy and ready for work. Honestly can't find a more fit or enthusiastic candidate. Didn't get perfect scores, but " + bioGenderString + " makes up for it with his willingness to train and work hard. Plus, " + bioGenderString + " always brings donuts in the morning";
            managerBioPilot[5] = "While " + managerName[IntSelect.managerSelectInt] + " is an excellent pilot, " + bioGenderString + "'s an even better programmer. When " + bioGenderString + "'s not piloting a ship, " + bioGenderString + "'s usually coding silly mobile space games";
            managerBioPilot[6] = managerName[IntSelect.managerSelectInt] + " told us " + bioGenderString + " was 'born to fly like an eagle into the sky'… Well " + bioGenderString + " sang that and we believed him. " + bioGenderString + " is one the best pilots in the fleet and can be caught serenading the payload along the way. Such a perfect pitch!";
            managerBioPilot[7] = "Bio: Unknown";
            managerBioPilot[8] = "Bio: Unknown";
            managerBioPilot[9] = "Bio: Unknown";

            managerBioLogistics[0] = "Unknown";
            managerBioLogistics[1] = "Not many people have such a hot, fiery passion for loading crates compared to " + managerName[IntSelect.managerSelectInt] + ". The Ark loves hot fiery passion for crates, and thus, " + managerName[IntSelect.managerSelectInt] + " was hired";
            managerBioLogistics[2] = managerName[IntSelect.managerSelectInt] + " ranked 4th place in the universe in Tetris earning " + bioGenderString2 + " a handsome amount of credits. Unfortunately, " + bioGenderString + " blew his fortune on mobile game purchases. Now " + bioGenderString + " works for you applying " + bioGenderString2 + " Tetris skills to your crates of ore";
            managerBioLogistics[3] = managerName[IntSelect.managerSelectInt] + " grew up on a the planet 'Desmond' where " + bioGenderString + " spent every day helping " + bioGenderString2 + " family grow crops on the farm. Due to the incredible pace of industrial growth, the planet was quickly deemed uninhabitable as citizens began falling ill from the toxic air that filled its atmosphere." +
                "\n\nEventually the Ark made it's way to planet Desmond to assist, but by then it was too late. Many had died, including " + managerName[IntSelect.managerSelectInt] + "'s parents. Ark leaders gathered as many survivors including as they could, including " + managerName[IntSelect.managerSelectInt] + ", and offered them gainful work. " +
                managerName[IntSelect.managerSelectInt] + " has been working manual labor positions for the Ark since";
            managerBioLogistics[4] = "Before joining the Ark, " + managerName[IntSelect.managerSelectInt] + " was a gym assistant whose life was dominated by solving the murder of " + bioGenderString2 + " friend, Jimmy Griffin. Jimmy was drowned 5 years ago and the killer was never brought to justice." +
                "\n\n" + managerName[IntSelect.managerSelectInt] + "'s best friend, Jill, is also a gym assistant. They have a very 'firey' friendship. " + bioGenderString + " also hangs around with a gym assistant called Tyrone. They enjoy repressing minorities together.";
            managerBioLogistics[5] = managerName[IntSelect.managerSelectInt] + " loves stacking crates of ore. I'm fairly certain " + bioGenderString2 + " only other form of entertainment outside of work is jigsaw puzzles";
            managerBioLogistics[6] = "Bio: Unknown";
            managerBioLogistics[7] = "Bio: Unknown";
            managerBioLogistics[8] = "Bio: Unknown";
            managerBioLogistics[9] = "Bio: Unknown";
        }
        catch { Debug.Log("Error picking manager bio"); }
    }


    /// <summary>
    /// Hires from the cheapest school: 70 percent level 1, 25 percent level 2, 5 percent level 3.
    /// It costs 50 dark matter unless a free public hire is banked.
    /// </summary>
    public void PublicSchool()
    {
        // Hides this step's tutorial arrow once the player hires here.
        managerTutorialArrow[2].SetActive(false);

        tempBool = false;
        // Scans all slots and keeps the first unowned index; tempBool stops later free slots from
        // overwriting it.
        for (int i = 0; i < managerOwnedBool.Length; i++)
        {
            if (managerOwnedBool[i] == false && tempBool == false)
            {
                managerSlotInt = i;
                tempBool = true;
            }
        }

        // Random.Range with ints excludes the upper bound, so this gives 0 to 99. Values 0 to 69
        // give level 1, 70 to 94 level 2 and 95 to 99 level 3.
        randomInt = Random.Range(0, 100);
        if (randomInt < 70)
        {
            managerLevel[managerSlotInt] = 1;
        }
        else if (randomInt >= 70 && randomInt < 95)
        {
            managerLevel[managerSlotInt] = 2;
        }
        else
        {
            managerLevel[managerSlotInt] = 3;
        }

        // The level must be set before this call, because AssignManagerDetails reads it for the
        // early-game overrides and the second buff roll.
        AssignManagerDetails();

        // A banked free hire is used up first, and dark matter is charged only when none is left.
        if (freeManagers[0] >= 1)
        {
            freeManagers[0]--;
        }
        else
        {
            homebase.darkMatter -= 50;
        }

        uiManager.DarkMatterUpdate();
        managersHiredTotal++;
        managersHiredTotalTier1++;
        // Records a new record level for later checks.
        if (managerLevel[managerSlotInt] > highestLevelManagerOwnedOnce)
        {
            highestLevelManagerOwnedOnce = managerLevel[managerSlotInt];
        }
        UnityAnalytic.Instance.ManagerPublicHired();

    }


    /// <summary>
    /// Mid-tier school: 75 percent level 3 and 25 percent level 4, costing 300 dark matter unless a
    /// free private hire is banked.
    /// </summary>
    public void PrivateSchool()
    {

        tempBool = false;
        // Same first-free-slot search as in PublicSchool.
        for (int i = 0; i < managerOwnedBool.Length; i++)
        {
            if (managerOwnedBool[i] == false && tempBool == false)
            {
                managerSlotInt = i;
                tempBool = true;
            }
        }

        // Values 0 to 74 give level 3 and 75 to 99 give level 4, so every hire here reaches the
        // second buff threshold.
        randomInt = Random.Range(0, 100);
        if (randomInt < 75)
        {
            managerLevel[managerSlotInt] = 3;
        }
        else 
        {
            managerLevel[managerSlotInt] = 4;
        }

        AssignManagerDetails();

        // Free private hires sit in freeManagers index 1.
        if (freeManagers[1] >= 1)
        {
            freeManagers[1]--;
        }
        else
        {
            homebase.darkMatter -= 300;
        }

        uiManager.DarkMatterUpdate();
        managersHiredTotal++;
        managersHiredTotalTier2++;
        if (managerLevel[managerSlotInt] > highestLevelManagerOwnedOnce)
        {
            highestLevelManagerOwnedOnce = managerLevel[managerSlotInt];
        }
        UnityAnalytic.Instance.ManagerPrivateHired();
    }


    /// <summary>
    /// Top school: 75 percent level 4 and 25 percent level 5, costing 500 dark matter unless a free
    /// brilliant hire is banked.
    /// </summary>
    public void BrilliantSchool()
    {
        // Same first-free-slot search as in the other schools.
        tempBool = false;
        for (int i = 0; i < managerOwnedBool.Length; i++)
        {
            if (managerOwnedBool[i] == false && tempBool == false)
            {
                managerSlotInt = i;
                tempBool = true;
            }
        }

        // Values 0 to 74 give level 4 and 75 to 99 give level 5.
        randomInt = Random.Range(0, 100);
        if (randomInt < 75)
        {
            managerLevel[managerSlotInt] = 4;
        }
        else
        {
            managerLevel[managerSlotInt] = 5;
        }
        
        AssignManagerDetails();

        // Free brilliant hires sit in freeManagers index 2.
        if (freeManagers[2] >= 1)
        {
            freeManagers[2]--;
        }
        else
        {
            homebase.darkMatter -= 500;
        }

        uiManager.DarkMatterUpdate();
        managersHiredTotal++;
        managersHiredTotalTier3++;
        if (managerLevel[managerSlotInt] > highestLevelManagerOwnedOnce)
        {
            highestLevelManagerOwnedOnce = managerLevel[managerSlotInt];
        }
        UnityAnalytic.Instance.ManagerBrilliantHired();
    }


    /// <summary>
    /// Finishes a hire in managerSlotInt, whose level the caller has already set. It rolls class
    /// and look, gender, name and face, applies the early-game overrides, rolls the second buff and
    /// bio, stamps the hire date and start level, computes stats and opens the detail panel as a
    /// new manager.
    /// </summary>
    public void AssignManagerDetails()
    {
        //DICTATE EVERY MANAGERS ODDS - ADD UP TO 100
        randomInt = Random.Range(0, 100);
        // Random.Range(0, 100) yields 0 to 99, so the three tested ranges split it into 33, 33 and
        // 34 values for classes 0, 1 and 2.
        if (randomInt < 33)
        {
            randomClassInt = 0;
        }
        else if (randomInt >= 33 && randomInt < 66)
        {
            randomClassInt = 1;
        }
        else if (randomInt >= 66 && randomInt < 100)
        {
            randomClassInt = 2;
        }
        else
        {
            randomClassInt = 3;
        }

        //THEN ASSIGN CLOTHES AND HAT NUMBER BASED ON CLASS
        if (randomClassInt == 0)
        {
            // Head and clothes follow the class; CalculateManagerStats sets them again by class
            // later.
            managerHeadInt[managerSlotInt] = 0;
            managerClothesInt[managerSlotInt] = 0;
        }
        else if (randomClassInt == 1)
        {
            managerHeadInt[managerSlotInt] = 1;
            managerClothesInt[managerSlotInt] = 1;
        }
        else if (randomClassInt == 2)
        {
            managerHeadInt[managerSlotInt] = 2;
            managerClothesInt[managerSlotInt] = 2;
        }
        else if (randomClassInt == 3)
        {
            managerHeadInt[managerSlotInt] = 3;
            managerClothesInt[managerSlotInt] = 3;
        }

        // The slot that holds the pack manager keeps the pack look even if it is filled by a new
        // hire.
        if (managerSlotInt == managerPackManagerInt && managerPackPurchasedBool)
        {
            managerHeadInt[managerSlotInt] = 4;
            managerClothesInt[managerSlotInt] = 0;
        }


        //Manager gets random name and face number
        randomInt = Random.Range(0, 100);
        // Values 51 to 99 pick female, which is 49 chances in 100, and 0 to 50 pick male.
        if (randomInt > 50)
        {
            randomInt = Random.Range(0, nameChoicesFemale.Length);
            managerName[managerSlotInt] = nameChoicesFemale[randomInt];
            // Integer Random.Range excludes the maximum, so female faces are 0 to 7 and male faces
            // below are 15 to 21.
            managerFaceInt[managerSlotInt] = Random.Range(0, 8);
            gender[managerSlotInt] = 1;
        }
        else
        {

            randomInt = Random.Range(0, nameChoicesMale.Length);
            managerName[managerSlotInt] = nameChoicesMale[randomInt];
            managerFaceInt[managerSlotInt] = Random.Range(15, 22);
            gender[managerSlotInt] = 0;
        }

        managerClass[managerSlotInt] = randomClassInt;
        managerOwnedBool[managerSlotInt] = true;
        // The owned count is raised here, so the first and second hire tests below see 1 and 2.
        managersOwned++;

        // A first manager below level 3 is forced to a level 1 miner, whatever was rolled.
        if (managersOwned == 1 && managerLevel[managerSlotInt] < 3)
        {
            managerClass[managerSlotInt] = 0;
            managerLevel[managerSlotInt] = 1;
        }

        // A second manager below level 3 is raised to level 2; the class is left as rolled.
        if (managersOwned == 2 && managerLevel[managerSlotInt] < 3)
        {
            managerLevel[managerSlotInt] = 2;
        }


        // Initial2ndBuffAssign and CalculateManagerStats both read IntSelect.managerSelectInt, so
        // it has to point at the new slot first.
        IntSelect.managerSelectInt = managerSlotInt;


        if (managerLevel[IntSelect.managerSelectInt] >= 3)
        {
            Initial2ndBuffAssign();
        }

        hireDate[managerSlotInt] = System.DateTime.Now;
        // Recorded after the overrides, so a first hire rolled at level 2 still shows start level
        // 1.
        startLevel[managerSlotInt] = managerLevel[managerSlotInt];
        if (managerClass[managerSlotInt] == 0)
        {
            // Bio rolls start at 1 to skip the "Unknown" entry 0. Class 3 has no branch here.
            managerBioInt[managerSlotInt] = Random.Range(1, managerBioMiner.Length);
        }
        else if (managerClass[managerSlotInt] == 1)
        {
            managerBioInt[managerSlotInt] = Random.Range(1, managerBioPilot.Length);
        }
        else if (managerClass[managerSlotInt] == 2)
        {
            managerBioInt[managerSlotInt] = Random.Range(1, managerBioLogistics.Length);
        }

        // Works out the new manager's multipliers, strings and the global totals before the panel
        // shows them.
        CalculateManagerStats();

        // Marks the panel as opened for a fresh hire, not for a planet's assigned manager.
        managerDetailPanelOpenedFromAssignedManager = false;
        managerDetailPanelOpenedFromNewManager = true;
        uiManager.ManagerDetailPanelOpen();
    }


    /// <summary>
    /// Rolls the second buff kind for the selected manager; integer Random.Range(0, 5) gives 0 to
    /// 4, matching the five kinds in CalculateManagerStats.
    /// </summary>
    public void Initial2ndBuffAssign()
    {
        manager2ndBuffInt[IntSelect.managerSelectInt] = Random.Range(0, 5);
    }


    /// <summary>
    /// Recomputes stats for the manager at IntSelect.managerSelectInt, then rebuilds the global
    /// totals over all managers. The class gives the main multiplier scaled by level and project
    /// bonus. Level 3 and up adds a second buff whose size depends only on level. Example: a level
    /// 3 pilot with one project unlocked gets 0.5 * 3 * 1.1 = 1.65, shown as "Ship Speed x2.65".
    /// </summary>
    public void CalculateManagerStats()
    {
        int i = IntSelect.managerSelectInt;

        // Each of projects 55, 56 and 57 multiplies by 1.1, so all three give 1.1 cubed, about
        // 1.331.
        projectBonusTotal = 1f;

        if (projects.projectUnlockedBool[55])
        {
            projectBonusTotal *= 1.1f;
        }

        if (projects.projectUnlockedBool[56])
        {
            projectBonusTotal *= 1.1f;
        }

        if (projects.projectUnlockedBool[57])
        {
            projectBonusTotal *= 1.1f;
        }
        

        if (managerClass[i] == 0)
        {
            // Miner: 0.25 per level, so a level 4 miner with no projects gets 1.0 and shows "Mine
            // Rate x2.00".
            mineRate[i] = 0.25f * managerLevel[i] * projectBonusTotal;

            shipSpeed[i] = 0f;
            cargo[i] = 0f;

            managerStatString0[i] = "Mine Rate x" + (1 + mineRate[i]).ToString("f2");
            
            if (managerLevel[i] < 3)
            {
                managerStatString1[i] = "";
            }

            managerStatString2[i] = "";

            // Look indices are reset from the class every time, so any earlier look is replaced
            // here.
            managerClothesInt[i] = 0;
            managerHeadInt[i] = 0;
        }
        else if (managerClass[i] == 1)
        {
            // Pilot: 0.5 per level; at level 5 with no projects this gives 2.5, which shows as
            // x3.50.
            shipSpeed[i] = .5f* managerLevel[i] * projectBonusTotal;

            mineRate[i] = 0f;
            cargo[i] = 0f;

            managerStatString0[i] = "Ship Speed x" + (1 + shipSpeed[i]).ToString("f2");

            if (managerLevel[i] < 3)
            {
                managerStatString1[i] = "";
            }

            managerStatString2[i] = "";

            managerClothesInt[i] = 1;
            managerHeadInt[i] = 1;
        }
        //PACKAGING
        else if (managerClass[i] == 2)
        {
            // Packaging: 0.5 per level on cargo only.
            cargo[i] = .5f * managerLevel[i] * projectBonusTotal;

            mineRate[i] = 0f;
            shipSpeed[i] = 0f;

            managerStatString0[i] = "Cargo x" + (1 + cargo[i]).ToString("f2");

            if (managerLevel[i] < 3)
            {
                managerStatString1[i] = "";
            }

            managerStatString2[i] = "";

            managerClothesInt[i] = 2;
            managerHeadInt[i] = 2;
        }
        //LEADERS
        else if (managerClass[i] == 3)
        {
            // Leader spreads smaller rates over all three stats; a level 2 leader with no projects
            // gets mine 0.2, ship 0.4 and cargo 0.4.
            mineRate[i] = 0.1f * managerLevel[i] * projectBonusTotal;
            shipSpeed[i] = 0.2f * managerLevel[i] * projectBonusTotal;
            cargo[i] = 0.2f * managerLevel[i] * projectBonusTotal;

            managerStatString0[i] = "Mine Rate x" + (1 + mineRate[i]).ToString("f2");

            if (managerLevel[i] < 3)
            {
                managerStatString1[i] = "Ship Speed x" + (1 + shipSpeed[i]).ToString("f2");
            }

            managerStatString2[i] = "Cargo x" + (1 + cargo[i]).ToString("f2");

            managerClothesInt[i] = 3;
            managerHeadInt[i] = 3;
        }





        //SPECIAL EDIT FOR MANAGER PACK RESTORE
        if (i == managerPackManagerInt && managerPackPurchasedBool)
        {
            // Comes after the class block, so the pack manager keeps head 4 and clothes 0 whatever
            // its class.
            managerHeadInt[i] = 4;
            managerClothesInt[i] = 0;
        }


        //SECOND BUFF CALCULATIONS
        if (managerLevel[i] >= 3)
        {
            //Mining
            if (manager2ndBuffInt[i] == 0)
            {
                if (managerLevel[i] == 3)
                {
                    managerGlobalMineRate[i] = 0.05f * projectBonusTotal;
                }
                else if (managerLevel[i] == 4)
                {
                    managerGlobalMineRate[i] = 0.1f * projectBonusTotal;
                }
                else if (managerLevel[i] == 5)
                {
                    // Level 5 mining gives 0.2, shown as "ALL Mine Rate x1.20", the same figure
                    // the pack panel lists for its second bonus.
                    managerGlobalMineRate[i] = 0.2f * projectBonusTotal;
                }
                else
                {
                    managerGlobalMineRate[i] = 0.3f * projectBonusTotal;
                }

                managerStatString1[i] = "ALL Mine Rate x" + (1 + managerGlobalMineRate[i]).ToString("f2");
            }
            //Shipspeed
            else if (manager2ndBuffInt[i] == 1)
            {
                if (managerLevel[i] == 3)
                {
                    managerGlobalShipSpeed[i] = 0.1f * projectBonusTotal;
                }
                else if (managerLevel[i] == 4)
                {
                    managerGlobalShipSpeed[i] = 0.2f * projectBonusTotal;
                }
                else if (managerLevel[i] == 5)
                {
                    managerGlobalShipSpeed[i] = 0.4f * projectBonusTotal;
                }
                else
                {
                    // Levels above 5 reach this branch: 0.6 with no projects, shown as x1.60.
                    managerGlobalShipSpeed[i] = 0.6f * projectBonusTotal;
                }

                managerStatString1[i] = "ALL Ship Speed x" + (1 + managerGlobalShipSpeed[i]).ToString("f2");
            }
            //Cargo
            else if (manager2ndBuffInt[i] == 2)
            {
                if (managerLevel[i] == 3)
                {
                    managerGlobalCargo[i] = 0.1f * projectBonusTotal;
                }
                else if (managerLevel[i] == 4)
                {
                    managerGlobalCargo[i] = 0.2f * projectBonusTotal;
                }
                else if (managerLevel[i] == 5)
                {
                    managerGlobalCargo[i] = 0.4f * projectBonusTotal;
                }
                else
                {
                    managerGlobalCargo[i] = 0.6f * projectBonusTotal;
                }

                managerStatString1[i] = "ALL Cargo x" + (1 + managerGlobalCargo[i]).ToString("f2");
            }
            //Smelting
            else if (manager2ndBuffInt[i] == 3)
            {
                if (managerLevel[i] == 3)
                {
                    managerGlobalSmeltSpeed[i] = 0.05f * projectBonusTotal;
                }
                else if (managerLevel[i] == 4)
                {
                    managerGlobalSmeltSpeed[i] = 0.1f * projectBonusTotal;
                }
                else if (managerLevel[i] == 5)
                {
                    managerGlobalSmeltSpeed[i] = 0.2f * projectBonusTotal;
                }
                else
                {
                    managerGlobalSmeltSpeed[i] = 0.4f * projectBonusTotal;
                }

                managerStatString1[i] = "ALL Smelt Speed x" + (1 + managerGlobalSmeltSpeed[i]).ToString("f2");
            }
            //Crafting
            else if (manager2ndBuffInt[i] == 4)
            {
                if (managerLevel[i] == 3)
                {
                    managerGlobalCraftSpeed[i] = 0.05f * projectBonusTotal;
                }
                else if (managerLevel[i] == 4)
                {
                    managerGlobalCraftSpeed[i] = 0.1f * projectBonusTotal;
                }
                else if (managerLevel[i] == 5)
                {
                    managerGlobalCraftSpeed[i] = 0.2f * projectBonusTotal;
                }
                else
                {
                    managerGlobalCraftSpeed[i] = 0.4f * projectBonusTotal;
                }

                managerStatString1[i] = "ALL Craft Speed x" + (1 + managerGlobalCraftSpeed[i]).ToString("f2");
            }
        }


        // Every stat change also refreshes the totals, so that planet code reading them gets
        // current values.
        CalculateManagerGlobalBuffs();

    }


    /// <summary>
    /// Adds up the second buffs of every owned, active manager at level 3 or above into the five
    /// totals. Example: two active level 4 managers with ship speed buffs and no projects give 0.2
    /// + 0.2 = 0.4. Locals are used so that the totals are replaced in one step and are 0 when
    /// nobody qualifies.
    /// </summary>
    public void CalculateManagerGlobalBuffs()
    {
        float MiningTemp = 0f;
        float ShipSpeedTemp = 0f;
        float CargoTemp = 0f;
        float SmeltSpeedTemp = 0f;
        float CraftSpeedTemp = 0f;

        for (int i = 0; i < managerOwnedBool.Length; i++)
        {
            if (managerOwnedBool[i])
            {
                // Unassigned managers add nothing, so assigning or unassigning changes the global
                // totals.
                if (managerLevel[i] >= 3 && managerActiveBool[i])
                {
                    if (manager2ndBuffInt[i] == 0)
                    {
                        MiningTemp += managerGlobalMineRate[i];

                    }
                    else if (manager2ndBuffInt[i] == 1)
                    {
                        ShipSpeedTemp += managerGlobalShipSpeed[i];
                    }
                    else if (manager2ndBuffInt[i] == 2)
                    {
                        CargoTemp += managerGlobalCargo[i];
                    }
                    else if (manager2ndBuffInt[i] == 3)
                    {
                        SmeltSpeedTemp += managerGlobalSmeltSpeed[i];
                    }
                    else if (manager2ndBuffInt[i] == 4)
                    {
                        CraftSpeedTemp += managerGlobalCraftSpeed[i];
                    }
                }
            }
        }

        managerGlobalMineRateTotal = MiningTemp;
        managerGlobalShipSpeedTotal = ShipSpeedTemp;
        managerGlobalCargoTotal = CargoTemp;
        managerGlobalSmeltSpeedTotal = SmeltSpeedTemp;
        managerGlobalCraftSpeedTotal = CraftSpeedTemp;
    }


    /// <summary>
    /// Recounts managersOwned from the owned flags and recomputes every owned manager. It leaves
    /// IntSelect.managerSelectInt on the last owned slot, so callers that need a particular manager
    /// selected afterwards must set it again.
    /// </summary>
    public void CalculateManagerStatsAll()
    {
        managersOwned = 0;
        for (int i = 0; i < managerOwnedBool.Length; i++)
        {
            if (managerOwnedBool[i])
            {
                // CalculateManagerStats reads this index, so it is moved to each owned slot in
                // turn.
                IntSelect.managerSelectInt = i;
                managersOwned++;
                CalculateManagerStats();
            }
        }
    }


    /// <summary>
    /// Assign button handler. Opened from a planet's current manager, it unassigns that manager.
    /// Otherwise it puts the selected manager on the selected planet, first moving any manager
    /// already there off. Both paths end by recomputing all stats and the planet figures.
    /// </summary>
    public void ManagerAssign()
    {
        if (!managerDetailPanelOpenedFromAssignedManager)
        {
            // The planet already has a manager, so it is taken off first as a swap.
            if (planets.managerAssignedBool[IntSelect.planetSelectInt])
            {
                Debug.Log("Check");

                // Tells ManagerUnassign to skip its full recalculation, since this method does one
                // at its end.
                managerSwapBool = true;

                // Must run before managerAssignedInt is overwritten below, because ManagerUnassign
                // uses that entry to clear the old manager's active flag.
                ManagerUnassign();
            }

            planets.managerAssignedBool[IntSelect.planetSelectInt] = true;
            planets.managerAssignedInt[IntSelect.planetSelectInt] = IntSelect.managerSelectInt;
            managerPlanetInt[IntSelect.managerSelectInt] = IntSelect.planetSelectInt;
            // Marking the manager active lets its second buff count toward the global totals.
            managerActiveBool[IntSelect.managerSelectInt] = true;

            // Recounts the used slots after the planet flag is set.
            CalculateSlots();

            if (uiManager.managerDetailPanelOpenBool)
            {
                uiManager.ManagerDetailPanelClose();
            }

            uiManager.ManagerPanelOpen();
            uiManager.managerAssignedTile.SetActive(true);

            // Planet upgrade figures depend on manager multipliers, so an open planet panel is
            // redrawn.
            if (uiManager.planetPanelOpenBool)
            {
                uiManager.PlanetManagerInfoUpdate();

                uiManager.MiningSpeedUpgradeUpdate();
                uiManager.TravelSpeedUpgradeUpdate();
                uiManager.CargoUpgradeUpdate();
            }

            uiManager.managerAssignedSpaceIconObject[IntSelect.planetSelectInt].SetActive(true);
        }
        else
        {
            ManagerUnassign();
        }

        // Recomputes after the assignment so that the new active flag changes the totals before
        // the planets recalculate.
        CalculateManagerStatsAll();
        planets.AllPlanetCalcs();
        planets.CalculateAllSecondsToCompleteTrips();
        planets.PlanetMaxSpeedCheckAll();
    }

    /// <summary>
    /// Takes the manager off the selected planet: it clears the planet flag and that manager's
    /// active flag, redraws the panels, then recalculates the planets. During a swap the stat
    /// recalculation is left to ManagerAssign, and the swap flag is cleared here.
    /// </summary>
    public void ManagerUnassign()
    {
        planets.managerAssignedBool[IntSelect.planetSelectInt] = false;
        // The manager to clear is looked up through the planet's managerAssignedInt entry, not
        // through the selected manager.
        managerActiveBool[planets.managerAssignedInt[IntSelect.planetSelectInt]] = false;
        uiManager.managerAssignedTile.SetActive(false);

        CalculateSlots();

        if (uiManager.managerDetailPanelOpenBool)
        {
            uiManager.ManagerDetailPanelClose();
        }

        uiManager.ManagerPanelOpen();

        if (uiManager.planetPanelOpenBool)
        {
            uiManager.PlanetManagerInfoUpdate();
            uiManager.MiningSpeedUpgradeUpdate();
            uiManager.TravelSpeedUpgradeUpdate();
            uiManager.CargoUpgradeUpdate();
        }
        uiManager.managerAssignedSpaceIconObject[IntSelect.planetSelectInt].SetActive(false);

        // Outside a swap the global totals are rebuilt now, so that the removed manager's buff is
        // gone before the planets recalculate.
        if (!managerSwapBool)
        {
            CalculateManagerStatsAll();
        }

        planets.AllPlanetCalcs();
        // Cleared after use so the next plain unassign recalculates as normal.
        managerSwapBool = false;

        planets.CalculateAllSecondsToCompleteTrips();
        planets.PlanetMaxSpeedCheckAll();
    }


    /// <summary>
    /// Counts planets with a manager assigned; this is the used-slot figure compared with maxSlots.
    /// </summary>
    public void CalculateSlots()
    {
        currentSlots = 0;

        for (int i = 0; i < planets.managerAssignedBool.Length; i++)
        {
            if (planets.managerAssignedBool[i])
            {
                currentSlots++;
            }
        }
    }


    /// <summary>
    /// Buys one more manager slot at the last price from SlotsIncreasePriceCalc, then returns to
    /// the recruit panel if it is open, or to the manager panel if not.
    /// </summary>
    public void SlotsIncrease()
    {
        homebase.darkMatter -= slotIncreasePrice;

        uiManager.DarkMatterUpdate();
        maxSlots += 1;

        uiManager.ManagerSlotPanelClose();

        if (uiManager.managerRecruitPanelOpenBool)
        {
            uiManager.ManagerRecruitPanelOpen();
        }
        else
        {
            uiManager.ManagerPanelOpen();
        }

        UnityAnalytic.Instance.ManagerSlotIncrease();
    }


    /// <summary>
    /// The price grows with the slot count: 2 slots cost 100 dark matter for the next, and 5 slots
    /// cost 250.
    /// </summary>
    public void SlotsIncreasePriceCalc()
    {
        slotIncreasePrice = maxSlots * 50;
    }


    /// <summary>
    /// The coroutine is started by name, so it can also be stopped by name.
    /// </summary>
    public void PromoteManager()
    {
        StartCoroutine("PromoteManagerFunction");
    }


    /// <summary>
    /// Promotes the manager in IntSelect.managerPromoteSelectInt by one level and removes every
    /// manager flagged in promoteManagerSelectBool, freeing their planets. It recomputes the
    /// promoted manager, waits one second, then reshows the panel and reports the new level.
    /// </summary>
    public IEnumerator PromoteManagerFunction()
    {
        managersPromoted++;

        // CalculateManagerStats and Initial2ndBuffAssign read managerSelectInt, so it is pointed
        // at the manager being promoted.
        IntSelect.managerSelectInt = IntSelect.managerPromoteSelectInt;

        uiManager.ManagerPromotePanelClose();
        uiManager.ManagerDetailPanelOpen();

        managerLevel[IntSelect.managerPromoteSelectInt] += 1;

        // Reaching level 3 is the first moment a second buff exists, so one is rolled only at that
        // step; later promotions keep the kind.
        if (managerLevel[IntSelect.managerSelectInt] == 3)
        {
            Initial2ndBuffAssign();
        }

        for (int i = 0; i < promoteManagerSelectBool.Length; i++)
        {
            if (promoteManagerSelectBool[i])
            {
                // A consumed manager on a planet frees that planet and stops counting toward the
                // totals.
                if (managerActiveBool[i])
                {
                    planets.managerAssignedBool[managerPlanetInt[i]] = false;
                    managerActiveBool[i] = false;
                }
                managerOwnedBool[i] = false;

            }
        }

        // The owned count drops by a fixed three, whatever the number of flags set in
        // promoteManagerSelectBool.
        managersOwned -= 3;
        // Recomputing the promoted manager also rebuilds the totals, which leave out the now
        // unowned managers.
        CalculateManagerStats();


        if (managerLevel[IntSelect.managerPromoteSelectInt] > highestLevelManagerOwnedOnce)
        {
            highestLevelManagerOwnedOnce = managerLevel[IntSelect.managerPromoteSelectInt];
        }


        //UI Activate Stuff
        yield return new WaitForSeconds(1f);
        uiManager.ManagerDetailPanelOpen();
        uiManager.managerPromotedTextObject.SetActive(true);
        achievements.GooglePlayAchievementsCheck();

        // Levels 2 to 6 each have their own analytics event; other levels send none.
        if (managerLevel[IntSelect.managerPromoteSelectInt] == 2)
        {
            UnityAnalytic.Instance.ManagerPromote2();
        }
        else if (managerLevel[IntSelect.managerPromoteSelectInt] == 3)
        {
            UnityAnalytic.Instance.ManagerPromote3();
        }
        else if (managerLevel[IntSelect.managerPromoteSelectInt] == 4)
        {
            UnityAnalytic.Instance.ManagerPromote4();
        }
        else if (managerLevel[IntSelect.managerPromoteSelectInt] == 5)
        {
            UnityAnalytic.Instance.ManagerPromote5();
        }
        else if (managerLevel[IntSelect.managerPromoteSelectInt] == 6)
        {
            UnityAnalytic.Instance.ManagerPromote6();
        }
    }


    /// <summary>
    /// Removes the selected manager: it frees its planet if active, clears its flags, rebuilds the
    /// global totals without it, recalculates the planets and returns to the manager panel.
    /// </summary>
    public void DiscardManager()
    {
        // managerPlanetInt is read only for an active manager, since an inactive one may still
        // hold an old planet index.
        if (managerActiveBool[IntSelect.managerSelectInt])
        {
            planets.managerAssignedBool[managerPlanetInt[IntSelect.managerSelectInt]] = false;
        }

        managerOwnedBool[IntSelect.managerSelectInt] = false;
        managerActiveBool[IntSelect.managerSelectInt] = false;
        managersOwned--;
        // Only the totals need rebuilding, because the discarded manager is no longer owned and is
        // skipped.
        CalculateManagerGlobalBuffs();
        planets.AllPlanetCalcs();
        planets.CalculateAllSecondsToCompleteTrips();
        planets.PlanetMaxSpeedCheckAll();

        uiManager.ManagerDiscardClose();
        uiManager.ManagerDetailPanelClose();
        uiManager.ManagerPanelOpen();
    }


    /// <summary>
    /// Shows or hides each planet's space icon from its assigned flag, for planets 0 through
    /// bestPlanetUnlocked inclusive.
    /// </summary>
    public void ManagerSpaceIconCheck()
    {
        for (int i = 0; i <= (planets.bestPlanetUnlocked); i++)
        {
            if (planets.managerAssignedBool[i])
            {
                uiManager.managerAssignedSpaceIconObject[i].SetActive(true);
            }
            else
            {
                uiManager.managerAssignedSpaceIconObject[i].SetActive(false);
            }
        }
    }


    /// <summary>
    /// Opens the detail panel for the manager on the selected planet, and sets the flags that make
    /// the assign button act as unassign.
    /// </summary>
    public void ManagerDetailOpenFromAssignedManager()
    {
        IntSelect.managerSelectInt = planets.managerAssignedInt[IntSelect.planetSelectInt];
        managerDetailPanelOpenedFromAssignedManager = true;
        managerDetailPanelOpenedFromNewManager = false;

        uiManager.ManagerDetailPanelOpen();

    }


    /// <summary>
    /// Grants a level 3 manager without charge or hire counters. Because the level is 3 before
    /// AssignManagerDetails runs, the early-game overrides are skipped and a second buff is rolled.
    /// </summary>
    public void ManagerUnlock3Star()
    {
        tempBool = false;
        // Same first-free-slot search as the schools.
        for (int i = 0; i < managerOwnedBool.Length; i++)
        {
            if (managerOwnedBool[i] == false && tempBool == false)
            {
                managerSlotInt = i;
                tempBool = true;
            }
        }
        managerLevel[managerSlotInt] = 3;
        AssignManagerDetails();

        if (managerLevel[managerSlotInt] > highestLevelManagerOwnedOnce)
        {
            highestLevelManagerOwnedOnce = managerLevel[managerSlotInt];
        }
    }


    /// <summary>
    /// Counts the managers currently on planets.
    /// </summary>
    public void ManagersCurrentlyAssignedCalc()
    {
        managersCurrentlyAssigned = 0;

        for (int i = 0; i < managerActiveBool.Length; i++)
        {
            if (managerActiveBool[i])
            {
                managersCurrentlyAssigned++;
            }
        }
    }

    /// <summary>
    /// Flips the detail card. The back shows hire date, start level and bio and hides the action
    /// buttons; the front restores them. backsidePanelOpenBool records which side is up.
    /// </summary>
    public void SwitchToBackSide()
    {
        if (!backsidePanelOpenBool)
        {
            uiManager.managerDetailPromoteButtonObject.SetActive(false);
            uiManager.managerDetailDiscardButtonObject.SetActive(false);
            uiManager.managerDetailAssignButtonObject.SetActive(false);
            managerDetailPanelManagerObject.SetActive(false);
            backsideObject.SetActive(true);
            backsidePanelOpenBool = true;

            hireDateText.text = "Hire Date: " + hireDate[IntSelect.managerSelectInt].ToString("MMMMM dd yyyy");
            startLevelText.text = "Start Level: " + startLevel[IntSelect.managerSelectInt].ToString("f0");


            // Rebuilds the bio strings with the selected manager's current name and pronouns
            // before one is picked.
            ManagerBios();

            // The bio list follows the class; class 3 has no branch, so bioText keeps its earlier
            // text.
            if (managerClass[IntSelect.managerSelectInt] == 0)
            {
                bioText.text = managerBioMiner[managerBioInt[IntSelect.managerSelectInt]];
            }
            else if (managerClass[IntSelect.managerSelectInt] == 1)
            {
                bioText.text = managerBioPilot[managerBioInt[IntSelect.managerSelectInt]];
            }
            else if (managerClass[IntSelect.managerSelectInt] == 2)
            {
                bioText.text = managerBioLogistics[managerBioInt[IntSelect.managerSelectInt]];
            }


            // Bio index 0 means no recorded history, so all three fields show Unknown.
            if (managerBioInt[IntSelect.managerSelectInt] == 0)
            {
                hireDateText.text = "Hire Date: Unknown";
                startLevelText.text = "Start Level: Unknown";
                bioText.text = "Bio Unknown";
            }

            // Checked last, so the pack manager's fixed text replaces anything set above.
            if (IntSelect.managerSelectInt == managerPackManagerInt && managerPackPurchasedBool)
            {
                hireDateText.text = "Hire Date: " + hireDate[IntSelect.managerSelectInt].ToString("MMMMM dd yyyy");
                startLevelText.text = "Start Level: " + startLevel[IntSelect.managerSelectInt].ToString("f0");
                bioText.text = managerName[IntSelect.managerSelectInt] + " was initially designed with the intent to annihilate an entire species of rodents on Drasta to combat sickness. Once his mission was completed, he was reassigned to other various tasks. Ark leaders found him to be far more efficient than his human counterparts";
            }
        }
        //FRONTSIDE IF
        else
        {
            uiManager.managerDetailPromoteButtonObject.SetActive(true);
            uiManager.managerDetailDiscardButtonObject.SetActive(true);
            uiManager.managerDetailAssignButtonObject.SetActive(true);
            managerDetailPanelManagerObject.SetActive(true);
            backsideObject.SetActive(false);
            backsidePanelOpenBool = false;
        }
    }

    /// <summary>
    /// Opens the rename panel with empty text, and starts the validator that enables or disables
    /// the accept button.
    /// </summary>
    public void NameButtonFunction()
    {
        sounds.Sound0();

        nameChangePanel.SetActive(true);
        nameChangeText.text = "";

        StartCoroutine("NameChangeChecker");

    }


    /// <summary>
    /// Saves the typed text as the selected manager's name, redraws the detail panel and stops the
    /// validator. The accept button is only enabled while NameChangeChecker finds 1 to 12
    /// characters.
    /// </summary>
    public void NameChange()
    {
        nameChangeString = nameChangeText.text;
        managerName[IntSelect.managerSelectInt] = nameChangeString;
        //DON"T NEED TO CALCULATE STATS OR DISPLAY PLANET PANEL

        uiManager.ManagerDetailPanelOpen();

        nameChangePanel.SetActive(false);

        StopCoroutine("NameChangeChecker");
    }


    /// <summary>
    /// Closes the rename panel without saving and stops the validator.
    /// </summary>
    public void NameClose()
    {
        sounds.Sound1();

        nameChangePanel.SetActive(false);

        StopCoroutine("NameChangeChecker");
    }


    /// <summary>
    /// Polls the input every 0.2 seconds and enables accept only for names of 1 to 12 characters.
    /// It loops until stopped by name from NameChange or NameClose.
    /// </summary>
    public IEnumerator NameChangeChecker()
    {
        while (true)
        {
            nameChangeString = nameChangeText.text;

            if (nameChangeString.Length > 0 && nameChangeString.Length < 13)
            {
                nameChangeAcceptButton.interactable = true;
            }
            else
            {
                nameChangeAcceptButton.interactable = false;
            }

            yield return new WaitForSeconds(.2f);
        }
    }


    /// <summary>
    /// Opens the pack panel from the store with both bonus choices cleared and all bonus images
    /// unselected. The purchase button stays disabled until both choices are made.
    /// </summary>
    public void ManagerPackPanelOpen()
    {
        sounds.Sound0();

        uiManager.StorePanelClose();
        managerPackPanel.SetActive(true);
        managerPackPanelOpenBool = true;

        managerPack1stBonusText.text = "Pick a bonus";
        managerPack2ndBonusText.text = "Pick a bonus";
        managerPack1stChoiceBool = false;
        managerPack2ndChoiceBool = false;

        managerPackPurchaseButton.interactable = false;

        for (int i = 0; i < managerPackBonusImage.Length; i++)
        {
            managerPackBonusImage[i].color = managerPackBonusImageColorUnselected;
        }

        // A purchase owed from a restore swaps in the free button.
        if (managerPackFreeFromRestoreBool)
        {
            managerPackPurchaseButtonFreeObject.SetActive(true);
            managerPackPurchaseButtonObject.SetActive(false);
        }

    }


    /// <summary>
    /// Closes the pack panel and returns to whichever panel opened it, then clears the recruit flag
    /// so the next open defaults to the store.
    /// </summary>
    public void ManagerPackClose()
    {
        managerPackPanel.SetActive(false);
        managerPackPanelOpenBool = false;

        if (!managerPackOpenFromRecruitPanelBool)
        {
            uiManager.StorePanelOpen();
        }
        else
        {
            uiManager.ManagerRecruitPanelOpen();
        }

        managerPackOpenFromRecruitPanelBool = false;
    }


    /// <summary>
    /// Handles the first bonus row, images 0 to 2. The choice becomes the pack manager's class: 0
    /// miner, 1 pilot, 2 packaging. The texts match a level 5 manager with no projects, such as
    /// 0.25 * 5 = 1.25 shown as x2.25.
    /// </summary>
    public void ManagerPack1stBonusSelect()
    {
        sounds.Sound0();

        for (int i = 0; i < 3; i++)
        {
            managerPackBonusImage[i].color = managerPackBonusImageColorUnselected;
        }

        managerPackBonusImage[IntSelect.managerPackBonusSelectInt].color = managerPackBonusImageColorSelected;

        if (IntSelect.managerPackBonusSelectInt == 0)
        {
            managerPack1stBonusText.text = "Mine rate x2.25";
        }
        else if (IntSelect.managerPackBonusSelectInt == 1)
        {
            managerPack1stBonusText.text = "Ship speed x3.50";
        }
        else
        {
            managerPack1stBonusText.text = "Cargo x3.50";
        }

        managerPack1stChoiceInt = IntSelect.managerPackBonusSelectInt;
        managerPack1stChoiceBool = true;

        // Purchase needs both choices and fewer than 49 owned managers.
        if (managerPack1stChoiceBool && managerPack2ndChoiceBool && managersOwned < 49)
        {
            managerPackPurchaseButton.interactable = true;
        }
        else
        {
            managerPackPurchaseButton.interactable = false;
        }
    }


    /// <summary>
    /// Handles the second bonus row, images 3 to 7, offset by 3 from
    /// IntSelect.managerPackBonusSelectInt. The choice becomes manager2ndBuffInt 0 to 4, and the
    /// texts match level 5 second buffs.
    /// </summary>
    public void ManagerPack2ndBonusSelect()
    {
        sounds.Sound0();

        for (int i = 3; i < 8; i++)
        {
            managerPackBonusImage[i].color = managerPackBonusImageColorUnselected;
        }

        managerPackBonusImage[IntSelect.managerPackBonusSelectInt + 3].color = managerPackBonusImageColorSelected;


        if (IntSelect.managerPackBonusSelectInt == 0)
        {
            managerPack2ndBonusText.text = "Mine rate x1.20";
        }
        else if (IntSelect.managerPackBonusSelectInt == 1)
        {
            managerPack2ndBonusText.text = "Ship speed x1.40";
        }
        else if (IntSelect.managerPackBonusSelectInt == 2)
        {
            managerPack2ndBonusText.text = "Cargo x1.40";
        }
        else if (IntSelect.managerPackBonusSelectInt == 3)
        {
            managerPack2ndBonusText.text = "Smelt Speed x1.20";
        }
        else
        {
            managerPack2ndBonusText.text = "Craft Speed x1.20";
        }

        managerPack2ndChoiceInt = IntSelect.managerPackBonusSelectInt;
        managerPack2ndChoiceBool = true;

        // Same purchase check as the first row, so picking in either order enables the button once
        // both are set.
        if (managerPack1stChoiceBool && managerPack2ndChoiceBool && managersOwned < 49)
        {
            managerPackPurchaseButton.interactable = true;
        }
        else
        {
            managerPackPurchaseButton.interactable = false;
        }
    }


    /// <summary>
    /// Delivers the manager pack: 200 dark matter plus a level 5 manager in the first free slot.
    /// Its class and second buff come from the two choices, and the slot is recorded as the pack
    /// manager. It then recomputes all stats and opens the detail panel with discard, promote and
    /// assign hidden.
    /// </summary>
    public void ManagerPackPurchase()
    {
        sounds.Sound0();

        homebase.darkMatter += 200;
        uiManager.DarkMatterUpdate();


        bool slotFound = false;

        // The loop condition stops at the first free slot, so no later slot overwrites it.
        for (int i = 0; i < managerOwnedBool.Length && slotFound == false; i++)
        {
            if (managerOwnedBool[i] == false)
            {
                managerSlotInt = i;
                slotFound = true;
            }
        }

        hireDate[managerSlotInt] = System.DateTime.Now;

        managerLevel[managerSlotInt] = 5;
        startLevel[managerSlotInt] = managerLevel[managerSlotInt];

        managerPackPurchasedBool = true;
        managerName[managerSlotInt] = "Ark Bot 20";
        managerClass[managerSlotInt] = managerPack1stChoiceInt;
        manager2ndBuffInt[managerSlotInt] = managerPack2ndChoiceInt;
        managerFaceInt[managerSlotInt] = 35;
        managerOwnedBool[managerSlotInt] = true;
        // This index, with managerPackPurchasedBool set above, is what CalculateManagerStats and
        // SwitchToBackSide check to give this slot the pack look and bio.
        managerPackManagerInt = managerSlotInt;

        managersOwned++;
        managersHiredTotal++;

        IntSelect.managerSelectInt = managerSlotInt;
        // Recomputes every manager and recounts managersOwned from the owned flags, so the totals
        // include the new manager's second buff.
        CalculateManagerStatsAll();

        managerPackPanel.SetActive(false);
        managerPackPanelOpenBool = false;

        uiManager.ManagerDetailPanelOpen();
        uiManager.managerDetailDiscardButtonObject.SetActive(false);
        uiManager.managerDetailPromoteButtonObject.SetActive(false);
        uiManager.managerDetailAssignButtonObject.SetActive(false);
    }

    /// <summary>
    /// Claims a pack owed from a restore; the flag is cleared first, then the normal purchase runs.
    /// </summary>
    public void ManagerPackPurchaseFree()
    {
        managerPackFreeFromRestoreBool = false;

        ManagerPackPurchase();
    }


    /// <summary>
    /// Opens the pack panel from the recruit panel, and sets the flag that sends ManagerPackClose
    /// back there.
    /// </summary>
    public void ManagerPackOpenFromRecruitPanel()
    {
        managerPackOpenFromRecruitPanelBool = true;
        uiManager.managerRecruitPanel.SetActive(false);
        uiManager.managerRecruitPanelOpenBool = false;

        ManagerPackPanelOpen();
    }
}
