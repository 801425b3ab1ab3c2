/*
 * When the object named Computer hits this one faster than 200, damages it through ComputerManager
 * and makes its collider a trigger for one second so it passes through. saveComp keeps the last
 * computer hit for the coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HardServer : MonoBehaviour {

    private GameObject saveComp;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.relativeVelocity.magnitude > 200)
        {
            if (collision.gameObject.name == "Computer")
            {
                saveComp = collision.gameObject;
                collision.gameObject.GetComponent<ComputerManager>().DamageComputer();
                StartCoroutine(WaitServer());
                
            }
        }

    }




    IEnumerator WaitServer()
    {
        saveComp.GetComponent<PolygonCollider2D>().isTrigger = true;
        // WaitForSeconds uses scaled time, so the wait stretches at lower timeScale and does not
        // end while timeScale is zero.
        yield return new WaitForSeconds(1);
        saveComp.GetComponent<PolygonCollider2D>().isTrigger = false;
    }
}
