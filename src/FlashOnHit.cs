using UnityEngine;
using System.Collections;

/// <summary>
/// Flashes the sprite white for a single frame on any trigger contact.
/// </summary>
public class FlashOnHit : MonoBehaviour
{
    SpriteRenderer srenderer;
    Color c;

    void Start()
    {
        srenderer = GetComponentInChildren<SpriteRenderer>();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        StartCoroutine(Flash());
    }

    IEnumerator Flash()
    {
        // The color is saved per flash; overlapping flashes in one frame can save white as the
        // original.
        c = srenderer.color;
        srenderer.color = Color.white;
        yield return null;
        srenderer.color = c;
    }
}
