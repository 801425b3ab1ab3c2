/*
 * A hit with relative speed above 100 plays the Push animation and starts
 * RashepitelMeneger.PlayRashepitel.
 */
using UnityEngine;

public class ButtonRashepitel : MonoBehaviour {
	public RashepitelMeneger Raspmeneger;
	void OnCollisionEnter2D(Collision2D collision){
		if(collision.relativeVelocity.magnitude>100f){
			GetComponent<Animator> ().SetTrigger ("Push");
			Raspmeneger.PlayRashepitel ();
		}


	}
	
}
