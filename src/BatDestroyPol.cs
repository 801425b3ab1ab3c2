/*
 * Destrpol calls DestrFloor on the Luk object's FlorDestroy three times, 0.1 seconds apart,
 * through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class BatDestroyPol : MonoBehaviour {
	private FlorDestroy fDest;
	public void Destrpol(){
		fDest=GameObject.Find ("Luk").GetComponent<FlorDestroy> ();
		StartCoroutine ("coroutine");
	}

	IEnumerator coroutine() {
		fDest.DestrFloor ();
		yield return new WaitForSeconds(0.1f);
		fDest.DestrFloor ();
		yield return new WaitForSeconds(0.1f);
		fDest.DestrFloor ();
	}


}
