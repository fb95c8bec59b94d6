/*
 * Moves an enemy shot straight down. Touching anything with a HeroController subtracts damage from
 * the hero's hp, adds xp and points to the evil side and removes the shot.
 */
using UnityEngine;

public class EvilShotController : MonoBehaviour
{
    Rigidbody2D rg2d;
    public float speed;
    public float damage;
    public int xp;

    void Start()
    {
        rg2d = GetComponent<Rigidbody2D>();
        rg2d.velocity = new Vector2(0,-speed);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.GetComponent<HeroController>() != null)
        {
            // The firing ship sets damage right after it spawns the shot.
            coll.gameObject.GetComponent<HeroController>().hp -= damage;
            GameObject.Find("GameManager").GetComponent<EvilController>().xp += xp;
            GameObject.Find("GameManager").GetComponent<GameManager>().pointEvil += xp;
            Destroy(gameObject);
        }
    }
}
