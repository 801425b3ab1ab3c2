/*
 * Drives the main menu scene through the test engine and checks how its map, level buttons,
 * achievement shelf, cursor and loading screen react. The constructor stores saved level progress,
 * the last played level and one unlocked achievement in PlayerPrefs, and sets the time scale to
 * zero. It then loads the menu scene and runs two frames before any test reads the menu component.
 * Scenes.Build and a load counter are both hooked to sceneLoaded before that load, so the menu's
 * own load is counted too.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Counts sceneLoaded events from construction on; the menu load makes it 1, so one level load
    /// afterwards gives 2.
    /// </summary>
    int loads;
    readonly MeinMenu menu;

    public MenuTests()
    {
        Texts();
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.sceneLoaded += (scene, mode) => loads++;
        // The map test expects a stored 2 to show G, a stored 3 to show E, and the level named in
        // LastGame, stored as 1, to show O and P; a level with no key shows C.
        PlayerPrefs.SetInt("Location_ 01_Cherdak", 2);
        PlayerPrefs.SetInt("Location_ 02", 3);
        PlayerPrefs.SetInt("Location_ 03_Kuhna", 1);
        PlayerPrefs.SetString("LastGame", "Location_ 03_Kuhna");
        PlayerPrefs.SetInt("Brainy_Ach", 1);
        // Starts at 0 so the map test can check that the menu sets it back to 1.
        Time.timeScale = 0;
        SceneManager.LoadScene("MainMenu");
        // Two frames at 60 per second let the scene's start-up code run before the menu is looked
        // up.
        Engine.Run(2 / 60f);
        menu = GameObject.Find("MeinMenu").GetComponent<MeinMenu>();
    }

    /// <summary>
    /// Builds a code from the active markers of one level entry, always in the order C, O, G, E, P;
    /// for example, Open and Player active gives "OP".
    /// </summary>
    static string Icon(MeinMenu.DataLvls l) =>
        (l.Close.activeSelf ? "C" : "") + (l.Open.activeSelf ? "O" : "") + (l.Good.activeSelf ? "G" : "") + (l.Error.activeSelf ? "E" : "") + (l.Player.activeSelf ? "P" : "");

    [Fact]
    public void MapShowsSavedProgressAndALevelButtonLoadsItOnce()
    {
        Assert.Equal(new[] { "G", "E", "OP", "C" }, new[] { Icon(menu.lvl[0]), Icon(menu.lvl[1]), Icon(menu.lvl[2]), Icon(menu.lvl[17]) });
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("HelpAchive", menu.HelpAchive.text);

        // The first click picks level 1 (Location_ 02), and the second click must not start
        // another load. The scene name and a count of 2 (menu plus one level) check both.
        menu.lvl[1].Error.GetComponent<Button>().onClick.Invoke();
        menu.lvl[2].Open.GetComponent<Button>().onClick.Invoke();
        Assert.True(menu.LoadinNewLvl.activeSelf);
        Engine.Run(0.5f);
        Assert.Equal("Location_ 02", SceneManager.GetActiveScene().name);
        Assert.Equal(2, loads);
    }

    [Fact]
    public void StartGameLoadsTheLastLevelResetClearsProgressAndExitQuits()
    {
        // The fallback of 5 in the checks below tells a stored 0 from a missing key. Reset must
        // write 0 for the other levels, including level 17, which was never saved, and 1 for the
        // first.
        menu.SbrosGame();
        Assert.Equal(1, PlayerPrefs.GetInt("Location_ 01_Cherdak"));
        Assert.Equal(0, PlayerPrefs.GetInt("Location_ 02", 5));
        Assert.Equal(0, PlayerPrefs.GetInt("Location_ 17_Zahoroneniya_Yama", 5));
        menu.ExitGame();
        Assert.True(Application.quitAsked);
        // After the reset, starting the game loads the first level rather than the level stored in
        // LastGame before; one frame completes the load.
        menu.StartGame();
        Engine.Frame();
        Assert.Equal("Location_ 01_Cherdak", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ShelfShowsUnlockedAchievementsAndTheInfoPanel()
    {
        // Only index 2 is unlocked, through Brainy_Ach, so its button is interactable and every
        // child image shows its icon, while index 1 shows the closed sprite.
        Assert.True(menu.btnAchive[2].GetComponent<Button>().interactable);
        Assert.False(menu.btnAchive[1].GetComponent<Button>().interactable);
        foreach (Transform child in menu.btnAchive[2].transform) Assert.Same(menu.icoAchive[2], child.GetComponent<Image>().sprite);
        foreach (Transform child in menu.btnAchive[1].transform) Assert.Same(menu.ClosedAchive, child.GetComponent<Image>().sprite);

        var panel = menu.InfoAchive.GetComponent<Animator>();
        // Opening index 2 sets Open without New; index 16 is locked, sets New, and still shows its
        // text and icon.
        menu.InfoAchiveOpen(2);
        Assert.True(menu.InfoAchive.activeSelf && panel.GetBool("Open") && !panel.GetBool("New"));
        Assert.Equal("Brainy_Text", menu.textAchive.text);
        menu.InfoAchiveOpen(16);
        Assert.True(panel.GetBool("New"));
        Assert.Equal("Chaos_Text", menu.textAchive.text);
        Assert.Same(menu.icoAchive[16], menu.imgAchive.sprite);
        menu.InfoAchiveClose();
        Assert.True(panel.GetBool("Close"));
    }

    [Fact]
    public void CursorFollowsTheMouseAndShowsTakeOnlyOnTheClick()
    {
        // The button is held before the frame, so the first frame shows the take sprite. With the
        // button still held, the next frame is back to idle.
        Input.mousePosition = new Vector3(100, 200);
        Input.SetMouseButton(0, true);
        Engine.Frame();
        var mouse = menu.Mouse.GetComponent<Image>();
        Assert.False(Cursor.visible);
        Assert.Equal(new Vector2(100, 200), menu.Mouse.GetComponent<RectTransform>().anchoredPosition);
        Assert.Same(menu.MouseTake, mouse.sprite);
        Engine.Frame();
        Assert.Same(menu.MouseIdle, mouse.sprite);
    }

    [Fact]
    public void LoadingScreenScrollsAndItsDebrisRisesSpinsAndStartsAgainWhilePaused()
    {
        var loading = menu.LoadinNewLvl.GetComponent<LoadingNextLVL>();
        var debris = loading.TreshGO[0].GetComponent<RectTransform>();
        // With time scale 0, the checks below show that the loading screen moves on unscaled time.
        Time.timeScale = 0;
        menu.LoadinNewLvl.SetActive(true);
        Engine.Frame();
        // Debris starts at -1280, and its start delay is expected to fall between 1 and 5 seconds.
        Assert.Equal(-1280, debris.anchoredPosition.y);
        Assert.InRange(loading.TimeStartTresh[0], 1, 5);

        Engine.Run(loading.TimeStartTresh[0] + 0.5f);
        Assert.True(loading.moveLoadingFon.mainTextureOffset.y < -1);
        Assert.True(debris.anchoredPosition.y > -1280);
        Assert.NotEqual(0, debris.eulerAngles.z);

        // Waits up to 800 frames for the debris to rise and be put back at -1280; the bound keeps
        // the loop finite.
        for (int i = 0; i < 800 && debris.anchoredPosition.y > -1280; i++) Engine.Frame();
        Assert.Equal(-1280, debris.anchoredPosition.y);
    }
}
