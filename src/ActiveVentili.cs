/*
 * When an Instrument-tagged object enters this trigger, plays a sound, shows an optional hint,
 * snaps the object here, breaks the Luk floor and freezes the object.
 */
using UnityEngine;

public class ActiveVentili : MonoBehaviour {
	public GameObject Ok_Tips;
	public AudioClip soundVentil;
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag=="Instrument") {
			GetComponent<AudioSource> ().PlayOneShot (soundVentil);
			if (Ok_Tips)
				Ok_Tips.SetActive (true);
			other.gameObject.transform.position=gameObject.transform.position;
			GameObject.Find ("Luk").GetComponent<FlorDestroy> ().DestrFloor ();
			// Clears TargetGO on the Maneger found on ManagerGame.
			GameObject.Find ("ManagerGame").GetComponent<Maneger> ().TargetGO = null;
			other.gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePosition;
			other.gameObject.GetComponent<PolygonCollider2D> ().enabled = false;
			// Retagging the object and disabling this trigger stop any second activation.
			other.gameObject.tag = "None";
			GetComponent<BoxCollider2D> ().enabled = false;
		}
	}
}
