// Stand-in for the Steam client (Steamworks) and its SteamManager component: achievements are kept
// in memory. Steam is up while an active SteamManager has started it.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init() => true;
        public static void RunCallbacks() { }
    }

    public static class SteamUserStats
    {
        internal static readonly HashSet<string> achievements = new HashSet<string>();

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achievements.Contains(pchName);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            achievements.Add(pchName);
            return true;
        }

        public static bool StoreStats() => true;
    }
}

public class SteamManager : MonoBehaviour
{
    static SteamManager instance;
    bool running;

    public static bool Initialized => instance && instance.running;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        running = Steamworks.SteamAPI.Init();
    }
}
