/*
 * Destroys its object once it rises above y 11 or falls below y -15.
 */
using UnityEngine;

public class ItemDetroyInGame : MonoBehaviour {

    void Update()
    {
        if (transform.position.y > 11 || transform.position.y < -15)
        {
            Destroy(this.gameObject);
        }
    }
}
