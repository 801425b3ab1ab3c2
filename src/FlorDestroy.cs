/*
 * Tracks damage to a breakable floor whose hit count starts at the number of crack sprites. Each
 * hit, from DestrFloor or from a fast Instrument collision, lowers the count, plays the sound
 * unless it is already playing and shows the matching sprite. The hit that takes the count below
 * zero hides the floor, shows the broken floor and optional UI_Ok, and turns off both colliders.
 */
using UnityEngine;

public class FlorDestroy : MonoBehaviour {


    public SpriteRenderer Sram;
    public GameObject DestroeFlor;
    public Sprite[] ShramFlor;
    public int hpFlor;
    public GameObject collisionBox;

    public GameObject UI_Ok;

    // Use this for initialization
    void Start () {

        if (UI_Ok)
        {
            UI_Ok.SetActive(false);
        }
       
        // With three sprites, hits one to three show ShramFlor[2], [1] and [0], and the fourth hit
        // breaks the floor.
        hpFlor = ShramFlor.Length;
    }

    
    public void DestrFloor()
    {
        hpFlor--;
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }
            if (hpFlor >= 0)
        {
            Sram.sprite = ShramFlor[hpFlor];
        }
        else
        {
            Sram.enabled = false;
        }

        if (hpFlor < 0)
        {
            if (UI_Ok)
            {
                UI_Ok.SetActive(true);
            }
            DestroeFlor.SetActive(true);


            GetComponent<BoxCollider2D>().enabled = false;
            collisionBox.SetActive(false);
        }


    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Instrument")
        {
            // Only impacts with a relative speed above 20 count.
            if (collision.relativeVelocity.magnitude > 20)
            {
                hpFlor--;
                if (!GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().Play();
                }
                if (hpFlor >= 0)
                {
                    Sram.sprite = ShramFlor[hpFlor];
                }
                else
                {
                    Sram.enabled = false;
                }

                if (hpFlor < 0)
                {
                    if (UI_Ok)
                    {
                        UI_Ok.SetActive(true);
                    }

                    DestroeFlor.SetActive(true);


                    GetComponent<BoxCollider2D>().enabled = false;
                    collisionBox.SetActive(false);
                }

                // Only Instrument-tagged bodies do damage, so retagging the tool to None stops it
                // from scoring further hits before it is pushed upward.
                collision.gameObject.tag = "None";

                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 5000), ForceMode2D.Force);
            }
        }
    }
}
