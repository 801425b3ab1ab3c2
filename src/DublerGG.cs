/*
 * A double of the hero that dies on contact with Instrument, ActivObject or Stena objects. It
 * turns red, plays a random cry, hides its sprite, shows the skeleton, enables the blocking
 * collider and notifies LesonsManeger. cleaner destroys every Bloods-tagged object and hides the
 * skeleton, the collider and itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DublerGG : MonoBehaviour {
	public GameObject Skelet;
	public GameObject LessonManeger;
	public BoxCollider2D CollisionBlock;
	public AudioClip[] soundOy;
	public void cleaner(){
		GameObject[] arr = GameObject.FindGameObjectsWithTag ("Bloods");
		foreach (GameObject go in arr) {
			GameObject.Destroy (go);
		}
		CollisionBlock.enabled = false;
		Skelet.SetActive (false);
		gameObject.SetActive (false);
	}

	public void DieHero(){
		GetComponent<SpriteRenderer> ().enabled = false;
		Skelet.SetActive (true);
		GetComponent<CircleCollider2D> ().enabled = false;
		CollisionBlock.enabled = true;
		LessonManeger.GetComponent<LesonsManeger> ().DieDubler ();

	}
	void OnCollisionEnter2D(Collision2D collision){
		if (collision.gameObject.tag == "Instrument" || collision.gameObject.tag=="ActivObject" || collision.gameObject.tag=="Stena") {
			// soundOy must not be empty; the integer Random.Range excludes its upper bound, so any
			// clip can be chosen.
			GetComponent<AudioSource> ().PlayOneShot (soundOy[Random.Range(0,soundOy.Length)]);
			GetComponent<SpriteRenderer> ().color = Color.red;
			DieHero ();
		}
	}
}
