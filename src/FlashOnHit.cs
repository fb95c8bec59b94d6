/*
 * Turns the sprite white for one frame on any trigger contact, then restores the colour saved at
 * Start.
 */
using UnityEngine;
using System.Collections;

public class FlashOnHit : MonoBehaviour
{
    SpriteRenderer srenderer;
    Color c;

    void Start()
    {
        srenderer = GetComponentInChildren<SpriteRenderer>();
        // The colour is saved once, so overlapping flashes restore the original colour.
        c = srenderer.color;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        StartCoroutine(Flash());
    }

    IEnumerator Flash()
    {
        srenderer.color = Color.white;
        yield return null;
        srenderer.color = c;
    }
}
