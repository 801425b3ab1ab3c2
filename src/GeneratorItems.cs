/*
 * Spawns prefab copies at each start position on its own random timer, giving each a random
 * sprite, a random upward impulse and a polygon collider.
 */
using UnityEngine;

public class GeneratorItems : MonoBehaviour {

    public GameObject prefab;
    public Sprite[] Items;
    public Transform[] PositionsStartItems;

    public float[] TimeStart;
    public float[] TimeReal;

    // Use this for initialization
    void Start () {

        for (int i = 0; i < PositionsStartItems.Length; i++)
        {
            // TimeStart and TimeReal need at least as many entries as PositionsStartItems; the
            // first spawns wait 0.3 to 1.5 seconds.
            TimeStart[i] = UnityEngine.Random.Range(0.3f, 1.5f);
        }
    }
	
	// Update is called once per frame
	void Update () {
        for (int i = 0; i < PositionsStartItems.Length; i++)
        {
            if (TimeReal[i] >= TimeStart[i])
            {
                GameObject go = Instantiate(prefab, PositionsStartItems[i].position, PositionsStartItems[i].rotation);
                go.GetComponent<SpriteRenderer>().sprite = Items[UnityEngine.Random.Range(0, Items.Length)];
                go.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(30f, 50f)), ForceMode2D.Impulse);
                // The collider is added after the sprite is set, so its generated shape follows
                // that sprite.
                go.AddComponent<PolygonCollider2D>();

                // Later spawns wait 1 to 2 seconds, counted from zero again.
                TimeStart[i] = UnityEngine.Random.Range(1, 2f);
                TimeReal[i] = 0;
            }
            else
            {
                TimeReal[i] += Time.deltaTime;
            }
        }
	}
}
