/*
 * Ends a level when the living player enters this trigger. It first unlocks achievements for
 * certain scenes through the AchiveManeger on the object named InterfaceAchive. Then it freezes
 * time, shows the loading overlay, records level progress in PlayerPrefs and loads the next scene
 * in the background. LoadNextLVL and LoadNextLVLBad repeat only that last part for callers that
 * pick the scene themselves. The shared loadGame flag means no further load starts once it is
 * true.
 */
using UnityEngine;
using System.Collections;


using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Finish : MonoBehaviour {

    public GameObject Player;
    public GameObject LoadinNewLvl;
    public string NameNextLvl;
    public bool loadGame;


    void OnTriggerEnter2D(Collider2D other)
    {
        // Both conditions are needed: the entering object carries the Player tag, and the HeroScr
        // on the assigned Player still has positive hp, so a dead hero touching the finish does
        // nothing.
        if ((other.gameObject.tag == "Player")&&(Player.GetComponent<HeroScr>().hp > 0))
        {
            // These two achievements need AchiveManeger.hpHero to equal exactly 3 on arrival; the
            // scene names must match character for character, including the space after each
            // underscore.
            if (AchiveManeger.hpHero == 3)
            {
                if (SceneManager.GetActiveScene().name == "Location_ 01_Cherdak")
                {
                    GameObject.Find("InterfaceAchive").GetComponent<AchiveManeger>().OpenAchive("DiligentStudent");
                }
            }
            if (AchiveManeger.hpHero == 3)
            {
                if (SceneManager.GetActiveScene().name == "Location_ 04_Vannaya")
                {
                    GameObject.Find("InterfaceAchive").GetComponent<AchiveManeger>().OpenAchive("Brainy");
                }
            }

            if (SceneManager.GetActiveScene().name == "Location_ 05_Podval")
            {
                // Time.timeSinceLevelLoad counts seconds since this scene loaded, so this one
                // needs the level finished in under 5 seconds.
                if (Time.timeSinceLevelLoad < 5)
                {
                    GameObject.Find("InterfaceAchive").GetComponent<AchiveManeger>().OpenAchive("TheMan");
                }
            }



            if (SceneManager.GetActiveScene().name == "Location_ 06_1_Ventilacia")
            {
                if (Time.timeSinceLevelLoad < 10)
                {
                    GameObject.Find("InterfaceAchive").GetComponent<AchiveManeger>().OpenAchive("ThroughTheCopperPipes");
                }
            }

            if (SceneManager.GetActiveScene().name == "Location_ 08_Peshera")
            {
                if (Time.timeSinceLevelLoad < 15)
                {
                    GameObject.Find("InterfaceAchive").GetComponent<AchiveManeger>().OpenAchive("GhostOfTheNight");
                }
            }

            // Finishing this scene opens Chaos with no further condition.
            if (SceneManager.GetActiveScene().name == "Location_ 16_Zahoroneniya_Sklep")
            {
                GameObject.Find("InterfaceAchive").GetComponent<AchiveManeger>().OpenAchive("Chaos");
            }

            // CrazyLavlEnd 
            if (AchiveManeger.hpHero == 1)
            {
                if (Time.timeSinceLevelLoad < 15)
                {
                    // CrazyLavlEnd persists across sessions: each finish in any scene with hpHero
                    // equal to 1 and under 15 seconds adds one.
                    int CrazyLavlEnd = PlayerPrefs.GetInt("CrazyLavlEnd", 0);
                    CrazyLavlEnd++;

                    PlayerPrefs.SetInt("CrazyLavlEnd", CrazyLavlEnd);
                }
            }


            // From 100 on, every later finish calls OpenAchive for Chaos again; what a repeat does
            // is up to AchiveManeger.
            if (PlayerPrefs.GetInt("CrazyLavlEnd", 0) >= 100)
            {
                GameObject.Find("InterfaceAchive").GetComponent<AchiveManeger>().OpenAchive("Chaos");
            }


            // Time freezes and the overlay shows even when loadGame is already true, so a repeated
            // trigger pauses the game without starting a second load.
            Time.timeScale = 0;
            LoadinNewLvl.SetActive(true);

            if (!loadGame)
            {
                // Progress values are keyed by scene name: 2 for the scene just finished, 1 for
                // the next one.
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, 2);
                PlayerPrefs.SetInt(NameNextLvl, 1);

                StartCoroutine(LoadSceneAdd(NameNextLvl));
                loadGame = true;
            }

          
        }
    }

    public void LoadNextLVL(string NameNextLvl)
    {
        Time.timeScale = 0;
        LoadinNewLvl.SetActive(true);

        if (!loadGame)
        {
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, 2);
            PlayerPrefs.SetInt(NameNextLvl, 1);

            StartCoroutine(LoadSceneAdd(NameNextLvl));
            loadGame = true;
        }
    }

    public void LoadNextLVLBad(string NameNextLvl)
    {
        Time.timeScale = 0;
        LoadinNewLvl.SetActive(true);

        if (!loadGame)
        {
            // LoadNextLVLBad writes 3 for the current scene where the other two paths write 2.
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, 3);
            PlayerPrefs.SetInt(NameNextLvl, 1);

            StartCoroutine(LoadSceneAdd(NameNextLvl));
            loadGame = true;
        }
    }





    IEnumerator LoadSceneAdd(string name)
    {
        Debug.Log("about to load!");

        AsyncOperation async = SceneManager.LoadSceneAsync(name);
        // With activation held back, Unity stops progress at 0.9 until allowSceneActivation is
        // set, which is why the loop waits for 0.9 rather than 1.
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {
            Debug.Log("loading " + async.progress.ToString("n2"));

            // Yielding null waits one frame and is not affected by timeScale, so the load keeps
            // being polled while the game is frozen.
            yield return null;
        }
        Debug.Log("loaded!!");
        async.allowSceneActivation = true;
    }


}
