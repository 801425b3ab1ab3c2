/*
 * Runs a three-part puzzle in which each step calls DestrFloor on the FlorDestroy of the object
 * named Luk. The steps are opening every box in OpensBoxs, placing the object named HAND on the
 * scanner, and typing Parol into the terminal. Placing the hand readies the terminal and enables
 * its collider, after which Update highlights it under the cursor and a click opens the keypad and
 * freezes time. EnterPassword collects key presses, shows them and, on a match, opens the terminal
 * and sets isFinish. Both closePanel and a correct password resume time at 0.5 when the Maneger on
 * ManagerGame reports stasis, and at 1 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HandScaner : MonoBehaviour {

    public bool isFinish;
    public Sprite OnScaner;
    public Sprite OffScaner;
    public Sprite errorScaner;

    public bool Activated;
    public GameObject Terminal;
    public Sprite Terminal_Ready;
    public Sprite Terminal_Open;
    public string Parol = "45812";
    public string textParol = string.Empty;
    public Text[] PokazText;
    public GameObject[] OpensBoxs;
    public GameObject InterfaceTerminal;

    private bool oneShot;

    public GameObject isOpensBoxs;
    public GameObject isScaner;
    public GameObject isPassword;


    public AudioClip soundScaner;
    public AudioClip soundTerminal;


    public void closePanel()
    {
        InterfaceTerminal.SetActive(false);
        if (GameObject.Find("ManagerGame").GetComponent<Maneger>().stasis)
        {
            Time.timeScale = 0.5f;
        }
        else
        {
            Time.timeScale = 1;
        }
      
    }
    
    

    // Update is called once per frame
    void Update () {

        // This starts true and is cleared by any box that is not open, so an empty OpensBoxs
        // counts as all opened.
        bool isTrueOpen = true;

        foreach (GameObject go in OpensBoxs)
        {
            if (!go.GetComponent<DestroysBox>().isOpen)
            {
                isTrueOpen = false;
            }
        }

        if (isTrueOpen)
        {
            // Update checks the boxes every frame, but oneShot makes this step damage the floor
            // only once.
            if (!oneShot)
            {
                isOpensBoxs.SetActive(true);
                GameObject.Find("Luk").GetComponent<FlorDestroy>().DestrFloor();

                oneShot = true;
            }
        }


        // A zero-length ray at the cursor's world position finds the collider under the mouse; the
        // terminal collider is only enabled once the hand is scanned.
        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);
        if (hit.collider != null)
        {
            if (hit.collider.gameObject.name == "Terminal")
            {
                if (!isFinish)
                {
                    hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.green;
                    if (Input.GetMouseButtonDown(0))
                    {
                        GetComponent<AudioSource>().PlayOneShot(soundTerminal);

                        InterfaceTerminal.SetActive(true);
                        // Time stays frozen while the keypad is open, until closePanel or a
                        // correct password restores it.
                        Time.timeScale = 0;
                    }
                }
            }
            else
            {
                Terminal.GetComponent<SpriteRenderer>().color = Color.white;

            }
        }
        else
        {
            Terminal.GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    public void EnterPassword(string keyPass)
    {
        // Each key is appended. Once the entry grows past five characters without matching it is
        // cleared, so a sixth press erases everything, that key included.
        textParol += keyPass;

        if (textParol == Parol)
        {
            if (GameObject.Find("ManagerGame").GetComponent<Maneger>().stasis)
            {
                Time.timeScale = 0.5f;
            }
            else
            {
                Time.timeScale = 1;
            }

            isPassword.SetActive(true);

            Terminal.GetComponent<SpriteRenderer>().sprite = Terminal_Open;
            GameObject.Find("Luk").GetComponent<FlorDestroy>().DestrFloor();
            InterfaceTerminal.SetActive(false);
            isFinish = true;

           

        }
        else if (textParol.Length > 5)
        {
            textParol = string.Empty;
        }

        // The display has five slots, filled from textParol with the rest blank, so PokazText
        // needs at least five entries.
        for (int i = 0; i< 5; i++)
        {
            if (textParol.Length > i)
            {
                PokazText[i].text = textParol[i].ToString();
            }
            else
            {
                PokazText[i].text = string.Empty;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!Activated)
        {
            // Any Instrument or ActivObject entering is tested; only the object named HAND
            // activates, and any other shows the error sprite until it leaves.
            if (other.gameObject.tag == "Instrument" || other.gameObject.tag == "ActivObject")
            {
                if (other.gameObject.name == "HAND")
                {
                    Debug.Log("HAND");
                    // The hand is snapped onto the scanner and frozen as a trigger so it stays in
                    // place.
                    other.gameObject.transform.position = this.transform.position;
                    other.gameObject.GetComponent<PolygonCollider2D>().isTrigger = true;
                    other.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                    
                    GetComponent<SpriteRenderer>().sprite = OnScaner;
                    Terminal.GetComponent<SpriteRenderer>().sprite = Terminal_Ready;
                    Terminal.GetComponent<PolygonCollider2D>().enabled = true;
                    GameObject.Find("Luk").GetComponent<FlorDestroy>().DestrFloor();
                    GetComponent<AudioSource>().PlayOneShot(soundScaner);
                    isScaner.SetActive(true);
                    Activated = true;
                   
                   
                }
                else
                {
                    GetComponent<SpriteRenderer>().sprite = errorScaner;
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Instrument" || other.gameObject.tag == "ActivObject")
        {
            // After activation the scanner keeps its on sprite when objects leave.
            if (!Activated)
            {
                GetComponent<SpriteRenderer>().sprite = OffScaner;
            }
        }
    }
}
