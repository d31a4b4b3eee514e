using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The index each tile tap selects, read by the handlers, which take no arguments. A tile's tap
/// calls the setter with its index first, then the handler: planet 3's tile is
/// IntSelect.PlanetSelect(3) and then UIManager.PlanetPanelOpen.
/// </summary>
public static class IntSelect
{
    public static int planetSelectInt;
    public static int resourceSelectInt;
    public static int resourceSelectLongHoldInt;
    public static int smelterSelectInt;
    public static int recipeSelectInt;
    public static int projectSelectInt;
    public static int managerSelectInt;
    public static int managerPromoteSelectInt;
    public static int managerPackBonusSelectInt;
    public static int prestigeRewardSelectInt;
    public static int roverSelectInt;
    public static int achievementSelectInt;
    public static int taskRewardSelectInt;

    public static void PlanetSelect(int i) { planetSelectInt = i; }
    public static void ResourceSelect(int i) { resourceSelectInt = i; }
    public static void ResourceSelectLongHold(int i) { resourceSelectLongHoldInt = i; }
    public static void SmelterSelect(int i) { smelterSelectInt = i; }
    public static void RecipeSelect(int i) { recipeSelectInt = i; }
    public static void ProjectSelect(int i) { projectSelectInt = i; }
    public static void ManagerSelect(int i) { managerSelectInt = i; }
    public static void ManagerPromoteSelect(int i) { managerPromoteSelectInt = i; }
    public static void ManagerPackBonusSelect(int i) { managerPackBonusSelectInt = i; }
    public static void PrestigeRewardSelect(int i) { prestigeRewardSelectInt = i; }
    public static void RoverSelect(int i) { roverSelectInt = i; }
    public static void AchievementSelect(int i) { achievementSelectInt = i; }
    public static void TaskRewardSelect(int i) { taskRewardSelectInt = i; }
}
