/*
 * Sends an enemy ship down at speed while it spins at angspeed degrees per second. Hero shots
 * lower its hp; at 0 it explodes, may drop a powerup and adds xp and points to the hero side.
 * Hitting the hero damages it and pays the evil side, and so does reaching the bottom.
 */
using UnityEngine;

public class EvilShipController : MonoBehaviour
{
    Rigidbody2D rg2d;
    public float hp;
    public float speed;
    public float angspeed;
    public float damage;
    public int xp;

    [SerializeField]GameObject explosion;

    void Start()
    {
        rg2d = GetComponent<Rigidbody2D>();

        rg2d.velocity = new Vector2(0, -speed);
        rg2d.angularVelocity = angspeed;
    }

    void Update()
    {
        // Skipped while no object named "hero" exists.
        if (hp <= 0 && GameObject.Find("hero") != null)
        {
            Instantiate(explosion, transform.position, transform.rotation);
            GetComponent<DropPowerup>().Drop();
            GameObject.Find("hero").GetComponent<HeroController>().xp += xp;
            GameObject.Find("GameManager").GetComponent<GameManager>().pointHero += xp;
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "hero")
        {
            coll.gameObject.GetComponent<HeroController>().hp -= damage;
            Instantiate(explosion, transform.position, transform.rotation);
            GameObject.Find("GameManager").GetComponent<EvilController>().xp += xp;
            GameObject.Find("GameManager").GetComponent<GameManager>().pointEvil += xp;
            Destroy(gameObject);
        }

        if (coll.gameObject.tag == "bottom")
        {
            // Reaching the bottom pays the same xp and points as a hit, without an explosion.
            GameObject.Find("GameManager").GetComponent<EvilController>().xp += xp;
            GameObject.Find("GameManager").GetComponent<GameManager>().pointEvil += xp;
            Destroy(gameObject);
        }
    }
}
