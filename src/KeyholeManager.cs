/*
 * Breaks a lock in stages: the hit count starts at the number of sprites, and each Instrument hit
 * faster than 100 plays the break sound and shows the next lower sprite.
 */
using UnityEngine;

public class KeyholeManager : MonoBehaviour {

    public Sprite[] spriteKeyHole;
    public int HPKeyHole;
    public AudioClip LomZamok;

    // Use this for initialization
    void Start () {

        HPKeyHole = spriteKeyHole.Length;
    }

  

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Instrument")
        {
            if (collision.relativeVelocity.magnitude > 100 && HPKeyHole > 0)
            {
                GetComponent<AudioSource>().PlayOneShot(LomZamok);
                HPKeyHole--;
                // With three sprites, hits show [2], [1] and [0]; at zero, further hits are
                // ignored, which keeps the index in range.
                GetComponent<SpriteRenderer>().sprite = spriteKeyHole[HPKeyHole];
            }
        }
    }
}
