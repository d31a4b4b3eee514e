/*
 * Redeems typed bonus codes. CodeEnter reads the string from a UI Text, checks it against a fixed
 * chain of literal codes and, on a match, grants one reward through another scene component. Each
 * code owns one slot in codeUsedBool. The slot is checked before the grant and set after it, so a
 * code pays out once for as long as that slot stays true. Rewards fall into families by leading
 * digits: cash, dark matter, bundle unlocks, beacon tokens, prestige currency, badges and a
 * manager flag. Cash, dark matter and prestige grants are each followed by a matching UIManager
 * refresh call; the other grants are not.
 */
using UnityEngine;
using UnityEngine.UI;

public class Codes : MonoBehaviour
{
    /// <summary>
    /// Scene components that CodeEnter changes. Each must be set before a code that uses it is
    /// entered, since the branches call into it without checking.
    /// </summary>
    public UIManager uiManager;
    /// <summary>
    /// Target of the cash, dark matter and prestige grants, and owner of the bundle unlock and
    /// ad-disabling methods called below.
    /// </summary>
    public Homebase homebase;
    public Planets planets;
    public Beacon beacon;
    public Challenge challenge;
    public Managers managers;

    /// <summary>
    /// One redeemed flag per code, indexed 0 to 48 in the order the codes appear in CodeEnter
    /// rather than by numeric value. For example, 51300 uses slot 20, while 51600 and 51700, placed
    /// last in the chain, use 47 and 48. The array therefore needs at least 49 entries.
    /// </summary>
    public bool[] codeUsedBool;

    /// <summary>
    /// Holds the text from the most recent CodeEnter call, overwritten on every call whether or not
    /// it matched.
    /// </summary>
    public string code;
    public int codeInt;

    /// <summary>
    /// Its content is compared verbatim with each literal, so a leading space, trailing space or
    /// any other extra character makes no branch match.
    /// </summary>
    public Text codeText;

