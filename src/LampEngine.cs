/*
 * Breaks a lamp when it hits a Stena object or the object named ActiveSnurok faster than 100: it
 * plays the crash sound, starts its Animator and freezes in place. DeActiv hides the lamp object.
 */
using UnityEngine;

public class LampEngine : MonoBehaviour {

    public AudioClip crashLamp;

    public void DeActiv()
    {
        gameObject.SetActive(false);
    }

	void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Stena")
        {
            if (collision.relativeVelocity.magnitude > 100)
            {
                GetComponent<AudioSource>().PlayOneShot(crashLamp);
                GetComponent<Animator>().enabled = true;
                GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

            }
        }

        if (collision.gameObject.name == "ActiveSnurok")
        {
            if (collision.relativeVelocity.magnitude > 100)
            {
                GetComponent<AudioSource>().PlayOneShot(crashLamp);
                GetComponent<Animator>().enabled = true;
                GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

                // визуал для шнура
                collision.gameObject.GetComponent<ActiveShnuroEngine>().PlayFire();
                // On a cord hit the lamp's collider is switched off after PlayFire, so the cord
                // case fires only once, while a wall hit leaves the collider on.
                GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
    }
}
