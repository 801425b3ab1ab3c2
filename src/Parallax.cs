using UnityEngine;

public class Parallax : MonoBehaviour {
    public float start =0;
    public float speed = 0.5f;
    Vector2 offset = new Vector2(0f,0f);
	
	// Update is called once per frame
	void Update () {
        // Depends only on this frame's deltaTime, so the offset stays near start rather than
        // adding up.
        offset.x = start+Time.deltaTime * speed;
        // material creates a copy for this renderer, so other objects are unaffected.
        GetComponent<SpriteRenderer>().material.mainTextureOffset = offset;
	}

}
