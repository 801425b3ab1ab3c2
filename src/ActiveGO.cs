/*
 * Provides a public method that deactivates the object it sits on.
 */
using UnityEngine;

public class ActiveGO : MonoBehaviour {
	
	public void DeActive(){
		gameObject.SetActive(false);
	}
}
