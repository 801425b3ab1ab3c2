/*
 * Gives the cloud a random animation speed from 0.4 to 1.4 and a random x anchor from 0 to 550,
 * keeping y.
 */
using UnityEngine;

public class CloudNewPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	public void newPositionCloud(){
		GetComponent<Animator> ().speed = Random.Range (0.4f, 1.4f);
		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Random.Range (0,550f), GetComponent<RectTransform>().anchoredPosition.y);
	}
}
