/*
 * Sets flTOGilb on the linked MogilaOpens when the object named Flower hits this one faster than
 * 100, but only while this object's Animator is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GilbertTombManeger : MonoBehaviour {

    public MogilaOpens mgScr;


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Flower")
        {
            if (collision.relativeVelocity.magnitude > 100)
            {
                if (GetComponent<Animator>().enabled)
                {
                    mgScr.flTOGilb = true;
                }
            }
        }
    }
}
