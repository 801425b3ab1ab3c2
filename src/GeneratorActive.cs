/*
 * Drives a generator puzzle. With no oil the generator is a frozen trigger. Each Instrument object
 * entering adds oil, and once there is oil and tok is still inactive, the generator becomes a free
 * physics body. Dropping the running generator onto the object named Vilka snaps it there,
 * activates tok and the lights, and sets the bats flying. Start gives each bat a random animation
 * speed between 0.3 and 1.
 */
using UnityEngine;

public class GeneratorActive : MonoBehaviour {

    public GameObject[] bats;
    public GameObject offLight;
    public GameObject onLight;
    public GameObject FlyBat;


    public int oilInGenerator;
    public bool isGenerator;

    public GameObject ok_Oil;
    public GameObject ok_Generator;

    public GameObject tok;

    public AudioClip soundOIL;
    public AudioClip soundGenerator;
    public AudioClip soundGeneratorConnect;

    // Use this for initialization
    void Start () {

        foreach (GameObject go in bats)
        {
            go.GetComponent<Animator>().speed = UnityEngine.Random.Range(0.3f, 1f);
        }
	}
	
	// Update is called once per frame
	void Update () {

        // This runs every frame, so whenever oil is below one the generator stays a frozen trigger
        // that objects pass through.
        if (oilInGenerator < 1)
        {
            GetComponent<PolygonCollider2D>().isTrigger = true;
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        }
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Instrument")
        {
            oilInGenerator++;

            GetComponent<AudioSource>().PlayOneShot(soundOIL);

            // While tok is inactive the generator has not been connected; after connection, more
            // oil no longer unfreezes it.
            if (oilInGenerator >= 1 && !tok.activeSelf)
            {
                
                GetComponent<AudioSource>().PlayOneShot(soundGenerator);
                isGenerator = true;
                GetComponent<PolygonCollider2D>().isTrigger = false;
                GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                if (ok_Oil)
                {
                    ok_Oil.SetActive(true);
                }
                
            }

            // The oil object is retagged None so it adds oil only once, then pushed upward.
            other.gameObject.tag = "None";
            other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 5000), ForceMode2D.Force);


        }

        // Connection is matched by the name Vilka, not a tag, and needs isGenerator from an
        // earlier oil delivery.
        if (other.gameObject.name == "Vilka" && isGenerator)
        {
            GetComponent<AudioSource>().PlayOneShot(soundGeneratorConnect);
            GetComponent<PolygonCollider2D>().isTrigger = true;
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            // The generator snaps onto the socket with zero rotation, and freezing it as a trigger
            // keeps it fixed there.
            transform.position = other.gameObject.transform.position;
            transform.eulerAngles = Vector2.zero;
            if (ok_Generator)
            {
                ok_Generator.SetActive(true);
            }

            tok.SetActive(true);

            foreach (GameObject go in bats)
            {
                go.GetComponent<Animator>().speed = 1;
                go.GetComponent<Animator>().SetBool("ToFly", true);
            }
            offLight.SetActive(false);
            onLight.SetActive(true);
            FlyBat.GetComponent<Animator>().enabled = true;
        }
    }
}
