/*
 * Adds hp to the hero on contact and removes itself; HeroController then clamps hp to maxhp.
 */
using UnityEngine;

public class puphpcontroller : MonoBehaviour
{
    public float hp;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "hero")
        {
            other.GetComponent<HeroController>().hp += hp;
            Destroy(gameObject);
        }
    }
}
