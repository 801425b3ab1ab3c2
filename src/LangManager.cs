/*
 * Loads the game's UI strings from one of eight XML text assets chosen by a language code, and
 * publishes them through static string fields that other scripts can read. The chosen code is kept
 * in PlayerPrefs under "ChangeLang", and the default "0" means no language has been picked yet.
 * Start either applies the stored code or opens the language window. ChangeLang picks the asset,
 * copies the attributes of each "text" node into the statics, saves the code, refreshes the
 * selection markers through ChoseLangv and then loads a scene. CloseLang falls back to English
 * when the window is closed before any choice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System.Xml;

public class LangManager : MonoBehaviour {
    /// <summary>
    /// Assigned in the Inspector; ChangeLang reads the text of the asset matching the code, so the
    /// asset for a chosen language must be set or the read at parse time fails on null.
    /// </summary>
    public TextAsset RUS_Lang = null;
    public TextAsset ENG_Lang = null;
	public TextAsset UA_Lang = null;
	public TextAsset DE_Lang = null;
	public TextAsset ESP_Lang = null;
	public TextAsset PL_Lang = null;
	public TextAsset CHI_Lang = null;
	public TextAsset FR_Lang = null;
	/// <summary>
	/// Created anew on each ChangeLang call and used only there.
	/// </summary>
	private XmlTextReader reader;
	//<Level
	public static string Name_Lvl_1;
	/// <summary>
	/// The level names and every string below are static, so they keep their values through the
	/// scene load that ChangeLang ends with. A field whose attribute is absent from the XML ends up
	/// null.
	/// </summary>
	public static string Name_Lvl_2;
	public static string Name_Lvl_3;
	public static string Name_Lvl_4;
	public static string Name_Lvl_5;
	public static string Name_Lvl_6;
	public static string Name_Lvl_7;
	public static string Name_Lvl_8;
	public static string Name_Lvl_9;
	public static string Name_Lvl_10;
	public static string Name_Lvl_11;
	public static string Name_Lvl_12;
	public static string Name_Lvl_13;
	public static string Name_Lvl_14;
	public static string Name_Lvl_15;
	public static string Name_Lvl_16;
	public static string Name_Lvl_17;
	public static string Name_Lvl_18;

	public static string Proval_1;
	public static string Proval_2;
	public static string Proval_3;
	public static string Proval_4;
	public static string Proval_5;
	public static string Leson_1;
	public static string Leson_2;
	public static string Leson_3;
	public static string Leson_4;
	public static string Leson_5;
	public static string Leson_6;
	public static string Leson_7;
	public static string Leson_8;
	public static string ReplicStart_1;
	public static string ReplicStart_2;
	public static string ReplicStart_3;
	public static string ReplicDoveriya_1;
	public static string ReplicDoveriya_2;
	public static string ReplicDoveriya_3;
	public static string ReplicDoveriya_4;
	public static string ReplicDoveriya_5;
	public static string ReplicDoveriya_6;
	public static string ReplicDoveriya_7;
	public static string ReplicDoveriya_8;
	public static string ReplicDoveriya_9;
	public static string ReplicDoveriya_10;
	public static string ReplicUgroz_1;
	public static string ReplicUgroz_2;
	public static string ReplicUgroz_3;
	public static string ReplicUgroz_4;
	public static string ReplicUgroz_5;
	public static string ReplicUgroz_6;
	public static string ReplicUgroz_7;
	public static string ReplicUgroz_8;
	public static string ReplicUgroz_9;
	public static string ReplicUgroz_10;
	public static string Nabor_1_1;
	public static string Nabor_1_2;
	public static string Nabor_1_3;
	public static string Nabor_2_1;
	public static string Nabor_2_2;
	public static string Nabor_2_3;


	/// <summary>
	/// Achievement texts; their XML attribute names are the field names without the "_Text" suffix.
	/// </summary>
	public static string ButtonAmateur_Text;
	public static string DiligentStudent_Text;
	public static string Brainy_Text;		
	public static string MuscleParalysis_Text;
	public static string Nogolom_Text;
	public static string Rukozhop_Text;
	public static string Kamikaze_Text;
	public static string Anatidaefobiya_Text;
	public static string TheMan_Text;	
	public static string ThroughTheCopperPipes_Text;
	public static string GhostOfTheNight_Text;
	public static string StillAlive_Text;
	public static string InOneFellSwoop_Text;
	public static string Krysokur_Text;
	public static string BloodBath_Text;
	public static string Confiding_Text;
	public static string Chaos_Text;
	/// <summary>
	/// Only shows the window; the language is applied later by ChangeLang or CloseLang.
	/// </summary>
	public void OpenWindowLang()
	{
		WinLang.SetActive(true);
	}
	/// <summary>
	/// Language selection window; ChangeLang hides it whenever a language is applied.
	/// </summary>
	public GameObject WinLang;
	/// <summary>
	/// Per-language markers, one for each of the eight codes; ChoseLangv leaves at most one of them
	/// active.
	/// </summary>
	public GameObject RUS_Lang_Chose;
	public GameObject ENG_Lang_Chose;
	public GameObject UA_Lang_Chose;
	public GameObject DE_Lang_Chose;
	public GameObject ESP_Lang_Chose;
	public GameObject PL_Lang_Chose;
	public GameObject CHI_Lang_Chose;
	public GameObject FR_Lang_Chose;


	/// <summary>
	/// Hides all eight markers first, then shows the one whose code equals the stored value. With
	/// the default "0" or an unrecognised code, no marker stays visible.
	/// </summary>
	public  void ChoseLangv()
	{
		RUS_Lang_Chose.SetActive(false);
		ENG_Lang_Chose.SetActive(false);
		UA_Lang_Chose.SetActive(false);
		DE_Lang_Chose.SetActive(false);
		ESP_Lang_Chose.SetActive(false);
		PL_Lang_Chose.SetActive(false);
		CHI_Lang_Chose.SetActive(false);
		FR_Lang_Chose.SetActive(false);
		if (PlayerPrefs.GetString("ChangeLang", "0") == "RUS")
		{
			RUS_Lang_Chose.SetActive(true);
		}
		if (PlayerPrefs.GetString("ChangeLang", "0") == "ENG")
		{
			ENG_Lang_Chose.SetActive(true);
		}
		if (PlayerPrefs.GetString("ChangeLang", "0") == "UA")
		{
			UA_Lang_Chose.SetActive(true);
		}
		if (PlayerPrefs.GetString("ChangeLang", "0") == "DE")
		{
			DE_Lang_Chose.SetActive(true);
		}
		if (PlayerPrefs.GetString("ChangeLang", "0") == "ESP")
		{
			ESP_Lang_Chose.SetActive(true);
		}
		if (PlayerPrefs.GetString("ChangeLang", "0") == "PL")
		{
			PL_Lang_Chose.SetActive(true);
		}
		if (PlayerPrefs.GetString("ChangeLang", "0") == "CHI")
		{
			CHI_Lang_Chose.SetActive(true);
		}
		if (PlayerPrefs.GetString("ChangeLang", "0") == "FR")
		{
			FR_Lang_Chose.SetActive(true);
		}
	}
    /// <summary>
    /// A stored code such as "DE" goes straight to ChangeLang("DE"), which loads a scene when it
    /// finishes.
    /// </summary>
    void Start ()
     {
		if (PlayerPrefs.GetString("ChangeLang", "0") != "0")
		{
			ChangeLang(PlayerPrefs.GetString("ChangeLang"));

		} else
		{
			// First run: nothing is stored, so the player is shown the window to choose.
			WinLang.SetActive(true);
		}
		ChoseLangv();
    }

	/// <summary>
	/// Closing before any choice still applies a language, ENG, so the statics are filled and a
	/// code gets stored. After a choice, closing only hides the window.
	/// </summary>
	public void CloseLang()
    {
		if (PlayerPrefs.GetString("ChangeLang", "0") == "0")
		{
			ChangeLang("ENG");
		} else
        {
		    WinLang.SetActive(false);

        }
		ChoseLangv();
	}
	/// <summary>
	/// Expects one of RUS, ENG, UA, DE, ESP, PL, CHI or FR. Any other code parses the English asset
	/// but is still saved, so ChoseLangv then shows no marker.
	/// </summary>
	public void ChangeLang(string lang)
	{
		WinLang.SetActive(false);
		// English is the fallback when no branch below matches.
		TextAsset text = ENG_Lang;
		if (lang == "RUS")
		{
			text = RUS_Lang;
        }
		if (lang == "ENG")
		{
			text = ENG_Lang;
		}
		if (lang == "UA")
		{
			text = UA_Lang;
		}
		if (lang == "DE")
		{
			text = DE_Lang;
		}
		if (lang == "ESP")
		{
			text = ESP_Lang;
		}
		if (lang == "PL")
		{
			text = PL_Lang;
		}
		if (lang == "CHI")
		{
			text = CHI_Lang;
		}
		if (lang == "FR")
		{
					text = FR_Lang;
		}
		// Parses the asset's full text from memory with a forward-only reader.
		reader  = new XmlTextReader(new StringReader(text.text));
		// With no resolver, external DTDs or entities referenced by the XML are not fetched.
		reader.XmlResolver = null;
		while (reader.Read())
		{
			// Every node named "text" overwrites all fields below, so if the XML holds several,
			// the last one read supplies the values.
			if (reader.Name == "text")
			{

				Name_Lvl_1 = reader.GetAttribute("Name_Lvl_1");
				Name_Lvl_2 = reader.GetAttribute("Name_Lvl_2");
				Name_Lvl_3 = reader.GetAttribute("Name_Lvl_3");
				Name_Lvl_4 = reader.GetAttribute("Name_Lvl_4");
				Name_Lvl_5 = reader.GetAttribute("Name_Lvl_5");
				Name_Lvl_6 = reader.GetAttribute("Name_Lvl_6");
				Name_Lvl_7 = reader.GetAttribute("Name_Lvl_7");
				Name_Lvl_8 = reader.GetAttribute("Name_Lvl_8");
				Name_Lvl_9 = reader.GetAttribute("Name_Lvl_9");
				Name_Lvl_10 = reader.GetAttribute("Name_Lvl_10");
				Name_Lvl_11 = reader.GetAttribute("Name_Lvl_11");
				Name_Lvl_12 = reader.GetAttribute("Name_Lvl_12");
				Name_Lvl_13 = reader.GetAttribute("Name_Lvl_13");
				Name_Lvl_14 = reader.GetAttribute("Name_Lvl_14");
				Name_Lvl_15 = reader.GetAttribute("Name_Lvl_15");
				Name_Lvl_16 = reader.GetAttribute("Name_Lvl_16");
				Name_Lvl_17 = reader.GetAttribute("Name_Lvl_17");
				Name_Lvl_18 = reader.GetAttribute("Name_Lvl_18");
                ///<proval Wnd
                Proval_1 = reader.GetAttribute("Proval_1");
				Proval_2 = reader.GetAttribute("Proval_2");
				Proval_3 = reader.GetAttribute("Proval_3");
				Proval_4 = reader.GetAttribute("Proval_4");
				Proval_5 = reader.GetAttribute("Proval_5");
				///<leson
				Leson_1 = reader.GetAttribute("Leson_1");
				Leson_2 = reader.GetAttribute("Leson_2");
				Leson_3 = reader.GetAttribute("Leson_3");
				Leson_4 = reader.GetAttribute("Leson_4");
				Leson_5 = reader.GetAttribute("Leson_5");
				Leson_6 = reader.GetAttribute("Leson_6");
				Leson_7 = reader.GetAttribute("Leson_7");
				Leson_8 = reader.GetAttribute("Leson_8");
				//<ReplicStart
				ReplicStart_1 = reader.GetAttribute("ReplicStart_1");
				ReplicStart_2 = reader.GetAttribute("ReplicStart_2");
				ReplicStart_3 = reader.GetAttribute("ReplicStart_3");
				//<Романтическая линия  
				ReplicDoveriya_1 = reader.GetAttribute("ReplicDoveriya_1");
				ReplicDoveriya_2 = reader.GetAttribute("ReplicDoveriya_2");
				ReplicDoveriya_3	 = reader.GetAttribute("ReplicDoveriya_3");
				ReplicDoveriya_4 = reader.GetAttribute("ReplicDoveriya_4");
				ReplicDoveriya_5 = reader.GetAttribute("ReplicDoveriya_5");
				ReplicDoveriya_6 = reader.GetAttribute("ReplicDoveriya_6");
				ReplicDoveriya_7 = reader.GetAttribute("ReplicDoveriya_7");
				ReplicDoveriya_8 = reader.GetAttribute("ReplicDoveriya_8");
				ReplicDoveriya_9 = reader.GetAttribute("ReplicDoveriya_9");
				ReplicDoveriya_10 = reader.GetAttribute("ReplicDoveriya_10");
				///<Враждебная линия
				ReplicUgroz_1= reader.GetAttribute("ReplicUgroz_1");
				ReplicUgroz_2 = reader.GetAttribute("ReplicUgroz_2");
				ReplicUgroz_3 = reader.GetAttribute("ReplicUgroz_3");
				ReplicUgroz_4 = reader.GetAttribute("ReplicUgroz_4");
				ReplicUgroz_5 = reader.GetAttribute("ReplicUgroz_5");
				ReplicUgroz_6 = reader.GetAttribute("ReplicUgroz_6");
				ReplicUgroz_7 = reader.GetAttribute("ReplicUgroz_7");
				ReplicUgroz_8 = reader.GetAttribute("ReplicUgroz_8");
				ReplicUgroz_9 = reader.GetAttribute("ReplicUgroz_9");
				ReplicUgroz_10 = reader.GetAttribute("ReplicUgroz_10");

				// Two groups of three Nabor strings each.
				Nabor_1_1 = reader.GetAttribute("Nabor_1_1");
				Nabor_1_2 = reader.GetAttribute("Nabor_1_2");
				Nabor_1_3 = reader.GetAttribute("Nabor_1_3");
				Nabor_2_1 = reader.GetAttribute("Nabor_2_1");
				Nabor_2_2 = reader.GetAttribute("Nabor_2_2");
				Nabor_2_3 = reader.GetAttribute("Nabor_2_3");
				///Ачивки
				ButtonAmateur_Text = reader.GetAttribute("ButtonAmateur");
				DiligentStudent_Text = reader.GetAttribute("DiligentStudent");
				Brainy_Text = reader.GetAttribute("Brainy");
				MuscleParalysis_Text = reader.GetAttribute("MuscleParalysis");
				Nogolom_Text = reader.GetAttribute("Nogolom");
				Rukozhop_Text = reader.GetAttribute("Rukozhop");
				Kamikaze_Text = reader.GetAttribute("Kamikaze");
				Anatidaefobiya_Text = reader.GetAttribute("Anatidaefobiya");
				TheMan_Text = reader.GetAttribute("TheMan");
				ThroughTheCopperPipes_Text = reader.GetAttribute("ThroughTheCopperPipes");
				GhostOfTheNight_Text = reader.GetAttribute("GhostOfTheNight");
				StillAlive_Text = reader.GetAttribute("StillAlive");
				InOneFellSwoop_Text = reader.GetAttribute("InOneFellSwoop");
				Krysokur_Text = reader.GetAttribute("Krysokur");
				BloodBath_Text = reader.GetAttribute("BloodBath");
				Confiding_Text = reader.GetAttribute("Confiding");
				Chaos_Text = reader.GetAttribute("Chaos");
				// The help text for achievements is read with the rest, although its field is
				// declared at the end of the class.
				HelpAchive = reader.GetAttribute("HelpAchive");
			}
		}
		// The code is saved only after parsing, so an exception while reading the XML leaves the
		// previous choice stored.
		PlayerPrefs.SetString("ChangeLang", lang);
		ChoseLangv();
		// Reloading the active scene recreates its objects, so anything that reads the statics on
		// startup shows the new language. From the "Start" scene the game moves on to "MainMenu"
		// instead.
		if (SceneManager.GetActiveScene().name != "Start")
		{
		    SceneManager.LoadScene(SceneManager.GetActiveScene().name);

		} else
        {
            SceneManager.LoadScene("MainMenu");

        }
    }
  
	/// <summary>
	/// Filled by ChangeLang from the "HelpAchive" attribute.
	/// </summary>
	public static string HelpAchive;
}
