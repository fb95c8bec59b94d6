/*
 * On hero contact, starts a timed fire-rate boost that runs on the hero, then removes itself.
 */
using UnityEngine;

public class pupshootboost : MonoBehaviour
{
    public float duration;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "hero")
        {
            other.GetComponent<HeroController>().ShootBoost(duration);
            Destroy(gameObject);
        }
    }
}
