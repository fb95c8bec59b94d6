/*
 * On hero contact, turns on the hero's triple shot for duration seconds, then removes itself.
 */
using UnityEngine;

public class puptrishotcontroller : MonoBehaviour
{
    public float duration;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "hero")
        {
            other.GetComponent<HeroController>().Trishot(duration);
            Destroy(gameObject);
        }
    }
}
