/*
 * Plays a random hit sound when this item strikes an Instrument, ActivObject or Stena object
 * faster than 100. With isUtka set, it also counts fast Stena hits and opens the Anatidaefobiya
 * achievement from the twentieth hit on.
 */
using UnityEngine;

public class ItemsEngine : MonoBehaviour {

    public AudioClip[] soundOy;
    public bool isUtka;
    public int colUtka;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Instrument" || collision.gameObject.tag == "ActivObject" || collision.gameObject.tag == "Stena")
        {
            if (collision.relativeVelocity.magnitude > 100)
            {
                GetComponent<AudioSource>().PlayOneShot(soundOy[UnityEngine.Random.Range(0, soundOy.Length)]);
            }
        }



        if (collision.gameObject.tag == "Stena" && isUtka)
        {
          
            if (collision.relativeVelocity.magnitude >100)
            {
                colUtka++;
                // colUtka is per instance and not saved, so the twenty hits must come from one
                // object in one scene; every hit after that calls OpenAchive again.
                if (colUtka >= 20)
                {
                    GameObject.Find("InterfaceAchive").GetComponent<AchiveManeger>().OpenAchive("Anatidaefobiya");
                }
            }
        }
    }
}
