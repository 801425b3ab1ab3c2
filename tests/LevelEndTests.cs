/*
 * Checks the level's Finish trigger. A living player entering it, even twice, gets
 * DiligentStudent; the game pauses, the loading screen shows, this level is saved as 2 and the
 * next as 1, and the next level loads. A dead player changes nothing. LoadNextLVLBad saves 3
 * instead, and a later call on the same Finish is ignored.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelEndTests : GameTest
{
    int loads;
    readonly Finish finish;
    readonly GameObject player;

    public LevelEndTests()
    {
        // Counts loads, and gives Location_ 02 a game manager with stasis set; after that load the
        // test expects time scale 0.5.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            loads++;
            if (scene.name == "Location_ 02") Make("ManagerGame", typeof(Maneger)).GetComponent<Maneger>().stasis = true;
        };
        SceneManager.LoadScene("Location_ 01_Cherdak");
        Engine.Frame();
        // Steam is up, so the achievement can be set.
        Achievements(true);
        player = Make("Hero", typeof(HeroScr), typeof(BoxCollider2D));
        player.tag = "Player";
        finish = Make("Finish", typeof(Finish), typeof(BoxCollider2D)).GetComponent<Finish>();
        finish.Player = player;
        finish.LoadinNewLvl = Hidden("Loading");
        finish.NameNextLvl = "Location_ 02";
        Engine.Frame();
    }

    [Fact]
    public void LivingPlayerFinishesTheLevelAndTheNextOneStarts()
    {
        Enter(finish.gameObject, player);
        Enter(finish.gameObject, player);

        SteamUserStats.GetAchievement("DiligentStudent", out bool given);
        Assert.True(given);
        Assert.Equal(0, Time.timeScale);
        Assert.True(finish.LoadinNewLvl.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Location_ 01_Cherdak"));
        Assert.Equal(1, PlayerPrefs.GetInt("Location_ 02"));

        Engine.Run(0.5f);
        Assert.Equal("Location_ 02", SceneManager.GetActiveScene().name);
        // The load in the constructor plus the one to Location_ 02.
        Assert.Equal(2, loads);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal("Location_ 02", PlayerPrefs.GetString("LastGame"));
    }

    [Fact]
    public void DeadPlayerDoesNothing()
    {
        player.GetComponent<HeroScr>().hp = 0;
        Enter(finish.gameObject, player);
        Engine.Run(0.5f);

        Assert.Equal(1, Time.timeScale);
        Assert.False(finish.LoadinNewLvl.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Location_ 01_Cherdak"));
        Assert.Equal("Location_ 01_Cherdak", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadNextLevelSavesGoodAndTheBadOneSavesError()
    {
        finish.LoadNextLVLBad("Location_ 02");
        finish.LoadNextLVL("Location_ 03_Kuhna");
        // The 3 comes from the bad call; the good call after it saved nothing, and the scene still
        // goes to Location_ 02.
        Assert.Equal(3, PlayerPrefs.GetInt("Location_ 01_Cherdak"));
        Assert.Equal(0, PlayerPrefs.GetInt("Location_ 03_Kuhna"));
        Engine.Run(0.5f);
        Assert.Equal("Location_ 02", SceneManager.GetActiveScene().name);

        // A fresh Finish, now in Location_ 02, works again: it pauses, shows its screen and saves
        // 2 for this level and 1 for the next.
        var next = Make("Finish").AddComponent<Finish>();
        next.LoadinNewLvl = Hidden("Loading");
        next.LoadNextLVL("Location_ 03_Kuhna");
        Assert.Equal(0, Time.timeScale);
        Assert.True(next.LoadinNewLvl.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Location_ 02"));
        Assert.Equal(1, PlayerPrefs.GetInt("Location_ 03_Kuhna"));
    }
}
