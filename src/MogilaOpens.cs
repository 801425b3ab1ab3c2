/*
 * Runs the grave encounter, where two player actions count toward ten each: the flower action,
 * signalled by setting flTOGilb, and hits by an object named Lopata. The first action of either
 * kind starts a timed three-line monologue; later ones show a random line whose set depends on
 * whether the previous action was the other kind, tracked by CvetokNastroy and LopataNastroy.
 * Replica and timerOff form a one-second cooldown shared by both paths. Ten flower actions hand
 * off to scFinish, while hard hits lower hp_Mogil, swap the grave sprite and at zero disable both
 * colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MogilaOpens : MonoBehaviour {
    public Sprite[] SpritMogil;
    public int hp_Mogil;
    public GameObject Gabr;
    public BoxCollider2D Stop;
    public bool flTOGilb;
    public Text MonologDuh;
    public string[] MonoLog_1_text;
    /// <summary>
    /// Set once the opening monologue has started; it never returns to false, so the monologue
    /// plays only once.
    /// </summary>
    bool MonoLog_1_bool;
    /// <summary>
    /// True while the opening monologue runs; it blocks counted hits until the coroutine clears it.
    /// </summary>
    bool stopPlayGame;
    public int shootFlower;
    public int shootLopata;
    public string[] ReplicsDoveriya_text;
    public string[] ReplicsUgroz_text;
    public string[] ReplicsNabor_1_text;
    public string[] ReplicsNabor_2_text;

    public bool CvetokNastroy;
    public bool LopataNastroy;
    public Finish scFinish;
    public GameObject tips_1;
    public GameObject tips_2;
    public AudioClip FirstPoyavlenie;
    public AudioClip FinalYama;
    public AudioClip readText;

    public float timerOff;
    /// <summary>
    /// Cooldown flag: while true, Update only advances timerOff and collisions are ignored; it
    /// clears once timerOff reaches one second.
    /// </summary>
    public bool Replica;


    // Use this for initialization
    void Start () {
       
        // Start writes fixed indices, so the arrays must already be sized in the inspector to at
        // least 3, 10, 10, 3 and 3 entries.
        MonoLog_1_text[0] = LangManager.ReplicStart_1;
        MonoLog_1_text[1] = LangManager.ReplicStart_2;
        MonoLog_1_text[2] = LangManager.ReplicStart_3;

        ReplicsDoveriya_text[0] = LangManager.ReplicDoveriya_1;
        ReplicsDoveriya_text[1] = LangManager.ReplicDoveriya_2;
        ReplicsDoveriya_text[2] = LangManager.ReplicDoveriya_3;
        ReplicsDoveriya_text[3] = LangManager.ReplicDoveriya_4;
        ReplicsDoveriya_text[4] = LangManager.ReplicDoveriya_5;
        ReplicsDoveriya_text[5] = LangManager.ReplicDoveriya_6;
        ReplicsDoveriya_text[6] = LangManager.ReplicDoveriya_7;
        ReplicsDoveriya_text[7] = LangManager.ReplicDoveriya_8;
        ReplicsDoveriya_text[8] = LangManager.ReplicDoveriya_9;
        ReplicsDoveriya_text[9] = LangManager.ReplicDoveriya_10;

        ReplicsUgroz_text[0] = LangManager.ReplicUgroz_1;
        ReplicsUgroz_text[1] = LangManager.ReplicUgroz_2;
        ReplicsUgroz_text[2] = LangManager.ReplicUgroz_3;
        ReplicsUgroz_text[3] = LangManager.ReplicUgroz_4;
        ReplicsUgroz_text[4] = LangManager.ReplicUgroz_5;
        ReplicsUgroz_text[5] = LangManager.ReplicUgroz_6;
        ReplicsUgroz_text[6] = LangManager.ReplicUgroz_7;
        ReplicsUgroz_text[7] = LangManager.ReplicUgroz_8;
        ReplicsUgroz_text[8] = LangManager.ReplicUgroz_9;
        ReplicsUgroz_text[9] = LangManager.ReplicUgroz_10;

        ReplicsNabor_1_text[0] = LangManager.Nabor_1_1;
        ReplicsNabor_1_text[1] = LangManager.Nabor_1_2;
        ReplicsNabor_1_text[2] = LangManager.Nabor_1_3;

        ReplicsNabor_2_text[0] = LangManager.Nabor_2_1;
        ReplicsNabor_2_text[1] = LangManager.Nabor_2_2;
        ReplicsNabor_2_text[2] = LangManager.Nabor_2_3;

        // hp starts at the sprite count, so after each hit's decrement it indexes SpritMogil from
        // the last sprite down to 0. Example: with 4 sprites the first hit shows SpritMogil[3] and
        // the fourth shows SpritMogil[0] and reaches 0.
        hp_Mogil = SpritMogil.Length;
    }

    // Update is called once per frame
    void Update()
    {
        // Once either counter reaches 10 the encounter is over and nothing here reacts any more.
        if (shootFlower>=10 || shootLopata>=10)
        {
            return;
        }
        if(Replica == true)
        {
            timerOff += Time.deltaTime;
            if(timerOff >= 1)
            {
                Replica = false;
            }
        }
        else
        {
            if (flTOGilb == true)
            {
                // This check runs before the monologue start below, so the first flower action
                // only starts the monologue and random lines begin with the second.
                if (MonoLog_1_bool == true)
                {
                    CvetokNastroy = true;
                    if (LopataNastroy == true)
                    {
                        // A flower action right after a shovel hit uses the second set; otherwise
                        // a trust line is picked.
                        MonologDuh.text = ReplicsNabor_2_text[Random.Range(0, ReplicsNabor_2_text.Length)];
                        GetComponent<AudioSource>().PlayOneShot(readText);
                        
                    }
                    else
                    {
                        MonologDuh.text = ReplicsDoveriya_text[Random.Range(0, ReplicsDoveriya_text.Length)];
                        GetComponent<AudioSource>().PlayOneShot(readText);
                    }
                    LopataNastroy = false;

                }
                if (MonoLog_1_bool == false)
                {

                    StartCoroutine(MonoLog_1_VOID());
                    MonoLog_1_bool = true;
                    stopPlayGame = true;
                }
                // Unlike hits, flower actions are still counted while the opening monologue plays.
                shootFlower++;
                if (shootFlower>=10)
                {
                    GameObject.Find("InterfaceAchive").GetComponent<AchiveManeger>().OpenAchive("Confiding");
                    scFinish.LoadNextLVLBad("FinalBad");
                    tips_1.SetActive(true);
                }
                // Starts the cooldown and consumes the flag, so one request counts only once.
                timerOff = 0;
                Replica = true;
                flTOGilb = false;

            }
        }
      
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Lopata" && hp_Mogil > 0)
        {
            if (Replica == true)
            {
                return;
            }
            if (shootFlower >= 10 || shootLopata >= 10)
            {
                return;
            }
            // Only impacts faster than 100 count, and not while the opening monologue runs.
            if (collision.relativeVelocity.magnitude > 100 && stopPlayGame == false)
            {
                if (MonoLog_1_bool == true)
                {
                    LopataNastroy = true;
                    if (CvetokNastroy == true)
                    {
                        MonologDuh.text = ReplicsNabor_1_text[Random.Range(0, ReplicsNabor_1_text.Length)];
                        GetComponent<AudioSource>().PlayOneShot(readText);
                    }
                    else
                    {
                        MonologDuh.text = ReplicsUgroz_text[Random.Range(0, ReplicsUgroz_text.Length)];
                        GetComponent<AudioSource>().PlayOneShot(readText);
                    }

                    CvetokNastroy = false;

                }
                if (MonoLog_1_bool == false)
                {

                    StartCoroutine(MonoLog_1_VOID());
                    MonoLog_1_bool = true;
                    stopPlayGame = true;
                }
                hp_Mogil -= 1;
                // The hp_Mogil > 0 check above keeps the decremented value at 0 or more, so the
                // index stays in range.
                GetComponent<SpriteRenderer>().sprite = SpritMogil[hp_Mogil];
                // Enabling the Animator doubles as the first-hit marker, so the appearance sound
                // plays once.
                if (Gabr.GetComponent<Animator>().enabled == false)
                {
                    GetComponent<AudioSource>().PlayOneShot(FirstPoyavlenie);
                    Gabr.GetComponent<Animator>().enabled = true;
                }

                // At zero both this collider and the Stop collider are turned off, so no further
                // collisions arrive.
                if (hp_Mogil < 1)
                {
                    GetComponent<AudioSource>().PlayOneShot(FinalYama);
                    tips_2.SetActive(true);
                    GetComponent<BoxCollider2D>().enabled = false;
                    Stop.GetComponent<BoxCollider2D>().enabled = false;
                }
                shootLopata += 1;
            }
            // Any Lopata contact reaching this point, even a slow one, restarts the cooldown.
            timerOff = 0;
            Replica = true;
        }
        
    }
    IEnumerator MonoLog_1_VOID()
    {
        yield return new WaitForSeconds(0.6f);
        GetComponent<AudioSource>().PlayOneShot(readText);
        MonologDuh.text = MonoLog_1_text[0];
        yield return new WaitForSeconds(2);
        GetComponent<AudioSource>().PlayOneShot(readText);
        MonologDuh.text = MonoLog_1_text[1];
        yield return new WaitForSeconds(2);
        GetComponent<AudioSource>().PlayOneShot(readText);
        MonologDuh.text = MonoLog_1_text[2];
        
        stopPlayGame = false;
    }
}
