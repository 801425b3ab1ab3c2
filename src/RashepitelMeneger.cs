/*
 * Runs a battery-powered device that breaks a floor in stages. OnTriggerEnter2D docks an object
 * tagged "Instrument" as the battery and sets batareyOn. PlayRashepitel, called from outside, then
 * starts the WaitLuch coroutine. WaitLuch fires the beam, lowers hpFlor, updates the floor sprite
 * and tips, and ejects the battery so the trigger can take another. The batareyOn and luchOn flags
 * allow one shot per docked battery.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RashepitelMeneger : MonoBehaviour
{
    public GameObject EnergyBatareyka;
    public GameObject Luch;
    public Sprite offBatareyka;
    bool batareyOn;
    bool luchOn;


    GameObject batarey;
    public BoxCollider2D finishCollider;
    public SpriteRenderer Pol;
    public Sprite[] DyryVPolu;
    public GameObject Tips_1;
    public GameObject Tips_2;
    public GameObject Tips_3;
    public GameObject Tips_4;
    /// <summary>
    /// Floor hit points; each shot takes one. Starting at 4, DyryVPolu needs at least four sprites,
    /// used from index 3 down to 0.
    /// </summary>
    public int hpFlor = 4;
    // Звуки
    public AudioClip ConnectBattarey;
    public AudioClip OutBattarey;
    public AudioClip StartRashepitel;
    public AudioClip ErrorRashepitel;
    public AudioClip PlayLuch;
    public AudioClip DestroyPol;


   

    private void OnTriggerEnter2D(Collider2D other)
    {


        // Accepts an object only while no battery is docked.
        if (other.gameObject.tag == "Instrument" & ! batareyOn)
        {


            other.gameObject.transform.position=transform.position; 
            other.gameObject.transform.eulerAngles = transform.eulerAngles;
            // The battery is frozen with its collider off, which pins it in the slot. Retagging it
            // means this check no longer matches it after it is ejected.
            other.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            other.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            other.gameObject.tag = "None";
            // This trigger stays off until WaitLuch turns it back on.
            GetComponent<BoxCollider2D>().enabled = false;
            EnergyBatareyka.SetActive(true);
            batarey = other.gameObject;
            batareyOn = true;
            GetComponent<AudioSource>().PlayOneShot(ConnectBattarey);


        }
     
    }

    public void PlayRashepitel()
    {
        if(batareyOn & !luchOn)
        {
            StartCoroutine(WaitLuch());
        }
    }

    IEnumerator WaitLuch()
    {
        GetComponent<AudioSource>().PlayOneShot(StartRashepitel);
        GetComponent<AudioSource>().PlayOneShot(PlayLuch);
        Luch.SetActive(true);
        luchOn = true;
        // Realtime waits still run when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1f);
        GetComponent<AudioSource>().PlayOneShot(DestroyPol);
        hpFlor -=1;

        // The tips add up. After the first shot (4 to 3) only Tips_1 shows, and after the fourth
        // (hpFlor 0) all four show.
        if (hpFlor <4)
        {
            Tips_1.SetActive(true);
        }
        if (hpFlor < 3)
        {
            Tips_2.SetActive(true);
        }
        if (hpFlor < 2)
        {
            Tips_3.SetActive(true);
        }
        if (hpFlor < 1)
        {
            Tips_4.SetActive(true);
        }



        // Guards the index, because later shots keep lowering hpFlor below zero.
        if (hpFlor >= 0)
        {
            Pol.sprite = DyryVPolu[hpFlor];
        }

        yield return new WaitForSecondsRealtime(0.3f);
        GetComponent<AudioSource>().PlayOneShot(OutBattarey);
        EnergyBatareyka.SetActive(false);
        batarey.GetComponent<SpriteRenderer>().sprite = offBatareyka;
        batarey.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        batarey.GetComponent<PolygonCollider2D>().enabled = true;
        // Once unfrozen, the battery gets an upward push in its own frame that throws it out.
        batarey.GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(0f,1000f));

        GetComponent<BoxCollider2D>().enabled = true;
        // At zero floor hit points the finish collider is switched off.
        if(hpFlor<1)
        {
            finishCollider.GetComponent<BoxCollider2D>().enabled = false;
        }

        batareyOn = false;
        luchOn = false;
        Luch.SetActive(false);
        GetComponent<AudioSource>().PlayOneShot(ErrorRashepitel);
    }
}
