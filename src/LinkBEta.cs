/*
 * Opens a fixed web page in the system browser when LinkDEta is called.
 */
using UnityEngine;

public class LinkBEta : MonoBehaviour {

	public void LinkDEta()
	{
	    Application.OpenURL("https://www.facebook.com/examplestudio/");
	}
}
