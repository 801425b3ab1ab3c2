using UnityEngine;

public class iAutorsGame : MonoBehaviour
{
    public GameObject gg, logoGame, AutorWindow, AchiveAutor;
    public bool isOpen;
    private float timerAchive;

    void Update()
    {
        if(isOpen)
        {
            timerAchive += Time.deltaTime;
            if(timerAchive > 3)
            {
                // GetKey reports the key while it is held, so the key can be pressed before the
                // three seconds are up.
                if (Input.GetKey(KeyCode.I))
                {
                    AchiveAutor.SetActive(true);
                    gg.SetActive(true);
                    logoGame.SetActive(true);
                    AutorWindow.SetActive(false);
                    isOpen = false;
                    GameObject.Find("InterfaceAchive").GetComponent<AchiveManeger>().OpenAchive("ButtonAmateur");
                }                
            }
        }
        else
        {
            // Resetting the timer while the window is closed means each opening needs a fresh
            // three seconds.
            timerAchive = 0;
        }        
    }

    public void OpenWindowAutors()
    {
        if (!isOpen)
        {
            gg.SetActive(false);
            logoGame.SetActive(false);
            AutorWindow.SetActive(true);
        }          
        else
        {
            gg.SetActive(true);
            logoGame.SetActive(true);
            AutorWindow.SetActive(false);
        }
        // The flag flips after the branch, so each call alternates between the open and closed
        // layouts.
        isOpen = !isOpen;
    }
}
