/*
 * Unlocks a Steam achievement by name, only when Steamworks is initialized and the achievement is
 * not already set, then stores the stats.
 */
using UnityEngine;
using Steamworks;

public class SteamAchievement : MonoBehaviour
{
    bool unlockTest;

    public void UnlockAchievement(string steamID)
    {
        if (!SteamManager.Initialized) { return; }
        if (!GetSteamAchievementStatus(steamID))
        {
            SteamUserStats.SetAchievement(steamID);
            SteamUserStats.StoreStats();
        }
    }

    bool GetSteamAchievementStatus(string steamID)
    {
        TestSteamAchivment(steamID);
        return unlockTest;
    }

    void TestSteamAchivment(string steamID)
    {
        // Writes the unlocked flag into the shared field that the status check then returns.
        SteamUserStats.GetAchievement(steamID, out unlockTest);
    }
}
