using UnityEngine;
using UnityEngine.UI;
using Steamworks;

/// <summary>
/// Stays alive across scenes. It records achievements in Steam and PlayerPrefs and shows a popup
/// the first time each one is saved locally.
/// </summary>
public class AchiveManeger : MonoBehaviour {
	public GameObject AchivePlashka;
	public Text TextAchive;
	public Image ICOAchive;
	public Sprite[] spICOachive;
	/// <summary>
	/// Sum of bonuses for the achievements saved locally, rebuilt by reWriteUpTime. For example,
	/// Brainy and Chaos alone give 0.2 + 0.5 = 0.7.
	/// </summary>
	public static float AchiveTime;
	public static int hpHero = 3;

	// Use this for initialization
	void Start () {
		// Keeps this object across scene loads, so the popup and its references survive a level
		// change.
		DontDestroyOnLoad (gameObject);
		reWriteUpTime ();
		// Falls back to 3 when no value has been saved.
		hpHero = PlayerPrefs.GetInt ("hpHero",3);
			
	}

	public void reWriteUpTime(){
		// Starts from zero so that repeated calls rebuild the total instead of adding to it.
		// ButtonAmateur, GhostOfTheNight and Confiding add nothing.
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
		// Without Steam nothing happens here: no popup and no local save.
		if (SteamManager.Initialized) {
			SteamAPI.RunCallbacks ();
			string t = string.Empty;
			// An unrecognised name keeps this first icon and empty text. spICOachive needs at
			// least 17 sprites for the cases below.
			Sprite x = spICOachive [0];
			bool y = false;
			switch (nameAchive) {
			case "ButtonAmateur":
				x = spICOachive [0];
				t = LangManager.ButtonAmateur_Text;
				// SetAchievement is only called when Steam doesn't already report the achievement
				// as unlocked.
				SteamUserStats.GetAchievement ("ButtonAmateur", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("ButtonAmateur");
				}
				break;

			case "DiligentStudent":
				x = spICOachive [1];
				t = LangManager.DiligentStudent_Text;
				SteamUserStats.GetAchievement ("DiligentStudent", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("DiligentStudent");
				}
				break;

			case "Brainy":
				x = spICOachive [2];
				t = LangManager.Brainy_Text;
				SteamUserStats.GetAchievement ("Brainy", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("Brainy");
				}
				break;

			case "MuscleParalysis":
				x = spICOachive [3];
				t = LangManager.MuscleParalysis_Text;
				SteamUserStats.GetAchievement ("MuscleParalysis", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("MuscleParalysis");
				}
				break;

			case "Nogolom":
				x = spICOachive [4];
				t = LangManager.Nogolom_Text;
				SteamUserStats.GetAchievement ("Nogolom", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("Nogolom");
				}
				break;

			case "Rukozhop":
				x = spICOachive [5];
				t = LangManager.Rukozhop_Text;
				SteamUserStats.GetAchievement ("Rukozhop", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("Rukozhop");
				}
				break;

			case "Kamikaze":
				x = spICOachive [6];
				t = LangManager.Kamikaze_Text;
				SteamUserStats.GetAchievement ("Kamikaze", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("Kamikaze");
				}
				break;

			case "Anatidaefobiya":
				x = spICOachive [7];
				t = LangManager.Anatidaefobiya_Text;
				SteamUserStats.GetAchievement ("Anatidaefobiya", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("Anatidaefobiya");
				}
				break;

			case "TheMan":
				x = spICOachive [8];
				t = LangManager.TheMan_Text;
				SteamUserStats.GetAchievement ("TheMan", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("TheMan");
				}
				break;

			case "ThroughTheCopperPipes":
				x = spICOachive [9];
				t = LangManager.ThroughTheCopperPipes_Text;
				SteamUserStats.GetAchievement ("ThroughTheCopperPipes", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("ThroughTheCopperPipes");
				}
				break;

			case "GhostOfTheNight":
				x = spICOachive [10];
				t = LangManager.GhostOfTheNight_Text;
				SteamUserStats.GetAchievement ("GhostOfTheNight", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("GhostOfTheNight");
				}
				break;

			case "StillAlive":
				x = spICOachive [11];
				t = LangManager.StillAlive_Text;
				SteamUserStats.GetAchievement ("StillAlive", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("StillAlive");
				}
				break;

			case "InOneFellSwoop":
				x = spICOachive [12];
				t = LangManager.InOneFellSwoop_Text;
				SteamUserStats.GetAchievement ("InOneFellSwoop", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("InOneFellSwoop");
				}
				break;

			case "Krysokur":
				x = spICOachive [13];
				t = LangManager.Krysokur_Text;
				SteamUserStats.GetAchievement ("Krysokur", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("Krysokur");
				}
				break;

			case "BloodBath":
				x = spICOachive [14];
				t = LangManager.BloodBath_Text;
				SteamUserStats.GetAchievement ("BloodBath", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("BloodBath");
				}
				break;

			case "Confiding":
				x = spICOachive [15];
				t = LangManager.Confiding_Text;
				SteamUserStats.GetAchievement ("Confiding", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("Confiding");
				}
				break;

			case "Chaos":
				x = spICOachive [16];
				t = LangManager.Chaos_Text;
				SteamUserStats.GetAchievement ("Chaos", out y);
				if (!y) {
					SteamUserStats.SetAchievement ("Chaos");
				}
				break;

			default:
				break;
			}
			// The popup depends on the local PlayerPrefs flag, not on Steam. An achievement
			// already unlocked in Steam still shows once on a new machine.
			if(PlayerPrefs.GetInt(nameAchive+"_Ach",0)==0)
				OpenAchivePlashka (t,x);
			// Unknown names are saved too, under the name followed by "_Ach".
			PlayerPrefs.SetInt (nameAchive+"_Ach", 1);
			reWriteUpTime ();
			// StoreStats is the step that sends the SetAchievement changes to Steam.
			SteamUserStats.StoreStats ();
		}
	}

	public void OpenAchivePlashka (string info, Sprite ico){
		AchivePlashka.SetActive (true);
		TextAchive.text = info;
		ICOAchive.sprite = ico;
	}
}
