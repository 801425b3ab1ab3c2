/*
 * Shows an in-game achievement banner, mirrors unlocks to Steam, and keeps a flag for each
 * achievement in PlayerPrefs. OpenAchive picks the icon and localized text for a name and sets the
 * Steam achievement if Steam says it is not yet unlocked. It shows the banner only when the local
 * "_Ach" flag is still unset, then sets that flag, rebuilds the static AchiveTime bonus and stores
 * stats. Start keeps the object across scene loads and loads hpHero from PlayerPrefs. If
 * SteamManager is not initialized, OpenAchive does nothing, so no local flag is written either.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

public class AchiveManeger : MonoBehaviour {
	public GameObject AchivePlashka;
	public Text TextAchive;
	public Image ICOAchive;
	/// <summary>
	/// Must hold at least 17 sprites, indexes 0 through 16: OpenAchive reads index 0 as a default
	/// and each case uses a fixed index.
	/// </summary>
	public Sprite[] spICOachive;
	/// <summary>
	/// Static total rebuilt by reWriteUpTime from the unlocked flags and readable from any code
	/// through the class.
	/// </summary>
	public static float AchiveTime;
	/// <summary>
	/// Static default of 3; Start replaces it with the "hpHero" PlayerPrefs value.
	/// </summary>
	public static int hpHero = 3;

	// Use this for initialization
	void Start () {
		// Keeps this manager alive when scenes change, so the banner and its references persist.
		DontDestroyOnLoad (gameObject);
		reWriteUpTime ();
		hpHero = PlayerPrefs.GetInt ("hpHero",3);
			
	}

	/// <summary>
	/// Resets AchiveTime to zero, then adds a fixed amount for each "_Ach" flag equal to 1. With
	/// only Brainy and Chaos set, the result is 0.2 + 0.5 = 0.7. With every listed flag set, it is
	/// about 2.6 in float arithmetic. ButtonAmateur, GhostOfTheNight and Confiding add nothing.
	/// </summary>
	public void reWriteUpTime(){
		AchiveTime = 0;
		if (PlayerPrefs.GetInt ("DiligentStudent_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.1f;
		}

		if (PlayerPrefs.GetInt ("Brainy_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.2f;
		}

		if (PlayerPrefs.GetInt ("MuscleParalysis_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.1f;
		}

		if (PlayerPrefs.GetInt ("Nogolom_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.1f;
		}

		if (PlayerPrefs.GetInt ("Rukozhop_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.1f;
		}

		if (PlayerPrefs.GetInt ("Kamikaze_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.1f;
		}


		if (PlayerPrefs.GetInt ("Anatidaefobiya_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.1f;
		}

		if (PlayerPrefs.GetInt ("TheMan_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.1f;
		}

		if (PlayerPrefs.GetInt ("ThroughTheCopperPipes_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.5f;
		}

		if (PlayerPrefs.GetInt ("StillAlive_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.3f;
		}

		if (PlayerPrefs.GetInt ("InOneFellSwoop_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.1f;
		}

		if (PlayerPrefs.GetInt ("Krysokur_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.2f;
		}

		if (PlayerPrefs.GetInt ("BloodBath_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.1f;
		}

		if (PlayerPrefs.GetInt ("Chaos_Ach", 0) == 1) {
			AchiveTime = AchiveTime + 0.5f;
		}
	}

	public void OpenAchive(string nameAchive){
		if (SteamManager.Initialized) {
			// Processes pending Steam callbacks before achievement state is queried.
			SteamAPI.RunCallbacks ();
			string info = string.Empty;
			// These defaults, icon 0 and empty text, remain when nameAchive matches no case.
			Sprite ico = spICOachive [0];
			bool unlocked = false;
			switch (nameAchive) {
			case "ButtonAmateur":
				ico = spICOachive [0];
				info = LangManager.ButtonAmateur_Text;
				// GetAchievement fills unlocked from Steam, and SetAchievement runs only when it
				// reports false.
				SteamUserStats.GetAchievement ("ButtonAmateur", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("ButtonAmateur");
				}
				break;

			case "DiligentStudent":
				ico = spICOachive [1];
				info = LangManager.DiligentStudent_Text;
				SteamUserStats.GetAchievement ("DiligentStudent", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("DiligentStudent");
				}
				break;

			case "Brainy":
				ico = spICOachive [2];
				info = LangManager.Brainy_Text;
				SteamUserStats.GetAchievement ("Brainy", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("Brainy");
				}
				break;

			case "MuscleParalysis":
				ico = spICOachive [3];
				info = LangManager.MuscleParalysis_Text;
				SteamUserStats.GetAchievement ("MuscleParalysis", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("MuscleParalysis");
				}
				break;

			case "Nogolom":
				ico = spICOachive [4];
				info = LangManager.Nogolom_Text;
				SteamUserStats.GetAchievement ("Nogolom", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("Nogolom");
				}
				break;

			case "Rukozhop":
				ico = spICOachive [5];
				info = LangManager.Rukozhop_Text;
				SteamUserStats.GetAchievement ("Rukozhop", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("Rukozhop");
				}
				break;

			case "Kamikaze":
				ico = spICOachive [6];
				info = LangManager.Kamikaze_Text;
				SteamUserStats.GetAchievement ("Kamikaze", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("Kamikaze");
				}
				break;

			case "Anatidaefobiya":
				ico = spICOachive [7];
				info = LangManager.Anatidaefobiya_Text;
				SteamUserStats.GetAchievement ("Anatidaefobiya", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("Anatidaefobiya");
				}
				break;

			case "TheMan":
				ico = spICOachive [8];
				info = LangManager.TheMan_Text;
				SteamUserStats.GetAchievement ("TheMan", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("TheMan");
				}
				break;

			case "ThroughTheCopperPipes":
				ico = spICOachive [9];
				info = LangManager.ThroughTheCopperPipes_Text;
				SteamUserStats.GetAchievement ("ThroughTheCopperPipes", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("ThroughTheCopperPipes");
				}
				break;

			case "GhostOfTheNight":
				ico = spICOachive [10];
				info = LangManager.GhostOfTheNight_Text;
				SteamUserStats.GetAchievement ("GhostOfTheNight", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("GhostOfTheNight");
				}
				break;

			case "StillAlive":
				ico = spICOachive [11];
				info = LangManager.StillAlive_Text;
				SteamUserStats.GetAchievement ("StillAlive", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("StillAlive");
				}
				break;

			case "InOneFellSwoop":
				ico = spICOachive [12];
				info = LangManager.InOneFellSwoop_Text;
				SteamUserStats.GetAchievement ("InOneFellSwoop", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("InOneFellSwoop");
				}
				break;

			case "Krysokur":
				ico = spICOachive [13];
				info = LangManager.Krysokur_Text;
				SteamUserStats.GetAchievement ("Krysokur", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("Krysokur");
				}
				break;

			case "BloodBath":
				ico = spICOachive [14];
				info = LangManager.BloodBath_Text;
				SteamUserStats.GetAchievement ("BloodBath", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("BloodBath");
				}
				break;

			case "Confiding":
				ico = spICOachive [15];
				info = LangManager.Confiding_Text;
				SteamUserStats.GetAchievement ("Confiding", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("Confiding");
				}
				break;

			case "Chaos":
				ico = spICOachive [16];
				info = LangManager.Chaos_Text;
				SteamUserStats.GetAchievement ("Chaos", out unlocked);
				if (!unlocked) {
					SteamUserStats.SetAchievement ("Chaos");
				}
				break;

			// An unknown name still reaches the PlayerPrefs write below: it gets its own "_Ach"
			// key and, the first time, a banner with the default icon and empty text.
			default:
				break;
			}
			// The banner depends on the local flag, not on Steam's state, so an achievement
			// already unlocked on Steam still shows once with fresh PlayerPrefs.
			if(PlayerPrefs.GetInt(nameAchive+"_Ach",0)==0)
				OpenAchivePlashka (info,ico);
			// The flag is written after the check, so each name shows its banner only once, and
			// reWriteUpTime then counts the new flag.
			PlayerPrefs.SetInt (nameAchive+"_Ach", 1);
			reWriteUpTime ();
			// Sends the changed achievement state to Steam.
			SteamUserStats.StoreStats ();
		}
	}

	/// <summary>
	/// Activates the banner and fills its text and icon; nothing in this class hides it again.
	/// </summary>
	public void OpenAchivePlashka (string info, Sprite ico){
		AchivePlashka.SetActive (true);
		TextAchive.text = info;
		ICOAchive.sprite = ico;
	}
}
