/*
 * Drives the language window of the Start scene. Choosing a code fills every public static text of
 * LangManager from that language's file, saves the code under "ChangeLang", shows only its marker
 * and loads MainMenu on the next frame. Closing with nothing chosen falls back to ENG. A saved
 * code is applied at start, and an unknown code reads English with no marker.
 */
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LanguageTests : GameTest
{
    int loads;
    readonly LangManager lang;

    public LanguageTests()
    {
        // Subscribed before the first load, so it also runs for Start.
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.sceneLoaded += (scene, mode) => loads++;
        SceneManager.LoadScene("Start");
        Engine.Frame();
        lang = GameObject.Find("InterfaceAchive").GetComponent<LangManager>();
    }

    /// <summary>
    /// Reads an instance field of the manager by name; a name that does not exist makes GetField
    /// return null and GetValue throw.
    /// </summary>
    T Field<T>(string name) => (T)typeof(LangManager).GetField(name).GetValue(lang);

    string[] Markers() => Scenes.Codes.Where(c => Field<GameObject>(c + "_Lang_Chose").activeSelf).ToArray();

    [Fact]
    public void EachLanguageFillsEveryTextFromItsOwnFileAndShowsItsMarker()
    {
        Engine.Frame();
        Assert.True(lang.WinLang.activeSelf);
        Assert.Empty(Markers());

        foreach (var code in Scenes.Codes)
        {
            lang.ChangeLang(code);
            var file = XElement.Parse(Field<TextAsset>(code + "_Lang").text);
            foreach (var text in typeof(LangManager).GetFields(BindingFlags.Public | BindingFlags.Static))
                Assert.Equal(file.Attribute(text.Name.Replace("_Text", "")).Value, (string)text.GetValue(null));
            Assert.False(lang.WinLang.activeSelf);
            Assert.Equal(code, PlayerPrefs.GetString("ChangeLang"));
            Assert.Equal(new[] { code }, Markers());
            int before = loads;
            Engine.Frame();
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal(before + 1, loads);
        }
    }

    [Fact]
    public void ClosingWithNothingChosenFallsBackToEnglish()
    {
        Engine.Frame();
        lang.CloseLang();
        Assert.Equal("ENG", PlayerPrefs.GetString("ChangeLang"));
        Assert.Equal("Attic", LangManager.Name_Lvl_1);

        Engine.Frame();
        new GameObject("Button").AddComponent<BtnChangeLang>().BtnChLang();
        Assert.True(lang.WinLang.activeSelf);
        lang.CloseLang();
        Engine.Frame();
        Assert.False(lang.WinLang.activeSelf);
        // Only the first close loads MainMenu; the Start load plus that one make 2.
        Assert.Equal(2, loads);
    }

    [Fact]
    public void SavedChoiceLoadsAtStartAndAnUnknownCodeReadsEnglish()
    {
        // Saved before the first frame, so Start reads it.
        PlayerPrefs.SetString("ChangeLang", "DE");
        Engine.Frame();
        Assert.False(lang.WinLang.activeSelf);
        Assert.Equal("Dachboden", LangManager.Name_Lvl_1);
        Assert.Equal(new[] { "DE" }, Markers());

        lang.ChangeLang("XX");
        Assert.Equal("Attic", LangManager.Name_Lvl_1);
        Assert.Empty(Markers());
    }
}
