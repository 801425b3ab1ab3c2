/*
 * Drives the main menu: on start it reads each location's saved progress integer from PlayerPrefs,
 * shows one matching icon per level block and marks the last played location. Level buttons start
 * a single asynchronous scene load behind a loading overlay. Every frame it rebuilds the
 * achievement buttons from their saved unlock flags and moves a custom cursor image to the mouse.
 * The achievement info panel is opened, refilled and closed through animator triggers, and
 * SbrosGame rewrites the same progress keys that Start reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MeinMenu : MonoBehaviour
{
    /// <summary>
    /// Panel holding the achievement details; it needs an Animator with the Open, New and Close
    /// triggers, which InfoAchiveOpen and InfoAchiveClose set.
    /// </summary>
    public GameObject InfoAchive;
    public GameObject Mouse;
    public Sprite MouseIdle;
    public Sprite MouseTake;
    /// <summary>
    /// Loading overlay switched on by OpenLevelGame; nothing in this class switches it off again.
    /// </summary>
    public GameObject LoadinNewLvl;
    /// <summary>
    /// Start indexes this array directly up to 17, so it needs at least 18 entries, each with
    /// BlockLVL and nameLvl set in the inspector.
    /// </summary>
    public DataLvls[] lvl;
    /// <summary>
    /// Set once the first scene load starts, so later level clicks cannot start a second load; this
    /// class never resets it.
    /// </summary>
    public bool loadGame;
    public Text HelpAchive;

    public Text textAchive;
    public Image imgAchive;
    public Sprite[] icoAchive;
    public GameObject[] btnAchive;
    public Sprite ClosedAchive;
    /// <summary>
    /// Save key names in display order: entry i pairs with btnAchive[i], icoAchive[i] and case i of
    /// InfoAchives, so btnAchive and icoAchive must hold at least these 17 entries.
    /// </summary>
    public string[] NameAchives = { "ButtonAmateur", "DiligentStudent", "Brainy", "MuscleParalysis", "Nogolom", "Rukozhop", "Kamikaze",
        "Anatidaefobiya", "TheMan", "ThroughTheCopperPipes", "GhostOfTheNight", "StillAlive", "InOneFellSwoop", "Krysokur", "BloodBath",
        "Confiding", "Chaos"};



    /// <summary>
    /// Called every frame from Update. An achievement counts as unlocked only when the key made of
    /// its name plus _Ach holds exactly 1; a missing key reads as 0 and keeps the button disabled.
    /// Only direct children named Ico get their sprite swapped, so the icon must sit one level
    /// below the button.
    /// </summary>
    public void ReWrAchive()
    {
        for (int i = 0; i < NameAchives.Length; i++)
        {
            if (PlayerPrefs.GetInt(NameAchives[i] + "_Ach") == 1)
            {   
                btnAchive[i].GetComponent<Button>().interactable = true;
                foreach (Transform child in btnAchive[i].transform)
                {
                    if (child.gameObject.name == "Ico")
                    {
                       child.gameObject.GetComponent<Image>().sprite = icoAchive[i];
                    }
                }

            }
            else
            {
                btnAchive[i].GetComponent<Button>().interactable = false;
                foreach (Transform child in btnAchive[i].transform)
                {
                    if (child.gameObject.name == "Ico")
                    {
                        child.gameObject.GetComponent<Image>().sprite = ClosedAchive;
                    }
                }
            }
        }
    }

    /// <summary>
    /// If the panel is already showing, the New trigger plays instead of Open; either way the
    /// content is refilled for numAch afterwards.
    /// </summary>
    public void InfoAchiveOpen(int numAch)
    {
        if (InfoAchive.activeSelf == true)
        {
            InfoAchive.GetComponent<Animator>().SetTrigger("New");
        }
        else
        {
            InfoAchive.SetActive(true);
            InfoAchive.GetComponent<Animator>().SetTrigger("Open");
        }
        InfoAchives(numAch);
    }
    /// <summary>
    /// numAch follows the NameAchives order. Any value outside 0 to 16 hits default and leaves the
    /// previous icon and text in place.
    /// </summary>
    public void InfoAchives(int numAch)
    {
        switch (numAch)
        {
            case 0:
                imgAchive.sprite = icoAchive[0];
                textAchive.text = LangManager.ButtonAmateur_Text;
                break;
            case 1:
                imgAchive.sprite = icoAchive[1];
                textAchive.text = LangManager.DiligentStudent_Text;
                break;
            case 2:
                imgAchive.sprite = icoAchive[2];
                textAchive.text = LangManager.Brainy_Text;
                break;
            case 3:
                imgAchive.sprite = icoAchive[3];
                textAchive.text = LangManager.MuscleParalysis_Text;
                break;
            case 4:
                imgAchive.sprite = icoAchive[4];
                textAchive.text = LangManager.Nogolom_Text;
                break;
            case 5:
                imgAchive.sprite = icoAchive[5];
                textAchive.text = LangManager.Rukozhop_Text;
                break;
            case 6:
                imgAchive.sprite = icoAchive[6];
                textAchive.text = LangManager.Kamikaze_Text;
                break;
            case 7:
                imgAchive.sprite = icoAchive[7];
                textAchive.text = LangManager.Anatidaefobiya_Text;
                break;
            case 8:
                imgAchive.sprite = icoAchive[8];
                textAchive.text = LangManager.TheMan_Text;
                break;
            case 9:
                imgAchive.sprite = icoAchive[9];
                textAchive.text = LangManager.ThroughTheCopperPipes_Text;
                break;
            case 10:
                imgAchive.sprite = icoAchive[10];
                textAchive.text = LangManager.GhostOfTheNight_Text;
                break;
            case 11:
                imgAchive.sprite = icoAchive[11];
                textAchive.text = LangManager.StillAlive_Text;
                break;
            case 12:
                imgAchive.sprite = icoAchive[12];
                textAchive.text = LangManager.InOneFellSwoop_Text;
                break;
            case 13:
                imgAchive.sprite = icoAchive[13];
                textAchive.text = LangManager.Krysokur_Text;
                break;
            case 14:
                imgAchive.sprite = icoAchive[14];
                textAchive.text = LangManager.BloodBath_Text;
                break;
            case 15:
                imgAchive.sprite = icoAchive[15];
                textAchive.text = LangManager.Confiding_Text;
                break;
            case 16:
                imgAchive.sprite = icoAchive[16];
                textAchive.text = LangManager.Chaos_Text;
                break;

            default: break;

        }
    }
    /// <summary>
    /// Only sets the Close trigger; the panel object itself is not deactivated here.
    /// </summary>
    public void InfoAchiveClose()
    {
        InfoAchive.GetComponent<Animator>().SetTrigger("Close");
    }
    /// <summary>
    /// Resets progress for a new game: the first location is stored as 1 and every other location
    /// as 0, matching the defaults Start uses, and LastGame points back at the first location.
    /// Achievement flags are left untouched.
    /// </summary>
    public void SbrosGame()
    {
        PlayerPrefs.SetInt("Location_ 01_Cherdak", 1);
        PlayerPrefs.SetInt("Location_ 02", 0);
        PlayerPrefs.SetInt("Location_ 03_Kuhna", 0);
        PlayerPrefs.SetInt("Location_ 04_Vannaya", 0);
        PlayerPrefs.SetInt("Location_ 05_Podval", 0);
        PlayerPrefs.SetInt("Location_ 06_Ventilacia", 0);
        PlayerPrefs.SetInt("Location_ 07_Metro", 0);
        PlayerPrefs.SetInt("Location_ 07_1_Poezd", 0);
        PlayerPrefs.SetInt("Location_ 08_Peshera", 0);
        PlayerPrefs.SetInt("Location_ 09_Bunker", 0);
        PlayerPrefs.SetInt("Location_ 10_Bunker_Ventilazia", 0);
        PlayerPrefs.SetInt("Location_ 11_Bunker_Slivnaya", 0);
        PlayerPrefs.SetInt("Location_ 12_Bunker_Servernaya", 0);
        PlayerPrefs.SetInt("Location_ 13_Bunker_Rasshepitel", 0);
        PlayerPrefs.SetInt("Location_ 14_Zahoroneniya_ZombiMashine", 0);
        PlayerPrefs.SetInt("Location_ 15_Zahoroneniya_Octoynik", 0);
        PlayerPrefs.SetInt("Location_ 16_Zahoroneniya_Sklep", 0);
        PlayerPrefs.SetInt("Location_ 17_Zahoroneniya_Yama", 0);

        PlayerPrefs.SetString("LastGame", "Location_ 01_Cherdak");
    }
    void Start()
    {
       
        HelpAchive.text = LangManager.HelpAchive;
        // Time.timeScale is static and survives scene loads, so a value left behind by another
        // scene would otherwise carry into the menu.
        Time.timeScale = 1;
        for (int i = 0; i < lvl.Length; i++)
        {
            // Finds the five icons among the block's direct children by exact name; a child that
            // is absent leaves the matching field as the inspector set it.
            foreach (Transform child in lvl[i].BlockLVL.transform)
            {
                if (child.gameObject.name == "icoLVLClose")
                {
                    lvl[i].Close = child.gameObject;
                }
                if (child.gameObject.name == "icoLVLOpen")
                {
                    lvl[i].Open = child.gameObject;
                }
                if (child.gameObject.name == "icoLVLGood")
                {
                    lvl[i].Good = child.gameObject;
                }
                if (child.gameObject.name == "icoLVLError")
                {
                    lvl[i].Error = child.gameObject;
                }
                if (child.gameObject.name == "icoLVLPlayerPosition")
                {
                    lvl[i].Player = child.gameObject;
                }
            }
        }
        // Each saved value is a state code used below: 0 shows Close, 1 Open, 2 Good, 3 Error. The
        // first location defaults to 1 so a fresh save has a playable entry.
        lvl[0].data = PlayerPrefs.GetInt("Location_ 01_Cherdak", 1);
        lvl[1].data = PlayerPrefs.GetInt("Location_ 02", 0);
        lvl[2].data = PlayerPrefs.GetInt("Location_ 03_Kuhna", 0);
        lvl[3].data = PlayerPrefs.GetInt("Location_ 04_Vannaya", 0);
        lvl[4].data = PlayerPrefs.GetInt("Location_ 05_Podval", 0);
        lvl[5].data = PlayerPrefs.GetInt("Location_ 06_Ventilacia", 0);
        lvl[6].data = PlayerPrefs.GetInt("Location_ 07_Metro", 0);
        lvl[7].data = PlayerPrefs.GetInt("Location_ 07_1_Poezd", 0);
        lvl[8].data = PlayerPrefs.GetInt("Location_ 08_Peshera", 0);
        lvl[9].data = PlayerPrefs.GetInt("Location_ 09_Bunker", 0);
        lvl[10].data = PlayerPrefs.GetInt("Location_ 10_Bunker_Ventilazia", 0);
        lvl[11].data = PlayerPrefs.GetInt("Location_ 11_Bunker_Slivnaya", 0);
        lvl[12].data = PlayerPrefs.GetInt("Location_ 12_Bunker_Servernaya", 0);
        lvl[13].data = PlayerPrefs.GetInt("Location_ 13_Bunker_Rasshepitel", 0);
        lvl[14].data = PlayerPrefs.GetInt("Location_ 14_Zahoroneniya_ZombiMashine", 0);
        lvl[15].data = PlayerPrefs.GetInt("Location_ 15_Zahoroneniya_Octoynik", 0);
        lvl[16].data = PlayerPrefs.GetInt("Location_ 16_Zahoroneniya_Sklep", 0);
        lvl[17].data = PlayerPrefs.GetInt("Location_ 17_Zahoroneniya_Yama", 0);

        string LastGame = PlayerPrefs.GetString("LastGame", "Location_ 01_Cherdak");

        for (int i = 0; i < lvl.Length; i++)
        {
            // Copied into a local on each pass because the lambdas run later, on click; capturing
            // lvl[i] directly would read i after the loop ended, when it equals lvl.Length.
            string nameL = lvl[i].nameLvl;
            lvl[i].Open.GetComponent<Button>().onClick.AddListener(() => OpenLevelGame(nameL));
            lvl[i].Good.GetComponent<Button>().onClick.AddListener(() => OpenLevelGame(nameL));
            lvl[i].Error.GetComponent<Button>().onClick.AddListener(() => OpenLevelGame(nameL));
            // Every icon is hidden first so at most one state icon shows per block; a code other
            // than 0 to 3 leaves none. Example: data 2 shows only Good. Close gets no click
            // listener, so a closed location cannot be started.
            lvl[i].Close.SetActive(false);
            lvl[i].Open.SetActive(false);
            lvl[i].Good.SetActive(false);
            lvl[i].Error.SetActive(false);
            lvl[i].Player.SetActive(false);

            if (lvl[i].data == 0)
            {
                lvl[i].Close.SetActive(true);
            }
            if (lvl[i].data == 1)
            {
                lvl[i].Open.SetActive(true);
            }
            if (lvl[i].data == 2)
            {
                lvl[i].Good.SetActive(true);
            }
            if (lvl[i].data == 3)
            {
                lvl[i].Error.SetActive(true);
            }
            // The player marker goes on the block whose nameLvl equals the saved LastGame,
            // whatever its state icon.
            if (LastGame == lvl[i].nameLvl)
            {
                lvl[i].Player.SetActive(true);
            }

        }
    }
    /// <summary>
    /// Serializable so its fields appear in the inspector inside the lvl array; Start fills Close,
    /// Open, Good, Error and Player from BlockLVL's children.
    /// </summary>
    [System.Serializable]
    public class DataLvls
    {
        public string nameLvl;
        public int data;
        public GameObject Close;
        public GameObject Open;
        public GameObject Good;
        public GameObject Error;
        public GameObject Player;
        public GameObject BlockLVL;

    }
        


    /// <summary>
    /// The overlay is shown on every click, but only the first call starts a load.
    /// </summary>
    public void OpenLevelGame(string NameNextLvl)
    {
        LoadinNewLvl.SetActive(true);
        if (loadGame == false)
        {
            StartCoroutine(LoadSceneAdd(NameNextLvl));
            loadGame = true;
        }
    }

    /// <summary>
    /// With allowSceneActivation false, Unity holds the load at progress 0.9 until activation is
    /// allowed, so the loop polls once per frame until that point and then lets the scene switch.
    /// LoadSceneAsync without a mode loads in single mode, replacing the menu scene.
    /// </summary>
    IEnumerator LoadSceneAdd(string name)
    {
        Debug.Log("about to load!");
        AsyncOperation async = SceneManager.LoadSceneAsync(name);
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            Debug.Log("loading " + async.progress.ToString("n2"));
            yield return null;
        }

        Debug.Log("loaded!!");
        async.allowSceneActivation = true;
    }
    // Update is called once per frame
    void Update()
    {
        ReWrAchive();
        if (Cursor.visible == true)
        {
            Cursor.visible = false;
        }

        // Assigns the raw screen pixel position of the mouse to the anchored position of the
        // cursor image.
        Mouse.GetComponent<RectTransform>().anchoredPosition = Input.mousePosition;
        // GetMouseButtonDown is true only on the frame the press starts, so MouseTake shows for a
        // single frame per click.
        if (Input.GetMouseButtonDown(0) == false)
        {
            Mouse.GetComponent<Image>().sprite = MouseIdle;
        }
        else
        {
            Mouse.GetComponent<Image>().sprite = MouseTake;
        }
    }

    /// <summary>
    /// Loads the scene named by LastGame synchronously, falling back to the first location; this
    /// path skips the loading overlay and loadGame.
    /// </summary>
    public void StartGame()
    {
        SceneManager.LoadScene(PlayerPrefs.GetString("LastGame", "Location_ 01_Cherdak"));
    }
    public void ExitGame()
    {
        Application.Quit();
    }
}
