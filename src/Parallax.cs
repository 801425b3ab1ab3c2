using UnityEngine;

public class Parallax : MonoBehaviour {
    public float start =0;
    public float speed = 0.5f;
    Vector2 offset = new Vector2(0f,0f);
	
	// Update is called once per frame
	void Update () {
        // Scrolls with time: the offset moves on from start by speed every second.
        offset.x = start+Time.time * speed;
        // material creates a copy for this renderer, so other objects are unaffected.
        GetComponent<SpriteRenderer>().material.mainTextureOffset = offset;
	}

}
