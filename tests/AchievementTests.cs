/*
 * Checks that with Steam up, opening an achievement sets it in Steam, saves "<name>_Ach" as 1 and
 * shows the popup with its text and icon once. With Steam down, nothing is set, saved or shown.
 * The manager's Start survives a scene load and reads saved values. The constructor builds the
 * manager without Steam, so each test chooses.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests : GameTest
{
    readonly AchiveManeger manager;
    readonly GameObject popup;

    public AchievementTests()
    {
        manager = Achievements(false);
        popup = manager.AchivePlashka;
        LangManager.DiligentStudent_Text = "Finished the attic unhurt";
    }

    [Fact]
    public void WithSteamUpTheAchievementIsSetSavedAndShownOnce()
    {
        // Steam comes up only here, after the manager exists; SteamManager's Awake runs as the
        // component is added.
        Make("Steam", typeof(SteamManager));
        manager.OpenAchive("DiligentStudent");

        SteamUserStats.GetAchievement("DiligentStudent", out bool set);
        Assert.True(set);
        Assert.Equal(1, PlayerPrefs.GetInt("DiligentStudent_Ach"));
        Assert.True(popup.activeSelf);
        Assert.Equal("Finished the attic unhurt", manager.TextAchive.text);
        Assert.Equal("sp1", manager.ICOAchive.sprite.name);
        Assert.Equal(0.1f, AchiveManeger.AchiveTime, 4);

        popup.SetActive(false);
        // A second opening of the same achievement must leave the hidden popup hidden.
        manager.OpenAchive("DiligentStudent");
        Assert.False(popup.activeSelf);
        manager.OpenAchive("Chaos");
        Assert.Equal(0.6f, AchiveManeger.AchiveTime, 4);
    }

    [Fact]
    public void WithSteamDownNothingHappens()
    {
        manager.OpenAchive("DiligentStudent");

        SteamUserStats.GetAchievement("DiligentStudent", out bool set);
        Assert.False(set);
        Assert.Equal(0, PlayerPrefs.GetInt("DiligentStudent_Ach"));
        Assert.False(popup.activeSelf);
    }

    [Fact]
    public void StartKeepsTheObjectAcrossScenesAndReadsTheSavedHealth()
    {
        PlayerPrefs.SetInt("hpHero", 1);
        PlayerPrefs.SetInt("Brainy_Ach", 1);
        // Start runs on this frame, before the scene change; the same object must still be found
        // after it.
        Engine.Frame();
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        Engine.Frame();

        Assert.Equal(1, AchiveManeger.hpHero);
        Assert.Equal(0.2f, AchiveManeger.AchiveTime, 4);
        Assert.Same(manager.gameObject, GameObject.Find("InterfaceAchive"));
    }
}
