/*
 * Sets stopButton and fires the Push trigger on the first collision faster than 100. Zombinator
 * clears the flag again after its cycle.
 */
using UnityEngine;

public class ZombinatorWake : MonoBehaviour
{
    public bool stopButton;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.relativeVelocity.magnitude > 100 && !stopButton)
        {
            GetComponent<Animator>().SetTrigger("Push");
            stopButton = true;
        }
    }
}