    /// <summary>
    /// Tests the code against each literal in turn and runs at most one branch. A code that is not
    /// in the chain, or whose flag is already true, returns without changing anything.
    /// </summary>
    public void CodeEnter()
    {
        code = codeText.text;

        // Cash family, slots 0 to 10: codes 33000 through 33500 in steps of 50.
        if(code == "33000")
        {
            if(codeUsedBool[0] == false)
            {
                // Entering "33000" while slot 0 is false adds 1000 to cash and then sets slot 0. A
                // second entry finds the slot true and does nothing.
                homebase.cash += 1000;
                // The refresh follows the addition so the display shows the new total.
                uiManager.CashUpdate();
                // The flag is set inside the same check as the grant, so the code is marked used
                // only once its reward has been applied.
                codeUsedBool[0] = true;
            }
        }
        else if(code == "33050")
        {
            if(codeUsedBool[1] == false)
            {
                homebase.cash += 100000;
                uiManager.CashUpdate();
                codeUsedBool[1] = true;
            }
        }
        else if(code == "33100")
        {
            if(codeUsedBool[2] == false)
            {
                homebase.cash += 1000000;
                uiManager.CashUpdate();
                codeUsedBool[2] = true;
            }
        }
        else if(code == "33150")
        {
            if(codeUsedBool[3] == false)
            {
                homebase.cash += 1000000000;
                uiManager.CashUpdate();
                codeUsedBool[3] = true;
            }
        }
        else if(code == "33200")
        {
            if(codeUsedBool[4] == false)
            {
                // The amounts grow by a factor of 1000 per code from 33150 onward. This literal is
                // an integer, while from 33250 up to 33500 (10^30) the amounts are written as
                // float literals.
                homebase.cash += 1000000000000;
                uiManager.CashUpdate();
                codeUsedBool[4] = true;
            }
        }
        else if(code == "33250")
        {
            if(codeUsedBool[5] == false)
            {
                homebase.cash += 1000000000000000f;
                uiManager.CashUpdate();
                codeUsedBool[5] = true;
            }
        }
        else if(code == "33300")
        {
            if(codeUsedBool[6] == false)
            {
                homebase.cash += 1000000000000000000f;
                uiManager.CashUpdate();
                codeUsedBool[6] = true;
            }
        }
        else if(code == "33350")
        {
            if(codeUsedBool[7] == false)
            {
                homebase.cash += 1000000000000000000000f;
                uiManager.CashUpdate();
                codeUsedBool[7] = true;
            }
        }
        else if(code == "33400")
        {
            if(codeUsedBool[8] == false)
            {
                homebase.cash += 1000000000000000000000000f;
                uiManager.CashUpdate();
                codeUsedBool[8] = true;
            }
        }
        else if(code == "33450")
        {
            if(codeUsedBool[9] == false)
            {
                homebase.cash += 1000000000000000000000000000f;
                uiManager.CashUpdate();
                codeUsedBool[9] = true;
            }
        }
        else if(code == "33500")
        {
            if(codeUsedBool[10] == false)
            {
                homebase.cash += 1000000000000000000000000000000f;
                uiManager.CashUpdate();
                codeUsedBool[10] = true;
            }
        }
        else if(code == "41000")
        {
            // Dark matter family, slots 11 to 19: codes 41000 to 41400 grant 50, 100, 250, 500,
            // 1000, 2000, 3000, 5000 and 10000 in that order.
            if(codeUsedBool[11] == false)
            {
                homebase.darkMatter += 50;
                uiManager.DarkMatterUpdate();
                codeUsedBool[11] = true;
            }
        }
        else if(code == "41050")
        {
            if(codeUsedBool[12] == false)
            {
                homebase.darkMatter += 100;
                uiManager.DarkMatterUpdate();
                codeUsedBool[12] = true;
            }
        }
        else if(code == "41100")
        {
            if(codeUsedBool[13] == false)
            {
                homebase.darkMatter += 250;
                uiManager.DarkMatterUpdate();
                codeUsedBool[13] = true;
            }
        }
        else if(code == "41150")
        {
            if(codeUsedBool[14] == false)
            {
                homebase.darkMatter += 500;
                uiManager.DarkMatterUpdate();
                codeUsedBool[14] = true;
            }
        }
        else if(code == "41200")
        {
            if(codeUsedBool[15] == false)
            {
                homebase.darkMatter += 1000;
                uiManager.DarkMatterUpdate();
                codeUsedBool[15] = true;
            }
        }
        else if(code == "41250")
        {
            if(codeUsedBool[16] == false)
            {
                homebase.darkMatter += 2000;
                uiManager.DarkMatterUpdate();
                codeUsedBool[16] = true;
            }
        }
        else if(code == "41300")
        {
            if(codeUsedBool[17] == false)
            {
                homebase.darkMatter += 3000;
                uiManager.DarkMatterUpdate();
                codeUsedBool[17] = true;
            }
        }
        else if(code == "41350")
        {
            if(codeUsedBool[18] == false)
            {
                homebase.darkMatter += 5000;
                uiManager.DarkMatterUpdate();
                codeUsedBool[18] = true;
            }
        }
        else if(code == "41400")
        {
            if(codeUsedBool[19] == false)
            {
                homebase.darkMatter += 10000;
                uiManager.DarkMatterUpdate();
                codeUsedBool[19] = true;
            }
        }
        else if(code == "51300")
        {
            if(codeUsedBool[20] == false)
            {
                // Slots 20 to 22 call Homebase methods for the starter pack, the epic bundle and
                // ad removal. These branches make no UIManager call of their own.
                homebase.StarterPackUnlock();
                codeUsedBool[20] = true;
            }
        }
        else if(code == "51400")
        {
            if(codeUsedBool[21] == false)
            {
                homebase.EpicBundleUnlock();
                codeUsedBool[21] = true;
            }
        }
        else if(code == "51500")
        {
            if(codeUsedBool[22] == false)
            {
                homebase.DisableAds();
                codeUsedBool[22] = true;
            }
        }
        else if(code == "61000")
        {
            if(codeUsedBool[23] == false)
            {
                // Beacon token family, slots 23 to 28: codes 61000 to 61250 grant 25 up to 1000
                // tokens. Unlike the currency branches, no UIManager refresh follows here.
                beacon.tokens += 25;
                codeUsedBool[23] = true;
            }
        }
        else if(code == "61050")
        {
            if(codeUsedBool[24] == false)
            {
                beacon.tokens += 50;
                codeUsedBool[24] = true;
            }
        }
        else if(code == "61100")
        {
            if(codeUsedBool[25] == false)
            {
                beacon.tokens += 100;
                codeUsedBool[25] = true;
            }
        }
        else if(code == "61150")
        {
            if(codeUsedBool[26] == false)
            {
                beacon.tokens += 250;
                codeUsedBool[26] = true;
            }
        }
        else if(code == "61200")
        {
            if(codeUsedBool[27] == false)
            {
                beacon.tokens += 500;
                codeUsedBool[27] = true;
            }
        }
        else if(code == "61250")
        {
            if(codeUsedBool[28] == false)
            {
                beacon.tokens += 1000;
                codeUsedBool[28] = true;
            }
        }
        else if(code == "79000")
        {
            if(codeUsedBool[29] == false)
            {
                // Prestige currency family, slots 29 to 40: codes 79000 to 79550 grant amounts
                // from 25 to 100000, each followed by PrestigeCurrencyUpdate.
                homebase.prestigeCurrency += 25;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[29] = true;
            }
        }
        else if(code == "79050")
        {
            if(codeUsedBool[30] == false)
            {
                homebase.prestigeCurrency += 50;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[30] = true;
            }
        }
        else if(code == "79100")
        {
            if(codeUsedBool[31] == false)
            {
                homebase.prestigeCurrency += 100;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[31] = true;
            }
        }
        else if(code == "79150")
        {
            if(codeUsedBool[32] == false)
            {
                homebase.prestigeCurrency += 250;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[32] = true;
            }
        }
        else if(code == "79200")
        {
            if(codeUsedBool[33] == false)
            {
                homebase.prestigeCurrency += 500;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[33] = true;
            }
        }
        else if(code == "79250")
        {
            if(codeUsedBool[34] == false)
            {
                homebase.prestigeCurrency += 1000;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[34] = true;
            }
        }
        else if(code == "79300")
        {
            if(codeUsedBool[35] == false)
            {
                homebase.prestigeCurrency += 2500;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[35] = true;
            }
        }
        else if(code == "79350")
        {
            if(codeUsedBool[36] == false)
            {
                homebase.prestigeCurrency += 5000;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[36] = true;
            }
        }
        else if(code == "79400")
        {
            if(codeUsedBool[37] == false)
            {
                homebase.prestigeCurrency += 10000;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[37] = true;
            }
        }
        else if(code == "79450")
        {
            if(codeUsedBool[38] == false)
            {
                homebase.prestigeCurrency += 25000;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[38] = true;
            }
        }
        else if(code == "79500")
        {
            if(codeUsedBool[39] == false)
            {
                homebase.prestigeCurrency += 50000;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[39] = true;
            }
        }
        else if(code == "79550")
        {
            if(codeUsedBool[40] == false)
            {
                homebase.prestigeCurrency += 100000;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[40] = true;
            }
        }
        else if(code == "80100")
        {
            if(codeUsedBool[41] == false)
            {
                // Badge family, slots 41 to 46. The star panel is opened first, and
                // badgeRewardCount is assigned before BadgesPick is called, so the count is
                // already in place when BadgesPick runs. The counts are 5, 10, 25, 50, 75 and 100.
                challenge.StarPanelOpen();
                challenge.badgeRewardCount = 5;
                challenge.BadgesPick();
                codeUsedBool[41] = true;
            }
        }
        else if(code == "80150")
        {
            if(codeUsedBool[42] == false)
            {
                challenge.StarPanelOpen();
                challenge.badgeRewardCount = 10;
                challenge.BadgesPick();
                codeUsedBool[42] = true;
            }
        }
        else if(code == "80200")
        {
            if(codeUsedBool[43] == false)
            {
                challenge.StarPanelOpen();
                challenge.badgeRewardCount = 25;
                challenge.BadgesPick();
                codeUsedBool[43] = true;
            }
        }
        else if(code == "80250")
        {
            if(codeUsedBool[44] == false)
            {
                challenge.StarPanelOpen();
                challenge.badgeRewardCount = 50;
                challenge.BadgesPick();
                codeUsedBool[44] = true;
            }
        }
        else if(code == "80300")
        {
            if(codeUsedBool[45] == false)
            {
                challenge.StarPanelOpen();
                challenge.badgeRewardCount = 75;
                challenge.BadgesPick();
                codeUsedBool[45] = true;
            }
        }
        else if(code == "80350")
        {
            if(codeUsedBool[46] == false)
            {
                challenge.StarPanelOpen();
                challenge.badgeRewardCount = 100;
                challenge.BadgesPick();
                codeUsedBool[46] = true;
            }
        }
        else if(code == "51600")
        {
            if(codeUsedBool[47] == false)
            {
                // Slot 47 only raises this Managers flag. Any reward tied to it comes from
                // Managers, not from this method.
                managers.managerPackFreeFromRestoreBool = true;
                codeUsedBool[47] = true;
            }
        }
        else if(code == "51700")
        {
            if(codeUsedBool[48] == false)
            {
                // Slot 48, the last code in the chain, unlocks the Exodus bundle through Homebase.
                homebase.ExodusBundleUnlock();
                codeUsedBool[48] = true;
            }
        }
    }
}
