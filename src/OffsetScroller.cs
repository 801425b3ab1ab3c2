/*
 * Scrolls the sprite material's texture vertically at scrollSpeed, wrapping the offset into 0 to 1
 * while keeping the original horizontal offset, and restores the saved offset when disabled.
 */
using UnityEngine;

public class OffsetScroller : MonoBehaviour
{
    public float scrollSpeed;
    Vector2 savedOffset;
    void Start()
    {
        savedOffset = GetComponent<SpriteRenderer>().sharedMaterial.GetTextureOffset("_MainTex");
    }

    void Update()
    {
        float y = Mathf.Repeat(Time.time * scrollSpeed, 1);
        Vector2 offset = new Vector2(savedOffset.x, y);

        GetComponent<SpriteRenderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
    }
    void OnDisable()
    {
        GetComponent<SpriteRenderer>().sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
    }
}
