/*
 * Fades the attached Image toward opaque white while Show is set and toward fully clear while Hide
 * is set, clearing each flag once the color equals its target.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PomehiShow : MonoBehaviour {
    public bool Show;
    public bool Hide;
	
	// Update is called once per frame
	void Update () {
		if(Show == true)
        {
            GetComponent<Image>().raycastTarget = true;
            // Unscaled time keeps the fade running while Time.timeScale is 0; raycasts are blocked
            // while showing, so clicks cannot reach the UI beneath.
            GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color, Color.white, Time.unscaledDeltaTime * 5);
            if (GetComponent<Image>().color == Color.white)
            {
                Show = false;
            }
            
        }
        if (Hide == true)
        {
            GetComponent<Image>().raycastTarget = false;
            GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color, Color.clear, Time.unscaledDeltaTime * 5);
            
            if (GetComponent<Image>().color == Color.clear)
            {
                Hide = false;
            }
            

        }

    }

}
