/*
 * Scenes.Build runs on every sceneLoaded event and, by scene name, creates the objects that Start,
 * MainMenu and the first level need, filling the public fields the game's scripts read; every
 * other scene gets nothing. Child makes named objects, at the root when the parent is null, and
 * Blank makes numbered sprites. Later code finds these objects by the names given here, so the
 * example's GameObject.Find calls depend on them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part of loading a scene: builds the objects that each scene holds, with blank
/// placeholder sprites and sounds, and joins them as the scenes do.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each code must match two LangManager fields, &lt;code&gt;_Lang and &lt;code&gt;_Lang_Chose,
    /// which Start sets by reflection, and a Lang/&lt;code&gt;.xml file; when a field is missing,
    /// GetField gives null and SetValue throws a NullReferenceException.
    /// </summary>
    public static readonly string[] Codes = { "RUS", "ENG", "UA", "DE", "ESP", "PL", "CHI", "FR" };

    // The levels in the order the map keeps them; each is also its scene's name.
    public static readonly string[] Levels = { "Location_ 01_Cherdak", "Location_ 02", "Location_ 03_Kuhna",
        "Location_ 04_Vannaya", "Location_ 05_Podval", "Location_ 06_Ventilacia", "Location_ 07_Metro", "Location_ 07_1_Poezd",
        "Location_ 08_Peshera", "Location_ 09_Bunker", "Location_ 10_Bunker_Ventilazia", "Location_ 11_Bunker_Slivnaya",
        "Location_ 12_Bunker_Servernaya", "Location_ 13_Bunker_Rasshepitel", "Location_ 14_Zahoroneniya_ZombiMashine",
        "Location_ 15_Zahoroneniya_Octoynik", "Location_ 16_Zahoroneniya_Sklep", "Location_ 17_Zahoroneniya_Yama" };

    public static void Build(Scene scene, LoadSceneMode mode)
    {
        // Only exact names match, and a scene matches at most one branch, so Location_ 02 and the
        // later levels load with no objects at all.
        if (scene.name == "Start") Start();
        if (scene.name == "MainMenu") MainMenu();
        if (scene.name == "Location_ 01_Cherdak") Attic();
    }

    /// <summary>
    /// With active false the object is deactivated as soon as it is made, so it stays hidden and
    /// its scripts are not started until something shows it.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    static Sprite[] Blank(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();

    static void Start()
    {
        var ui = new GameObject("InterfaceAchive");
        var lang = ui.AddComponent<LangManager>();
        lang.WinLang = Child(ui, "WinLang", false);
        foreach (var code in Codes)
        {
            // The file is read from the Lang folder beside the built program; if any of the eight
            // files is missing, File.ReadAllText throws and the scene is left half built.
            var text = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Lang", code + ".xml")));
            typeof(LangManager).GetField(code + "_Lang").SetValue(lang, text);
            typeof(LangManager).GetField(code + "_Lang_Chose").SetValue(lang, Child(lang.WinLang, code + "_Lang_Chose", false));
        }
        var achive = ui.AddComponent<AchiveManeger>();
        achive.AchivePlashka = Child(ui, "AchivePlashka", false);
        achive.TextAchive = Child(achive.AchivePlashka, "Text").AddComponent<Text>();
        achive.ICOAchive = Child(achive.AchivePlashka, "Ico").AddComponent<Image>();
        achive.spICOachive = Blank("achive", 17);
        new GameObject("SteamManager").AddComponent<SteamManager>();
    }

    static void MainMenu()
    {
        var menu = new GameObject("MeinMenu").AddComponent<MeinMenu>();
        // One entry per Levels name, in the same order. Each block is a root object with five
        // children named after the icons, each holding a Button, and only nameLvl and BlockLVL are
        // filled here.
        menu.lvl = Levels.Select(name =>
        {
            var block = Child(null, name);
            foreach (var icon in new[] { "icoLVLClose", "icoLVLOpen", "icoLVLGood", "icoLVLError", "icoLVLPlayerPosition" })
                Child(block, icon).AddComponent<Button>();
            return new MeinMenu.DataLvls { nameLvl = name, BlockLVL = block };
        }).ToArray();
        // NameAchives is read right after AddComponent, so it must already hold the names. Each
        // name gets a Button with an Ico Image child.
        menu.btnAchive = menu.NameAchives.Select(name =>
        {
            var button = Child(null, name);
            button.AddComponent<Button>();
            Child(button, "Ico").AddComponent<Image>();
            return button;
        }).ToArray();
        menu.icoAchive = Blank("achive", 17);
        menu.ClosedAchive = new Sprite("closed");
        menu.InfoAchive = Child(null, "InfoAchive", false);
        menu.InfoAchive.AddComponent<Animator>();
        menu.textAchive = Child(menu.InfoAchive, "Text").AddComponent<Text>();
        menu.imgAchive = Child(menu.InfoAchive, "Ico").AddComponent<Image>();
        menu.Mouse = Child(null, "Mouse");
        menu.Mouse.AddComponent<Image>();
        menu.MouseIdle = new Sprite("idle");
        menu.MouseTake = new Sprite("take");
        menu.HelpAchive = Child(null, "HelpAchive").AddComponent<Text>();
        menu.LoadinNewLvl = LoadingScreen();
    }

    static void Attic()
    {
        // Finish is wired to the Hero object and to Location_ 02, which is the scene the example
        // waits for after it triggers Finish.
        new GameObject("ManagerGame").AddComponent<Maneger>();
        var player = new GameObject("Hero") { tag = "Player" };
        player.AddComponent<HeroScr>();
        player.AddComponent<BoxCollider2D>();
        var finish = new GameObject("Finish").AddComponent<Finish>();
        finish.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        finish.Player = player;
        finish.NameNextLvl = "Location_ 02";
        finish.LoadinNewLvl = LoadingScreen();
    }

    static GameObject LoadingScreen()
    {
        var screen = Child(null, "LoadinNewLvl", false);
        var loading = screen.AddComponent<LoadingNextLVL>();
        loading.moveLoadingFon = new Material();
        // There is a single Tresh object, so the four float arrays are made with length 1 to match
        // it, while Tresh holds three sprites.
        loading.TreshGO = new[] { Child(screen, "Tresh") };
        loading.TreshGO[0].AddComponent<Image>();
        loading.Tresh = Blank("tresh", 3);
        loading.TimerTresh = new float[1];
        loading.TimeStartTresh = new float[1];
        loading.SpeedTresh = new float[1];
        loading.RotateTresh = new float[1];
        return screen;
    }
}
