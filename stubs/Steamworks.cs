// Plain stand-in for the Steam client, which can't be had here: SteamManager is initialised once
// its object wakes; SteamUserStats keeps the achievements in memory and prints each one stored.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager instance;
    public static bool Initialized => instance;
    void Awake() { instance = this; }
}

namespace Steamworks
{
    public static class SteamUserStats
    {
        static readonly HashSet<string> set = new HashSet<string>(), stored = new HashSet<string>();
        public static IEnumerable<string> Stored => stored;
        public static bool GetAchievement(string name, out bool achieved) { achieved = set.Contains(name); return true; }
        public static bool SetAchievement(string name) => set.Add(name) || true;
        public static bool StoreStats()
        {
            foreach (string name in set) if (stored.Add(name)) Console.WriteLine("[steam] achievement stored: " + name);
            return true;
        }
        internal static void Clear() { set.Clear(); stored.Clear(); }
    }
}
