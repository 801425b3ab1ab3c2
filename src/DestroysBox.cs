/*
 * A box that opens once when an Instrument hits it faster than 10, swapping its sprite and
 * revealing ListInBox at its position.
 */
using UnityEngine;

public class DestroysBox : MonoBehaviour {
	public Sprite openBox;
	public GameObject ListInBox;
	public bool isOpen;
	public AudioClip soundOpenBox;
	void OnCollisionEnter2D(Collision2D collision){
		if(collision.gameObject.tag=="Instrument" && !isOpen){
			if (collision.relativeVelocity.magnitude > 10f) {
				GetComponent<AudioSource> ().PlayOneShot (soundOpenBox);
				GetComponent<SpriteRenderer> ().sprite = openBox;
				ListInBox.transform.position = gameObject.transform.position;
				ListInBox.GetComponent<SpriteRenderer>().enabled=true;
				ListInBox.GetComponent<PolygonCollider2D>().enabled=true;
				// Blocks later hits; since it is public, a box preset to open never opens.
				isOpen=true;
			}
		}
		
	}
}
