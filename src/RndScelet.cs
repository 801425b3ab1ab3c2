/*
 * Throws a spawned body with a random spin and lift, and leaves blood where it hits "Stena"
 * objects hard.
 */
using UnityEngine;

public class RndScelet : MonoBehaviour
{

    public GameObject[] Bloods;
    public bool disableBlood;

    private void Start()
    {
        GetComponent<Rigidbody2D>().AddTorque(Random.Range(-1f, 1f),ForceMode2D.Impulse);
        // The upward impulse is scaled by mass, so the launch speed is 20.5 to 50 whatever the
        // mass.
        GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(Random.Range(-2f, 2f), Random.Range(20.5f, 50f) * GetComponent<Rigidbody2D>().mass), ForceMode2D.Impulse);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

        if(collision.gameObject.tag=="Stena" & ! disableBlood)
        {
            // Impacts above 10 spawn one random blood prefab per contact point.
            if(collision.relativeVelocity.magnitude>10)
            {
                foreach (ContactPoint2D hit in collision.contacts)
                {
                   
                    Instantiate(Bloods[Random.Range(0,Bloods.Length)], hit.point, Quaternion.identity);

                }
              
            }
        }


    }
}
