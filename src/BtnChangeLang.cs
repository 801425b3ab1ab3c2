/*
 * Opens the language window of the LangManager on InterfaceAchive.
 */
using UnityEngine;

public class BtnChangeLang : MonoBehaviour {

	public void BtnChLang(){
		GameObject.Find ("InterfaceAchive").GetComponent<LangManager> ().OpenWindowLang ();
	}


}
