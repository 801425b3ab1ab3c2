/*
 * PlayFire switches on the fire and Ok objects, then hides this object.
 */
using UnityEngine;

public class ActiveShnuroEngine : MonoBehaviour {

	public GameObject fire;
	public GameObject Ok;
	public void PlayFire(){
		Ok.SetActive (true);
		fire.SetActive (true);
		gameObject.SetActive (false);
	}
}
