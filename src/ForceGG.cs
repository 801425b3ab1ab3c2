/*
 * When isForce is set, Start gives the Rigidbody2D a single impulse of (xForce, yForce).
 */
using UnityEngine;

public class ForceGG : MonoBehaviour {

    public bool isForce;
    public float yForce;
    public float xForce = 1000;

    // Use this for initialization
    void Start () {

        if (isForce)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(xForce, yForce), ForceMode2D.Impulse);

        }	
	}
	
}
