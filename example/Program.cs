/*
 * Drives one session by running Engine frames, with Scenes.Build filling each scene as it loads.
 * The language window is answered with the code from the command line, or ENG when none is given,
 * and the first level on the map is opened from its button. The hero is then made to touch Finish,
 * frames run until the next level is active, and the map is loaded and printed again to show what
 * changed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the game's opening as the engine would: the language window, the level map, the first
// level's end, and the map again. Usage: dotnet run --project example -- [RUS|ENG|UA|DE|ESP|PL|CHI|FR]
var code = args.Length > 0 ? args[0] : "ENG";
SceneManager.sceneLoaded += Scenes.Build;
SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("== Scene: " + scene.name);

SceneManager.LoadScene("Start");
Engine.Run(0.1f);
var ui = GameObject.Find("InterfaceAchive");
Console.WriteLine("Language window open: " + ui.GetComponent<LangManager>().WinLang.activeSelf);
ui.GetComponent<LangManager>().ChangeLang(code);
Engine.Run(0.1f);
PrintMap();

GameObject.Find("MeinMenu").GetComponent<MeinMenu>().lvl[0].Open.GetComponent<Button>().onClick.Invoke();
Engine.Run(0.2f);
GameObject.Find("Finish").SendMessage("OnTriggerEnter2D", GameObject.Find("Hero").GetComponent<Collider2D>());
var popup = ui.GetComponent<AchiveManeger>();
Console.WriteLine("Achievement popup: " + (popup.AchivePlashka.activeSelf ? popup.TextAchive.text : "none"));
while (SceneManager.GetActiveScene().name != "Location_ 02") Engine.Frame();

SceneManager.LoadScene("MainMenu");
Engine.Run(0.1f);
PrintMap();

static void PrintMap()
{
    foreach (var level in GameObject.Find("MeinMenu").GetComponent<MeinMenu>().lvl)
    {
        // The first active icon in this order gives the level's state.
        var icon = level.Close.activeSelf ? "closed" : level.Open.activeSelf ? "open" : level.Good.activeSelf ? "good" : level.Error.activeSelf ? "error" : "none";
        Console.WriteLine($"  {level.nameLvl,-42} {icon}{(level.Player.activeSelf ? "  <- player" : "")}");
    }
}
