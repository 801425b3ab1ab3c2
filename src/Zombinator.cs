/*
 * Collects the objects that enter its 2D trigger and, when the linked ZombinatorWake latches
 * stopButton, runs a timed sequence that animates the lid, blood and light effects before
 * evaluating the contents. Evaluation matches item names against fixed recipes to spawn a prefab
 * at the LightZ position, or counts a failure in destr. Each failure reveals another tip, and the
 * third destroys the machine. The isGenerator flag and ZomNator.stopButton together keep one cycle
 * running at a time, and the coroutine clears both at its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Zombinator : MonoBehaviour
{
    public GameObject tips_1, tips_2, tips_3;
    public int destr;
    public ZombinatorWake ZomNator;
    public Animator Krishka;
    public GameObject Blood, LightZ, Boom;
    public BoxCollider2D BoxCol;
    public bool isGenerator;
    public GameObject instRatRur;
    public GameObject instYelowZombie;
    public GameObject instRoboZombie;
    public GameObject[] instZombie;
    public AudioClip OpenShtorka, InInkubator, errorInkubator, KrisoKur, PlayButton;
    [SerializeField] public List<GameObject> inTriger = new List<GameObject>();
  
    void Update()
    {
        // Tips accumulate, so destr 2 shows both tips_1 and tips_2.
        if(destr > 0)
        {
            tips_1.SetActive(true);
        }
        if (destr > 1)
        {
            tips_2.SetActive(true);
        }
        if (destr > 2)
        {
            tips_3.SetActive(true);
        }
        // On the third failure the collider is disabled and the explosion is shown, and the object
        // is removed 0.1 seconds later.
        if(destr > 2)
        {
            BoxCol.enabled = false;
            Boom.SetActive(true);
            Destroy(this.gameObject, 0.1f);
        }

        // isGenerator is set in the same frame, so the coroutine starts once per button press,
        // even though stopButton stays true until the sequence ends.
        if (ZomNator.stopButton && !isGenerator)
        {

            StartCoroutine(StartGameOver());
            isGenerator = true;
        }
        else
        {
            // Runs on every frame a cycle is not starting, including during one. With four or more
            // objects inside, the earliest entry gets an upward impulse each frame until its exit
            // removes it from the list.
            if(inTriger.Count > 3)
            {
                inTriger[0].GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 100), ForceMode2D.Impulse);
            }
        }
    }

    /// <summary>
    /// Takes about six seconds in total (3 + 1 + 1 + 1) before the contents are evaluated and both
    /// flags are cleared.
    /// </summary>
    IEnumerator StartGameOver()
    {
        GetComponent<AudioSource>().PlayOneShot(PlayButton);
        GetComponent<AudioSource>().PlayOneShot(OpenShtorka);
        Krishka.SetBool("Open", false);
        yield return new WaitForSeconds(3);
        Krishka.SetBool("Open", true);
        GetComponent<AudioSource>().PlayOneShot(OpenShtorka);
        yield return new WaitForSeconds(1);
        Blood.SetActive(true);
        yield return new WaitForSeconds(1);
        Blood.SetActive(false);
        LightZ.SetActive(true);
        yield return new WaitForSeconds(1);
        LightZ.SetActive(false);
        EngineGeneratorZombie();
        isGenerator = false;
        ZomNator.stopButton = false;
    }
    
    void EngineGeneratorZombie()
    {        
        // With fewer than three items, everything is bounced upward and the method returns without
        // deactivating or clearing anything.
        if (inTriger.Count < 3)
        {
            foreach (var item in inTriger)
            {
                item.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 100), ForceMode2D.Impulse);
            }
            return;
        }
        else
        {
            // Every recipe requires an object named "GENO" among the contents.
            bool human = false;
            foreach (var item in inTriger)
            {
                if (item.name == "GENO")
                {
                    human = true;
                }
            }
            if (human)
            {
                int countMech = 0;
                int countGrud = 0;
                int countCherep = 0;
                int countGovno = 0;
                int countYelowMan = 0;
                int countRat = 0;
                int countKurica = 0;
                foreach (var item in inTriger)
                {
                    if (item.name == "MechItem")
                    {
                        countMech++;
                    }
                    if (item.name == "GrudCost")
                    {
                        countGrud++;
                    }
                    if (item.name == "Cherep")
                    {
                        countCherep++;
                    }
                    if (item.name == "Govno")
                    {
                        countGovno++;
                    }
                    if (item.name == "YelowMan")
                    {
                        countYelowMan++;
                    }
                    if (item.name == "Rat")
                    {
                        countRat++;
                    }
                    if (item.name == "Kurica")
                    {
                        countKurica++;
                    }
                }
                // Recipes are checked in order and the first match wins, and the counts must be
                // exact. Rat plus Kurica spawns instRatRur and unlocks an achievement, while two
                // Rats fail that test and fall through.
                if (countRat == 1 && countKurica == 1)
                {
                    Instantiate(instRatRur, LightZ.transform.position, LightZ.transform.rotation);
                    GetComponent<AudioSource>().PlayOneShot(KrisoKur);
                    GameObject.Find("InterfaceAchive").GetComponent<AchiveManeger>().OpenAchive("Krysokur");
                }
                else if (countGrud == 1 && countCherep == 1)
                {
                    Instantiate(instZombie[0], LightZ.transform.position, LightZ.transform.rotation);
                }
                else if (countYelowMan == 1 && countGrud == 1)
                {
                    Instantiate(instYelowZombie, LightZ.transform.position, LightZ.transform.rotation);
                }
                else if (countCherep == 1 && countMech == 1)
                {
                    Instantiate(instRoboZombie, LightZ.transform.position, LightZ.transform.rotation);
                }
                else if (countMech == 2)
                {
                    Instantiate(instRoboZombie, LightZ.transform.position, LightZ.transform.rotation);
                }
                else
                {
                    // The integer Random.Range excludes its upper bound, so this picks from
                    // indices 0 through Length-2.
                    Instantiate(instZombie[Random.Range(0, instZombie.Length - 1)], LightZ.transform.position, LightZ.transform.rotation);
                }
            }
            else
            {
                int countMech = 0;
                foreach (var item in inTriger)
                {
                    if (item.name == "MechItem")
                    {
                        countMech++;
                    }
                }
                // Without GENO, only three or more MechItems count as a failure. For example,
                // three MechItems raise destr from 0 to 1, and Update then shows tips_1. Other
                // combinations produce nothing.
                if(countMech > 2)
                {
                    GetComponent<AudioSource>().PlayOneShot(errorInkubator);
                    destr++;
                }
                
            }
        }
        // Consumed items are hidden and the list is emptied, so the next cycle starts from
        // nothing.
        foreach (var item in inTriger)
        {
            item.SetActive(false);
        }
        inTriger.Clear();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The Contains check stops an object with several colliders from being added twice or
        // playing the sound twice.
        if (inTriger.Contains(other.gameObject) == false)
        {
            GetComponent<AudioSource>().PlayOneShot(InInkubator);
            inTriger.Add(other.gameObject);
        }
        else
        {
            return;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (inTriger.Contains(other.gameObject) == true)
            inTriger.Remove(other.gameObject);
    }
}
