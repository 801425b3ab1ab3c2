/*
 * Boom starts the lid object's Animator and plays the boom clip once through its AudioSource.
 */
using UnityEngine;

public class FireBoom : MonoBehaviour {

    public GameObject boomKrishka;
    public AudioClip boom;


	public void Boom () {
        boomKrishka.GetComponent<Animator>().enabled = true;
        boomKrishka.GetComponent<AudioSource>().PlayOneShot(boom);

    }
}
