/*
 * Watches keyholes and a trigger: once the keyholes' HP sums to zero, swaps the rock lock for the
 * first hint; when BigRock enters, plays a sound, starts an animation and disables the finish
 * collider.
 */
using UnityEngine;

public class CollisionBigRock : MonoBehaviour {
	public KeyholeManager[] KHM;
	public GameObject anim;
	public BoxCollider2D finish;
	public GameObject LuckRock;
	public GameObject Tips_1;
	public GameObject Tips_4;
	public AudioClip BigRokBoom;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Summed every frame, so an empty KHM array gives zero immediately.
		int hpKeyhole = 0;
		foreach (KeyholeManager ki in KHM) {
			hpKeyhole += ki.HPKeyHole;
		}
		if (hpKeyhole == 0) {
			LuckRock.SetActive (false);
			Tips_1.SetActive (true);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.name == "BigRock") {
			GetComponent<AudioSource> ().PlayOneShot (BigRokBoom);
			anim.GetComponent<Animator> ().enabled = true;
			finish.enabled = false;
			Tips_4.SetActive ( true);
		}
	}
}
