/*
 * Adds gold to the total saved in PlayerPrefs under the key Gold.
 */
using UnityEngine;

public static class AchievementsManager
{
    public static void AddGold(int gold)
    {
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + gold);
    }
}
